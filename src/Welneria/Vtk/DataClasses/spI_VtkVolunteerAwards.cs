using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.Parameters 
{ 
	[Serializable]
	public class spI_VtkVolunteerAwards : MarshalByRefObject, IDisposable, Welneria.Vtk.DataClasses.IErrorInformation
	{
		public void Dispose()
		{
			Dispose(true); 
			GC.SuppressFinalize(this);   
		}

		/// <summary>
		/// Only drops references. Nothing is closed or disposed, so a supplied connection or
		/// transaction stays the caller's to finish.
		/// </summary>
		protected void Dispose(bool Disposing)
		{    
			if(Disposing) 
			{
				// *** Actual implementation***
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalAwardName = null;
				_InternalAwardCode = null;
				_InternalRequiredHours = null;
				_InternalAwardHours = null;
				_InternalAwardType = null;
				_InternalVer = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}
		protected void Finalize()
		{
			Dispose(false);       
		}

		///	<summary>Initialize all class member</summary>
		public spI_VtkVolunteerAwards()
		{
		}
		///	<summary>Return the Stored Procedure Name</summary>
		///	<remarks>This method have to return Get the spI_VtkVolunteerAwards stored procedure name.</remarks>
		public string	StoredProcedureName
		{
			get
			{
				// Informational only. InitializeConnection sets its own CommandText, so a rename
				// must change both places.
				return "spI_VtkVolunteerAwards";
			}
		}
		///	<summary>Return the Stored Procedure Name</summary>
		public string	StoredProcedure
		{
			get
			{
				return "spI_VtkVolunteerAwards";
			}
		}

		///	<summary>The error source</summary>
		///	<remarks>This property specify where the error comes from (useful for debugging)</remarks>
		internal	ErrorSourceEnum errorSource=ErrorSourceEnum.Err0_NoError;
		///	<summary>Specify where the error comes from (useful for debugging)</summary>
		///	<remarks>This property returns the stored procedure.</remarks>
		///	<returns>See ErrorSourceEnum</returns>
		public	ErrorSourceEnum ErrorSource
		{ 
			// Names the stage of the last failed call. Only a fully successful Execute resets it
			// to Err0_NoError.
			get { return errorSource; } 
		}

		private		System.Data.SqlClient.SqlTransaction sqlTransaction = null; 
		private		System.Data.SqlClient.SqlConnection sqlConnection = null;

		///	<summary>Re-initialize all the parameters of the class</summary>
		///	<remarks>This process have to reinitialize totaly the class as if it was not already used</remarks>
		public void Reset()
		{
			// Clears call values and error state but keeps the connection string, connection,
			// transaction and timeout, so the instance can be reused in the same context.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalAwardName = null;
			_InternalAwardCode = null;
			_InternalRequiredHours = null;
			_InternalAwardHours = null;
			_InternalAwardType = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError ;
			sqlException = null;
			otherException = null;
		}

		///	<summary>Get or set the SQL transaction</summary>
		///	<remarks>This member have to specify the sql transaction if the SQL Server call is part of it.</remarks>
		///	<returns>SqlTransaction</returns>
		///	<param name="value">SqlTransaction is the parameter to put in the appropriate class member</param>
		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{ 
			// Set together with SqlConnection. While this is non-null, Execute never closes a
			// connection.
			set { sqlTransaction = (System.Data.SqlClient.SqlTransaction)value; } 
			get { return (System.Data.SqlClient.SqlTransaction)sqlTransaction; }
		}
		///	<summary>Get or set the SQL connection</summary>
		///	<remarks>This member have to specify the sql connection to use instead of the one that could found by null.</remarks>
		///	<returns>SqlConnection</returns>
		///	<param name="value">SqlConnection is the parameter to put in the appropriate class member</param>
		public System.Data.SqlClient.SqlConnection SqlConnection
		{ 
			// When set, this connection must already be open. Execute neither opens nor closes it,
			// and it ignores any connection string.
			set { sqlConnection = (System.Data.SqlClient.SqlConnection)value; } 
			get { return (System.Data.SqlClient.SqlConnection)sqlConnection; }
		}
		/// <summary>Get a specific error number</summary>
		/// <remarks>This property provide a direct access to the SqlException class to get a specific error number</remarks>
		/// <returns>SqlClient.SqlError</returns>
		public		SqlException SqlException
		{ 
			// Not cleared by a later successful call; only Reset clears it.
			get { return sqlException; } 
		}
		/// <summary>Get a specific exception class</summary>
		/// <remarks>This might occured when a exception (other than SQL) occured</remarks>
		/// <returns>Exception</returns>
		public		Exception	OtherException
		{ 
			// Also receives the ArgumentException raised for an empty connection string. It stays
			// until Reset.
			get { return otherException; } 
		}

        internal SqlException sqlException;
        internal Exception otherException;
		private int	commandTimeOut = 30;
		private	string	connectionString;

		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalAwardName;
		private object _InternalAwardCode;
		private object _InternalRequiredHours;
		private object _InternalAwardHours;
		private object _InternalAwardType;
		private object _InternalVer;

		///	<summary>Get or set the connection string</summary>
		///	<remarks>
		///		<para>This member have to specify the connection string.</para>
		///		<para>If the connection string is empty or null, the it will be search on the registry.</para> 
		///	</remarks>
		///	<returns>String</returns>
		///	<param name="value">String is the parameter to put in the appropriate class member</param>
		public string ConnectionString
		{ 
			// Used only when SqlConnection is null. Null or empty means another source is used
			// (see InitializeConnection).
			set { connectionString = value; } 
			get { return connectionString; }
		}
		///	<summary>Get or set the command time out</summary>
		///	<remarks>This member have to specify the amount of time to wait for the query to execute.</remarks>
		///	<returns>int</returns>
		///	<param name="value">int is the parameter to put in the appropriate class member</param>
		public int CommandTimeOut
		{ 
			get { return commandTimeOut; }
			set 
			{ 
				 commandTimeOut = value;
				// Zero or negative falls back to 30 seconds, so the unlimited wait that 0 means to
				// SqlCommand cannot be requested. For example, -1 gives 30, while 60 stays 60.
				if (commandTimeOut <= 0 ) commandTimeOut = 30; 
			} 
		}

		// *** Input And Output Parameter. ***
		public object _RETURN_VALUE
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			// Read-only to callers. It is filled from the procedure's return code after a call, or
			// set to null when none came back.
			get {return _InternalRETURN_VALUE;} 
		}
		internal void setRETURN_VALUE(object value)
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			this._InternalRETURN_VALUE=value;
		}
		public object _Id
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalId =value;}
			get {return _InternalId;}
		}
		public object _AwardName
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAwardName =value;}
			get {return _InternalAwardName;}
		}
		public object _AwardCode
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAwardCode =value;}
			get {return _InternalAwardCode;}
		}
		public object _RequiredHours
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalRequiredHours =value;}
			get {return _InternalRequiredHours;}
		}
		public object _AwardType
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAwardType =value;}
			get {return _InternalAwardType;}
		}
		public object _Ver
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalVer =value;}
			get {return _InternalVer;}
		}
		public object _AwardHours
		{ // A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAwardHours = value; }
			get { return _InternalAwardHours; }
		}
	}
}

