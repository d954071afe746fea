/*
 * Exposes the protected members of NameObjectCollectionBase as public methods, so values can be
 * added, replaced, removed and read by name or by index.
 */
using System;


using System.Collections.Specialized;



namespace Welneria.Fennodex.Utility

{
 public class NameObjectCollection : NameObjectCollectionBase, IDisposable

 {

  public bool ReadOnly 

  {

   // While this is true, the base class rejects Add, Set, Remove and Clear with
   // NotSupportedException.
   set { base.IsReadOnly = value; }

   get { return base.IsReadOnly; }

  }



  public NameObjectCollection()

  {

  }



  public NameObjectCollection(int capacity) : base(capacity)

  {

  }



  ~NameObjectCollection()

  {

   // Clears the entries on finalization. Dispose does the same and suppresses this finalizer, so
   // the clear does not run twice.
   BaseClear();

  }



  public void Add(string name, Object value) 

  {

   // Duplicate names are kept as separate entries, and Get(name) and Set(name) act on the first
   // one.
   BaseAdd(name, value);

  }



  public void Set(string name, Object value) 

  {

   BaseSet(name, value);

  }



  public void Set(int index, Object value) 

  {

   BaseSet(index, value);

  }



  public void Remove (string name) 

  {

   BaseRemove(name);

  }



  public void Remove (int index) 

  {

   BaseRemoveAt(index);

  }



  public object Get (string name) 

  {

   return BaseGet(name);

  }



  public Object Get (int index) 

  {

   return BaseGet(index);

  }



  public Object[] GetAllValues() 

  {

   return BaseGetAllValues();

  }



  public Object[] GetAllValues(System.Type type) 

  {

   return BaseGetAllValues(type);

  }



  public String GetKey(int index) 

  {

   return BaseGetKey(index);

  }



  public string[] GetAllKeys()

  {

   return BaseGetAllKeys();

  }



  public void Clear() 

  {

   BaseClear();

  }



  public bool HasKeys() 

  {

   return BaseHasKeys();

  }





  public void Dispose()

  {

   BaseClear();

   GC.SuppressFinalize(this);

  } 

 }

}
