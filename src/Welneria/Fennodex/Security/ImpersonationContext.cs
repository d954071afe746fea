/*
 * Runs code under another Windows account. The constructor stores the credentials.
 * BeginImpersonate logs the account on through Win32Wrapper and switches the thread to it.
 * EndImpersonate switches back to the identity saved at the start and closes the logon token.
 * Calls must pair in that order: EndImpersonate does nothing until BeginImpersonate has recorded
 * the previous identity. A password in square brackets is stored unchanged and is decoded with
 * DataEncoder only at logon time.
 */
using System;


using System.Security.Principal;



using Welneria.Fennodex.Utility;



namespace Welneria.Fennodex.Security {
 public class ImpersonationContext {



  public Win32LogonType LogonType;

  public Win32LogonProvider LogonProvider;



  private string m_UserName;

  private string m_Password;

  private string m_Domain;

  private IntPtr m_NewUserToken;

  private IntPtr m_PrevUserToken;

  private bool   m_IsPasswordEncrypted;

  private WindowsIdentity m_PrevUserIdentity;

  private WelneriaLog myLog;



  private ImpersonationContext() {

  }

  public ImpersonationContext(string userName,  string  password) : 

   this(userName, password, Win32LogonType.Interactive, Win32LogonProvider.Default) 

  {

  }



  public ImpersonationContext(string userName,  string  password, 

   Win32LogonType logonType, Win32LogonProvider logonProvider) 

  {

   UserName       = userName;

   Password       = password;

   LogonType      = logonType;

   LogonProvider  = logonProvider;



   m_NewUserToken  = IntPtr.Zero;

   m_PrevUserToken = IntPtr.Zero;

   m_PrevUserIdentity = null;

  }



  public void BeginImpersonate() 

  {

   string password = Password;

   // This identity is saved before the logon attempt, so EndImpersonate has an identity to return
   // to even if the logon then fails.
   m_PrevUserIdentity = WindowsIdentity.GetCurrent();

   m_PrevUserToken = WindowsIdentity.GetCurrent().Token;



   if (m_IsPasswordEncrypted) 

   {

    DataEncoder de = new DataEncoder();

    // Removes the brackets before decoding, so "[xyz]" becomes "xyz".
    password = de.DecodeString(m_Password.Substring(1,m_Password.Length - 2));

   }



   if (Win32Wrapper.LogonUser(UserName, Domain, 

    password, (int) LogonType, (int) LogonProvider, out m_NewUserToken)) 

   {

    if ( ! Win32Wrapper.ImpersonateLoggedOnUser(m_NewUserToken) )

     throw new WelneriaSecurityException( "Impersonation failed for User: " + Domain + "\\" + UserName  );

   }

   else

    throw new WelneriaSecurityException( "Logon failed for User: " + Domain + "\\" + UserName  );

  }



  public void EndImpersonate() 

  {

   System.Security.Principal.WindowsIdentity currentUserIdentity = null;

   string exceptionMsg = "";



   if ( m_PrevUserIdentity == null)

    return;



   // Reverts by impersonating the saved identity's token. On failure it throws with details of the
   // current identity, and it leaves the new token open and the fields unchanged.
   if( ! Win32Wrapper.ImpersonateLoggedOnUser(m_PrevUserIdentity.Token) )

   {

    currentUserIdentity = WindowsIdentity.GetCurrent();

    exceptionMsg = "ImpersonateLoggedOnUser(m_PrevUserIdentity.Token) failed attempting to revert to Previous User.\n";

    exceptionMsg += String.Format("Current User: {0}\nIsAuthenticated: {1}\nIsSystem: {2}\nIsAnonymous: {3}\n",

		 currentUserIdentity.Name,

     currentUserIdentity.IsAuthenticated,

     currentUserIdentity.IsSystem,

     currentUserIdentity.IsAnonymous );

    throw new WelneriaSecurityException(exceptionMsg);

   }



   if (m_NewUserToken != IntPtr.Zero) 

    Win32Wrapper.CloseHandle(m_NewUserToken);



   //Reset the variables

   m_NewUserToken = IntPtr.Zero;

   m_PrevUserIdentity = null;

  }



  public string UserName {

   set { 

    // Splits on the first slash or backslash, so "CORP\bob" sets Domain to "CORP" and UserName to
    // "bob". If the separator is at index 0 or there is none, the whole value stays as the user
    // name and Domain keeps its old value.
    int searchPos = value.IndexOfAny(new char[2]{'/','\\'});

    if (searchPos > 0) {

     m_Domain = value.Substring(0,searchPos);

     m_UserName = value.Substring(searchPos+1);

    } 

    else {

     m_UserName = value;

    }

   }

   get{ return m_UserName; }

  }



  public string Password {

   set {

    m_Password = value;

    // Only a value that both starts with "[" and ends with "]" counts as encrypted. A null value
    // throws here.
    m_IsPasswordEncrypted = m_Password.StartsWith("[") && m_Password.EndsWith("]");

   }

   get {

    return m_Password; 

   }

  }



  public string Domain {

   set{ m_Domain = value; }

   get { return m_Domain; }

  }



 }

}
