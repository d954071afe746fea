using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.Parameters 
{ 
	[Serializable]
	public class spI_VtkVolunteerAdjustments : MarshalByRefObject, IDisposable, Welneria.Vtk.DataClasses.IErrorInformation
	{
		public void Dispose()
		{
			Dispose(true); 
			GC.SuppressFinalize(this);   
		}

		/// <summary>
		/// Only drops references. Nothing is closed or disposed here, so a connection or
		/// transaction handed in stays the caller's to close, commit or roll back.
		/// </summary>
		protected void Dispose(bool Disposing)
		{    
			if(Disposing) 
			{
				// *** Actual implementation***
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationFK = null;
				_InternalProfilesFK = null;
				_InternalVolunteerFK = null;
				_InternalAdjustmentDate = null;
				_InternalAdjustmentHours = null;
				_InternalAdjustmentDescription = null;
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
		public spI_VtkVolunteerAdjustments()
		{
		}
		///	<summary>Return the Stored Procedure Name</summary>
		///	<remarks>This method have to return Get the spI_VtkVolunteerAdjustments stored procedure name.</remarks>
		public string	StoredProcedureName
		{
			get
			{
				// Informational only. InitializeConnection sets its own CommandText, so renaming
				// the procedure means changing both places.
				return "spI_VtkVolunteerAdjustments";
			}
		}
		///	<summary>Return the Stored Procedure Name</summary>
		public string	StoredProcedure
		{
			get
			{
				return "spI_VtkVolunteerAdjustments";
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
			// Execute sets this stage by stage. After a failed call it names the stage that
			// failed. It returns to Err0_NoError only after a fully successful call.
			get { return errorSource; } 
		}

		private		System.Data.SqlClient.SqlTransaction sqlTransaction = null; 
		private		System.Data.SqlClient.SqlConnection sqlConnection = null;

		///	<summary>Re-initialize all the parameters of the class</summary>
		///	<remarks>This process have to reinitialize totaly the class as if it was not already used</remarks>
		public void Reset()
		{
			// Clears the call values and the error state. The connection string, connection,
			// transaction and timeout are kept, so the instance can be refilled and run again in
			// the same context.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalStationFK = null;
			_InternalProfilesFK = null;
			_InternalVolunteerFK = null;
			_InternalAdjustmentDate = null;
			_InternalAdjustmentHours = null;
			_InternalAdjustmentDescription = null;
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
			// Set together with SqlConnection: the command runs on that connection and is enlisted
			// in this transaction. While this is non-null, Execute never closes a connection.
			set { sqlTransaction = (System.Data.SqlClient.SqlTransaction)value; } 
			get { return (System.Data.SqlClient.SqlTransaction)sqlTransaction; }
		}
		///	<summary>Get or set the SQL connection</summary>
		///	<remarks>This member have to specify the sql connection to use instead of the one that could found by null.</remarks>
		///	<returns>SqlConnection</returns>
		///	<param name="value">SqlConnection is the parameter to put in the appropriate class member</param>
		public System.Data.SqlClient.SqlConnection SqlConnection
		{ 
			// When set, Execute uses this connection as it is. It must already be open, since it
			// is not opened, no connection string is read, and it is never closed here.
			set { sqlConnection = (System.Data.SqlClient.SqlConnection)value; } 
			get { return (System.Data.SqlClient.SqlConnection)sqlConnection; }
		}
		/// <summary>Get a specific error number</summary>
		/// <remarks>This property provide a direct access to the SqlException class to get a specific error number</remarks>
		/// <returns>SqlClient.SqlError</returns>
		public		SqlException SqlException
		{ 
			// Holds the SqlException from the last failed call. Reset clears it; a later
			// successful call does not.
			get { return sqlException; } 
		}
		/// <summary>Get a specific exception class</summary>
		/// <remarks>This might occured when a exception (other than SQL) occured</remarks>
		/// <returns>Exception</returns>
		public		Exception	OtherException
		{ 
			// Non-SQL failures land here, including the ArgumentException for an empty connection
			// string. Like SqlException, it survives later successful calls until Reset.
			get { return otherException; } 
		}

        internal SqlException sqlException;
        internal Exception otherException;
		private int	commandTimeOut = 30;
		private	string	connectionString;

		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalStationFK;
		private object _InternalProfilesFK;
		private object _InternalVolunteerFK;
		private object _InternalAdjustmentDate;
		private object _InternalAdjustmentHours;
		private object _InternalAdjustmentDescription;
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
			// Used only when SqlConnection is null. Null or empty means the string is looked up
			// elsewhere (see InitializeConnection).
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
				 // Zero or negative falls back to 30 seconds, which also rules out the unlimited
				 // wait that 0 means to SqlCommand. For example, 0 or -5 gives 30, while 120 stays
				 // 120.
				 commandTimeOut = value;
				if (commandTimeOut <= 0 ) commandTimeOut = 30; 
			} 
		}

		// *** Input And Output Parameter. ***
		public object _RETURN_VALUE
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			// Read-only to callers. RetrieveParameters fills it with the procedure's return code,
			// or null when none came back.
			get {return _InternalRETURN_VALUE;} 
		}
		internal void setRETURN_VALUE(object value)
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			this._InternalRETURN_VALUE = value;
		}
		public object _Id
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalId =value;}
			get {return _InternalId;}
		}
		public object _ProfilesFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalProfilesFK =value;}
			get {return _InternalProfilesFK;}
		}
		public object _StationFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalStationFK =value;}
			get {return _InternalStationFK;}
		}
		public object _VolunteerFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalVolunteerFK =value;}
			get {return _InternalVolunteerFK;}
		}
		public object _AdjustmentDate
		{ // A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAdjustmentDate = value; }
			get { return _InternalAdjustmentDate; }
		}
		public object _AdjustmentHours
		{ // A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAdjustmentHours = value; }
			get { return _InternalAdjustmentHours; }
		}
		public object _AdjustmentDescription
		{ // A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalAdjustmentDescription = value; }
			get { return _InternalAdjustmentDescription; }
		}
		public object _Ver
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalVer =value;}
			get {return _InternalVer;}
		}
	}
}

