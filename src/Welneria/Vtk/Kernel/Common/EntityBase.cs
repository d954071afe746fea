/*
 * Base for business entities: it keeps change, new and deleted flags, a ReturnStatus reused by
 * every status-returning call, and the shared ApplicationConnection. Data loading is forwarded to
 * an IDataSrv that subclasses supply. Delete and UnDelete only flip the deleted flag, gated by
 * allowDelete and allowUnDelete, which start false, and Save fails unless overridden.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;

	public abstract class EntityBase : IDisposable
	{

		#region - Declarations -

		protected bool				isChanged;
		protected bool				isNew;
		protected bool				isDeleted;
		protected bool				allowDelete;
		protected bool				allowUnDelete;
		/// <summary>
		/// One instance is cleared and reused by each call, so a ReturnStatus returned earlier
		/// changes on the next call.
		/// </summary>
		protected ReturnStatus		returnStatus;
		protected ApplicationConnection	appCon;
		/// <summary>
		/// Not assigned in this class; a subclass must set it before GetIdData, Populate or Refresh
		/// run.
		/// </summary>
		protected IDataSrv			dataSrv;

		#endregion

		#region - Properties -

		public bool IsChanged
		{
			get
			{
				return isChanged;
			}
		}

		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		public bool IsDeleted
		{
			get
			{
				return isDeleted;
			}
		}

		public Welneria.Vtk.Kernel.Common.ApplicationConnection AppCon
		{
			get
			{
				return appCon;
			}

			set
			{
				appCon = value;
			}
		}

		#endregion

		public EntityBase(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) {
			this.appCon=appCon;
			Initialize();
		}

		public EntityBase() {
			this.appCon = new Welneria.Vtk.Kernel.Common.ApplicationConnection();
			Initialize();
		}

		public EntityBase(string ConnectionString) {
			this.appCon = new Welneria.Vtk.Kernel.Common.ApplicationConnection(ConnectionString);
			Initialize();
		}

		/// <summary>
		/// Gives the shared connection object a plain and a transaction SqlConnection only where
		/// none exists yet, so entities sharing one ApplicationConnection reuse the same two
		/// connections.
		/// </summary>
		protected virtual void Initialize()
		{
			returnStatus = new ReturnStatus();
			isChanged = false;
			isNew = false;
			isDeleted = false;
			allowDelete = false;
			allowUnDelete = false;

			if (this.appCon.Connection == null)
				this.appCon.Connection = new SqlConnection(appCon.ConnectString);

			if (this.appCon.TransactionConnection == null)
				this.appCon.TransactionConnection = new SqlConnection(appCon.ConnectString);
		}

		protected virtual void GetIdData()
		{
			dataSrv.GetIdData();
		}

		protected virtual void Populate()
		{
			dataSrv.Populate();
		}

		protected virtual void Populate(DataRow dr)
		{
			dataSrv.Populate(dr);
		}

		/// <summary>
		/// Reloads the identifying data first, then the rest of the fields.
		/// </summary>
		public virtual void Refresh()
		{
			dataSrv.GetIdData();
			dataSrv.Populate();
		}

		public virtual ReturnStatus Save()
		{
			returnStatus.Clear();
			returnStatus.Status = ReturnStatusIndicator.Fail;
			returnStatus.ErrorText = "Not allowed to 'Save' objects for class.";
			return returnStatus;
		}

		protected virtual void Trigger(string action)
		{
		}

		protected virtual void PostSave()
		{
		}

		public virtual ReturnStatus Validate()
		{
			returnStatus.Clear();
			return returnStatus;
		}

		public virtual ReturnStatus ValidateNew()
		{
			returnStatus.Clear();
			return returnStatus;
		}

		/// <summary>
		/// Only marks the instance; nothing is removed from the database here.
		/// </summary>
		public virtual ReturnStatus Delete()
		{
			returnStatus.Clear();
			if (!allowDelete)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Not allowed to 'Delete' objects for class.";
			}
			else
			{
				isDeleted = true;
			}
			return returnStatus;
		}

		/// <summary>
		/// The permission check comes first, so a class without allowUnDelete reports that failure
		/// even for an instance that is not deleted.
		/// </summary>
		public virtual ReturnStatus UnDelete()
		{
			returnStatus.Clear();
			if (!allowUnDelete)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Not allowed to 'UnDelete' objects for class.";
			}
			else if (!isDeleted)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Instance is not marked deleted.";
			}
			else
			{
				isDeleted = false;
			}
			return returnStatus;
		}

		/// <summary>
		/// True when any element is not marked deleted; an empty list gives false, and every
		/// element must be an EntityBase or the loop throws an InvalidCastException.
		/// </summary>
		public static bool IsListActive(ArrayList instanceArray)
		{
			foreach (EntityBase elc in instanceArray)
			{
				if (!(elc.IsDeleted))
					return true;
			}

			return false;

		}

		public abstract void Dispose();

	}
}