namespace Welneria.Vtk.DataClasses.StoredProcedures 
{
	public class spI_VtkVolunteerAwards : System.IDisposable 
	{
		private string ConnectionString="";

		public void Dispose()
		{
			Dispose(true); 
			GC.SuppressFinalize(this);   
		}

		protected void Dispose(bool Disposing)
		{    
			if(Disposing) {}
		}
		protected void Finalize()
		{
			Dispose(false);       
		}
    
		///	<summary>Execute the spI_VtkVolunteerAwards SQL Server Stored Procedure</summary>
		///	<remarks>Description : Procedure for insert a awards history record to the database</remarks>
		///	<param name="Parameters">You'll have to specify all useful data in this class. (See members of the class)</param>
		///	<returns>Return true if sucessfull otherwise false</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAwards Parameters)
		{
			// Parameters must not be null. Otherwise failures do not throw: they are recorded in
			// Parameters and the call returns false.
			System.Data.SqlClient.SqlConnection	sqlCnn = null ;// Get the SQL Connection.
			System.Data.SqlClient.SqlCommand sqlCmd = null ;// Get The SQL Command.
			bool success=false;// Is it successfull ?
			try
			{
				/// <summary>
				/// Create the SQL Command and the Sql IDataReader
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;//Get the next error origin.
				// Each stage is recorded before the step runs, so a failure leaves errorSource
				// naming it. Err3_ConnectionOpening is set just before Open.
				success = InitializeConnection(ref Parameters, out sqlCnn , out sqlCmd ) ;
				if( success == false ) {return false;}

				/// <summary>
				/// Add the parameters
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;//Get the next error origin.
				success=DeclareParameters(ref Parameters, ref sqlCmd);//The parms are filled by the programmer.
				// errorSource stays at Err2_ParametersSetting. The finally block still disposes
				// the command and closes an owned connection.
				if(success==false) 
				{
					return false;//The operation is stopped when the programmer had badly defined its parameters.
				}
				/// <summary>
				/// Execute the query
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;//Get the next error origin.
				// Values are converted to their declared SQL types only here, so a member of the
				// wrong type fails at execution.
				sqlCmd.ExecuteNonQuery();//With else, we are waiting for a result...
				/// <summary>
				/// Get the parameters
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;//Get the next error origin.
				success=RetrieveParameters(ref Parameters,ref sqlCmd);//The parameters values are retrived from the results of the SQL query.
			}
			catch (SqlException sqlException)
			{
                // The stage that was running stays in errorSource.
                Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
                success = false;
			}
			catch (Exception otherException)
			{
                Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
                success = false;
                // There is no early return here. success is already false, so the final return
                // gives false after the finally block.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;//Get the next error origin.
			}
			finally
			{
				/// <summary>
				/// Clean up sql connection/command
				/// </summary>
				if( sqlCmd != null )
					sqlCmd.Dispose() ;
		
				// sqlCnn is non-null only for a connection opened by this call, so supplied
				// connections stay open. Nothing is closed while a transaction is set.
				if( (Parameters.SqlTransaction == null) && (sqlCnn != null) && (sqlCnn.State == ConnectionState.Open)  )
					sqlCnn.Close() ;

                // A failed call keeps the stage set above.
                if (success == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return success;
		}

		/// <summary>
		/// The SqlConnection out value is non-null only when this call opened the connection, which
		/// lets Execute close only what it owns.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAwards Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					// ***If the SQL Connection is not existing we have to create it before processing...***
					/// <summary>An empty connection string will be reset find in registry</summary>
					string	connectionString="";
					// Sources are tried in order: the Parameters value, this instance's
					// ConnectionString, then the registry.
					if( Parameters.ConnectionString == null || Parameters.ConnectionString == "" )
						if( this.ConnectionString == "" )
							connectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						else
							connectionString = this.ConnectionString;
					else 
						connectionString = Parameters.ConnectionString ;

					/// <summary>Whatever it is an empty connection string, we have raise an exception</summary>
					if( connectionString == "" )
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString") ;
			
					/// <summary>Create a SqlConnection object with the connection string</summary>
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;//Get the next error origin.
					SqlConnection = new System.Data.SqlClient.SqlConnection(connectionString) ;
					SqlConnection.Open() ;

                    /// <summary>Initialize the SQL Command/SQL Parameters and process the query</summary>
                    SqlCommand = SqlConnection.CreateCommand();
                    
				}
				else
				{
					// ***This else case is used as part of a transaction...***
					/// <summary>Nullify the connection so it isn't closed on leaving</summary>
					SqlConnection =null;

					/// <summary>Initialize the SQL Command/SQL Parameters and process the query</summary>
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				   
				}
               
				// SqlClient will not run a command on a connection with a pending transaction
				// unless the command is enlisted in it.
				SqlCommand.Transaction = Parameters.SqlTransaction ;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// Stored procedure mode binds parameters by name and routes the return code to
				// @RETURN_VALUE.
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure ; // The SQL name Stored Procedure is ==> spI_VtkVolunteerAwards
				SqlCommand.CommandText = "spI_VtkVolunteerAwards" ;
				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
                // Out parameters must be assigned on every path. Nulls also leave Execute's
                // finally block nothing to dispose or close.
                SqlConnection = null;
                SqlCommand = null;
				Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
				return false;
			}
			catch (Exception otherException)
			{
                SqlConnection = null;
                SqlCommand = null;
				Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
				return false;
			}
		}