namespace Welneria.Vtk.DataClasses.StoredProcedures 
{
	public class spI_VtkVolunteerAdjustments : System.IDisposable 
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
    
		///	<summary>Execute the spI_VtkVolunteerAdjustments SQL Server Stored Procedure</summary>
		///	<remarks>Description : Procedure for insert a adjustment history record to the database</remarks>
		///	<param name="Parameters">You'll have to specify all useful data in this class. (See members of the class)</param>
		///	<returns>Return true if sucessfull otherwise false</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAdjustments Parameters)
		{
			// Parameters must not be null. Otherwise database and runtime failures do not throw:
			// the stage goes into errorSource, the exception goes into Parameters, and the result
			// is false.
			System.Data.SqlClient.SqlConnection	sqlCnn = null ;// Get the SQL Connection.
			System.Data.SqlClient.SqlCommand sqlCmd = null ;// Get The SQL Command.
			bool success=false;// Is it successfull ?
			try
			{
				/// <summary>
				/// Create the SQL Command and the Sql IDataReader
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;//Get the next error origin.
				// The stage is set before each step so that a failure leaves errorSource pointing
				// at it. Err3_ConnectionOpening is set inside InitializeConnection just before
				// Open.
				success = InitializeConnection(ref Parameters, out sqlCnn , out sqlCmd ) ;
				// InitializeConnection has already stored the exception. Leaving here still runs
				// the finally block.
				if( success == false ) {return false;}

                ///
                /// Add the parameters
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;//Get the next error origin.
                success=DeclareParameters(ref Parameters, ref sqlCmd);//The parms are filled by the programmer.
                // A failure here leaves errorSource at Err2_ParametersSetting. The command is
                // still disposed, and an owned connection is closed, in finally.
                if(!success)
                    return false;//The operation is stopped when the programmer had badly defined its parameters.

                /// <summary>
                /// Execute the query
                /// </summary>
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;//Get the next error origin.
                // Input values are converted to their declared SQL types only now, not when
                // assigned, so a value of the wrong type fails at this step.
                sqlCmd.ExecuteNonQuery(); //With else, we are waiting for a result...
                /// <summary>
                /// Get the parameters
                /// </summary>
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;//Get the next error origin.
                // Only return and output values are read back. ExecuteNonQuery discards any result
                // rows.
                success = RetrieveParameters(ref Parameters,ref sqlCmd);//The parameters values are retrived from the results of the SQL query.
			}
			catch (SqlException sqlException)
			{
                // errorSource stays at the stage that was running when the SqlException came.
                Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
                success = false;
			}
			catch (Exception otherException)
			{
                Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
                success = false;
                // A non-SQL exception overwrites the stage with Err6_Other, so the step it came
                // from is not kept.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;//Get the next error origin.
                // The finally block still runs before this return.
                return false;
			}
			finally
			{
				/// <summary>
				/// Clean up sql connection/command
				/// </summary>
				if( sqlCmd != null )
					sqlCmd.Dispose() ;
		
				// sqlCnn is non-null only when this call opened the connection itself, so a
				// caller's connection is never closed here. None is closed while a transaction is
				// set.
				if( (Parameters.SqlTransaction == null) && (sqlCnn != null) && (sqlCnn.State == ConnectionState.Open)  )
					sqlCnn.Close() ;

                // Only a fully successful run clears the stage. Any failure keeps the value set
                // above.
                if (success == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return success;
		}

		/// <summary>
		/// The SqlConnection out value is the connection this call opened, or null when the caller
		/// supplied one, so that Execute knows which connection it may close.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAdjustments Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					// ***If the SQL Connection is not existing we have to create it before processing...***
					/// <summary>An empty connection string will be reset find in registry</summary>
					string	connectionString="";
					// Sources are tried in order: the Parameters value, then this instance's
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
               
				// SqlClient refuses to run a command on a connection with a pending transaction
				// unless the command is enlisted in it. A null value runs the command outside any
				// transaction.
				SqlCommand.Transaction = Parameters.SqlTransaction ;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// Stored procedure mode binds parameters by name and lets @RETURN_VALUE receive
				// the procedure's return code.
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure ; // The SQL name Stored Procedure is ==> spI_VtkVolunteerAdjustments
				SqlCommand.CommandText = "spI_VtkVolunteerAdjustments" ;
				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
                // Out parameters must be assigned on every path. The nulls also tell Execute's
                // finally block that there is nothing to dispose or close.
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
		/// Each member maps to one parameter by name. A null member is sent as DBNull, because a
		/// null Value would mean the parameter is not sent at all.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAdjustments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				/// Add the parameters
				System.Data.SqlClient.SqlParameter paramRETURN_VALUE=new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				// Receives the value of the procedure's RETURN statement. The DBNull start value
				// remains when none is returned.
				paramRETURN_VALUE.Direction = ParameterDirection.ReturnValue;
				paramRETURN_VALUE.IsNullable = true;
				paramRETURN_VALUE.Value =System.DBNull.Value;
				SqlCommand.Parameters.Add(paramRETURN_VALUE);

				System.Data.SqlClient.SqlParameter paramId=new System.Data.SqlClient.SqlParameter("@Id",  System.Data.SqlDbType.Int,4);
				// SourceColumn is used only by data adapters; ExecuteNonQuery ignores it.
				paramId.SourceColumn = "Id";//used in updateable quiries
				// InputOutput, so the Id the procedure assigns comes back and RetrieveParameters
				// can read it.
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

				System.Data.SqlClient.SqlParameter paramStationFK=new System.Data.SqlClient.SqlParameter("@StationFK",  System.Data.SqlDbType.Int,4);
				paramStationFK.SourceColumn = "StationFK";//used in updateable quiries
				if(Parameters._StationFK==null)
				{
					paramStationFK.IsNullable=true;
                    paramStationFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramStationFK.Value = (Object)Parameters._StationFK;				
				}
				 
				SqlCommand.Parameters.Add(paramStationFK);

				System.Data.SqlClient.SqlParameter paramProfilesFK=new System.Data.SqlClient.SqlParameter("@ProfilesFK",  System.Data.SqlDbType.Int,4);
				paramProfilesFK.SourceColumn = "ProfilesFK";//used in updateable quiries
				if(Parameters._ProfilesFK==null)
				{
					paramProfilesFK.IsNullable=true;
                    paramProfilesFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramProfilesFK.Value = (Object)Parameters._ProfilesFK;				
				}
				 
				SqlCommand.Parameters.Add(paramProfilesFK);

				System.Data.SqlClient.SqlParameter paramVolunteerFK=new System.Data.SqlClient.SqlParameter("@VolunteerFK",  System.Data.SqlDbType.Int,4);
				paramVolunteerFK.SourceColumn = "VolunteerFK";//used in updateable quiries
				if(Parameters._VolunteerFK==null)
				{
					paramVolunteerFK.IsNullable=true;
                    paramVolunteerFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramVolunteerFK.Value = (Object)Parameters._VolunteerFK;				
				}
				 
				SqlCommand.Parameters.Add(paramVolunteerFK);

                // DateTime is a fixed-size type, so the 16 given here does not limit the value.
                System.Data.SqlClient.SqlParameter paramAdjustmentDate = new System.Data.SqlClient.SqlParameter("@AdjustmentDate", System.Data.SqlDbType.DateTime, 16);
                paramAdjustmentDate.SourceColumn = "AdjustmentDate";//used in updateable quiries
                if (Parameters._AdjustmentDate == null)
                {
                    paramAdjustmentDate.IsNullable = true;
                    paramAdjustmentDate.Value = (Object)DBNull.Value;
                }
                else
                {	//The value comes from the class to be filled by the programmer.
                    paramAdjustmentDate.Value = (Object)Parameters._AdjustmentDate;
                }
                
                SqlCommand.Parameters.Add(paramAdjustmentDate);

                System.Data.SqlClient.SqlParameter paramAdjustmentHours = new System.Data.SqlClient.SqlParameter("@AdjustmentHours", System.Data.SqlDbType.Int, 4);
                paramAdjustmentHours.SourceColumn = "AdjustmentHours";//used in updateable quiries
                if (Parameters._AdjustmentHours == null)
                {
                    paramAdjustmentHours.IsNullable = true;
                    paramAdjustmentHours.Value = (Object)DBNull.Value;
                }
                else
                {	//The value comes from the class to be filled by the programmer.
                    paramAdjustmentHours.Value = (Object)Parameters._AdjustmentHours;
                }

                SqlCommand.Parameters.Add(paramAdjustmentHours);

                // With Size set, a longer string is cut to 256 characters rather than rejected.
                System.Data.SqlClient.SqlParameter paramAdjustmentDescription = new System.Data.SqlClient.SqlParameter("@AdjustmentDescription", System.Data.SqlDbType.VarChar, 256);
                paramAdjustmentDescription.SourceColumn = "AdjustmentDescription";//used in updateable quiries
                if (Parameters._AdjustmentDescription == null)
                {
                    paramAdjustmentDescription.IsNullable = true;
                    paramAdjustmentDescription.Value = (Object)DBNull.Value;
                }
                else
                {	//The value comes from the class to be filled by the programmer.
                    paramAdjustmentDescription.Value = (Object)Parameters._AdjustmentDescription;
                }

                SqlCommand.Parameters.Add(paramAdjustmentDescription);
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

		/// <summary>
		/// Runs only after ExecuteNonQuery has finished, when return and output values have been
		/// filled in.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerAdjustments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// The unboxing casts need an exact Int32, which the SqlDbType.Int declarations
				// provide.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value)
					Parameters.setRETURN_VALUE((Int32)SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);


				// Writes the returned @Id over the value the caller passed in.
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