		/// <summary>
		/// A null member becomes DBNull, because a null Value would leave the parameter unsent.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAwards Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				/// Add the parameters
				System.Data.SqlClient.SqlParameter paramRETURN_VALUE=new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				// Receives the procedure's RETURN value. It stays DBNull when none is returned.
				paramRETURN_VALUE.Direction = ParameterDirection.ReturnValue;
				paramRETURN_VALUE.IsNullable = true;
				paramRETURN_VALUE.Value =System.DBNull.Value;
				SqlCommand.Parameters.Add(paramRETURN_VALUE);

				System.Data.SqlClient.SqlParameter paramId=new System.Data.SqlClient.SqlParameter("@Id",  System.Data.SqlDbType.Int,4);
				// Only data adapters use SourceColumn; ExecuteNonQuery ignores it.
				paramId.SourceColumn = "Id";//used in updateable quiries
				// InputOutput, so the Id assigned by the procedure is returned to the caller.
				paramId.Direction	 = ParameterDirection.InputOutput ;
				if(Parameters._Id==null)
				{
					paramId.IsNullable=true;
                    paramId.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramId.Value = (Object)Parameters._Id;				
				}
				 
				SqlCommand.Parameters.Add(paramId);

				// With Size set, an award name longer than 45 characters is cut rather than
				// rejected.
				System.Data.SqlClient.SqlParameter paramAwardName=new System.Data.SqlClient.SqlParameter("@AwardName",  System.Data.SqlDbType.VarChar,45);
				paramAwardName.SourceColumn = "AwardName";//used in updateable quiries
				if(Parameters._AwardName==null)
				{
					paramAwardName.IsNullable=true;
                    paramAwardName.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramAwardName.Value = (Object)Parameters._AwardName;				
				}
				 
				SqlCommand.Parameters.Add(paramAwardName);

				// A code longer than 2 characters is cut to 2 before sending.
				System.Data.SqlClient.SqlParameter paramAwardCode=new System.Data.SqlClient.SqlParameter("@AwardCode",  System.Data.SqlDbType.VarChar,2);
				paramAwardCode.SourceColumn = "AwardCode";//used in updateable quiries
				if(Parameters._AwardCode==null)
				{
					paramAwardCode.IsNullable=true;
                    paramAwardCode.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramAwardCode.Value = (Object)Parameters._AwardCode;				
				}
				 
				SqlCommand.Parameters.Add(paramAwardCode);

				System.Data.SqlClient.SqlParameter paramRequiredHours=new System.Data.SqlClient.SqlParameter("@RequiredHours",  System.Data.SqlDbType.Int,4);
				paramRequiredHours.SourceColumn = "RequiredHours";//used in updateable quiries
				if(Parameters._RequiredHours==null)
				{
					paramRequiredHours.IsNullable=true;
                    paramRequiredHours.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramRequiredHours.Value = (Object)Parameters._RequiredHours;				
				}
				 
				SqlCommand.Parameters.Add(paramRequiredHours);

				// Only the first character of a longer value is sent.
				System.Data.SqlClient.SqlParameter paramAwardType=new System.Data.SqlClient.SqlParameter("@AwardType",  System.Data.SqlDbType.VarChar,1);
				paramAwardType.SourceColumn = "AwardType";//used in updateable quiries
				if(Parameters._AwardType==null)
				{
					paramAwardType.IsNullable=true;
                    paramAwardType.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramAwardType.Value = (Object)Parameters._AwardType;				
				}
				 
				SqlCommand.Parameters.Add(paramAwardType);

				System.Data.SqlClient.SqlParameter paramVer=new System.Data.SqlClient.SqlParameter("@Ver",  System.Data.SqlDbType.Int,4);
				paramVer.SourceColumn = "Ver";//used in updateable quiries
				if(Parameters._Ver==null)
				{
					paramVer.IsNullable=true;
                    paramVer.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramVer.Value = (Object)Parameters._Ver;				
				}
				 
				SqlCommand.Parameters.Add(paramVer);
                // It does not matter that this is added after @Ver, because stored procedure
                // parameters are matched by name.
                System.Data.SqlClient.SqlParameter paramAwardHours = new System.Data.SqlClient.SqlParameter("@AwardHours", System.Data.SqlDbType.Int, 4);
                paramAwardHours.SourceColumn = "AwardHours";//used in updateable quiries
                if (Parameters._AwardHours == null)
                {
                    paramAwardHours.IsNullable = true;
                    paramAwardHours.Value = (Object)DBNull.Value;
                }
                else
                {	//The value comes from the class to be filled by the programmer.
                    paramAwardHours.Value = (Object)Parameters._AwardHours;
                }

                 SqlCommand.Parameters.Add(paramAwardHours);
				return true;
			}
			catch (SqlException sqlException)
			{
                Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
                return false;				
			}
			catch (Exception otherException)
			{
                Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
                return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAwards Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// Unboxing needs an exact Int32, which SqlDbType.Int provides.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value)
					Parameters.setRETURN_VALUE((Int32)SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);


				// Overwrites the caller's Id with the value returned by the procedure.
				if(SqlCommand.Parameters["@Id"].Value !=System.DBNull.Value)
						Parameters._Id =(Int32)SqlCommand.Parameters["@Id"].Value ;	
				else
					Parameters._Id=null;
				
				return true;
			}
			catch (SqlException sqlException)
			{
                Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
                return false;				
			}
			catch (Exception otherException)
			{
                Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
                return false;				
			}
		}

	}
}
