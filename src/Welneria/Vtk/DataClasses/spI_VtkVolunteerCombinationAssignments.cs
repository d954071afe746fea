using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.Parameters 
{ 
	[Serializable]
	public class spI_VtkVolunteerCombinationAssignments : MarshalByRefObject, IDisposable, Welneria.Vtk.DataClasses.IErrorInformation
	{
		public void Dispose()
		{
			Dispose(true); 
			GC.SuppressFinalize(this);   
		}

		protected void Dispose(bool Disposing)
		{    
			if(Disposing) 
			{
				// *** Actual implementation***
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalVolunteerStationProfilesFK = null;
				_InternalOrganizationFK = null;
				_InternalWorkdayScheduleFK = null;
				_InternalBenefitingServiceFK = null;
				_InternalCombinationCode = null;
				_InternalIsInactive = null;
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
		public spI_VtkVolunteerCombinationAssignments()
		{
		}
		///	<summary>Return the Stored Procedure Name</summary>
		///	<remarks>This method have to return Get the spI_VtkVolunteerCombinationAssignments stored procedure name.</remarks>
		public string	StoredProcedureName
		{
			get
			{
				return "spI_VtkVolunteerCombinationAssignments";
			}
		}
		///	<summary>Return the Stored Procedure Name</summary>
		public string	StoredProcedure
		{
			get
			{
				return "spI_VtkVolunteerCombinationAssignments";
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
			get { return errorSource; } 
		}

		private		System.Data.SqlClient.SqlTransaction sqlTransaction = null; 
		private		System.Data.SqlClient.SqlConnection sqlConnection = null;

		///	<summary>Re-initialize all the parameters of the class</summary>
		///	<remarks>This process have to reinitialize totaly the class as if it was not already used</remarks>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalVolunteerStationProfilesFK = null;
			_InternalOrganizationFK = null;
			_InternalWorkdayScheduleFK = null;
			_InternalBenefitingServiceFK = null;
			_InternalCombinationCode = null;
			_InternalIsInactive = null;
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
			set { sqlTransaction = (System.Data.SqlClient.SqlTransaction)value; } 
			get { return (System.Data.SqlClient.SqlTransaction)sqlTransaction; }
		}
		///	<summary>Get or set the SQL connection</summary>
		///	<remarks>This member have to specify the sql connection to use instead of the one that could found by null.</remarks>
		///	<returns>SqlConnection</returns>
		///	<param name="value">SqlConnection is the parameter to put in the appropriate class member</param>
		public System.Data.SqlClient.SqlConnection SqlConnection
		{ 
			set { sqlConnection = (System.Data.SqlClient.SqlConnection)value; } 
			get { return (System.Data.SqlClient.SqlConnection)sqlConnection; }
		}
		/// <summary>Get a specific error number</summary>
		/// <remarks>This property provide a direct access to the SqlException class to get a specific error number</remarks>
		/// <returns>SqlClient.SqlError</returns>
		public		SqlException SqlException
		{ 
			get { return sqlException; } 
		}
		/// <summary>Get a specific exception class</summary>
		/// <remarks>This might occured when a exception (other than SQL) occured</remarks>
		/// <returns>Exception</returns>
		public		Exception	OtherException
		{ 
			get { return otherException; } 
		}

        internal SqlException sqlException;
        internal Exception otherException;
		private int	commandTimeOut = 30;
		private	string	connectionString;

		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalVolunteerStationProfilesFK;
		private object _InternalOrganizationFK;
		private object _InternalWorkdayScheduleFK;
		private object _InternalBenefitingServiceFK;
		private object _InternalCombinationCode;
		private object _InternalIsInactive;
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
				if (commandTimeOut <= 0 ) commandTimeOut = 30; 
			} 
		}

		// *** Input And Output Parameter. ***
		public object _RETURN_VALUE
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			get {return _InternalRETURN_VALUE;} 
		}
		internal void setRETURN_VALUE(object  value)
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			this._InternalRETURN_VALUE=value;
		}

		public object _Id
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalId =value;}
			get {return _InternalId;}
		}
		public object _VolunteerStationProfilesFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalVolunteerStationProfilesFK =value;}
			get {return _InternalVolunteerStationProfilesFK;}
		}
		public object _OrganizationFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalOrganizationFK =value;}
			get {return _InternalOrganizationFK;}
		}
		public object _WorkdayScheduleFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalWorkdayScheduleFK =value;}
			get {return _InternalWorkdayScheduleFK;}
		}
		public object _BenefitingServiceFK
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalBenefitingServiceFK =value;}
			get {return _InternalBenefitingServiceFK;}
		}
		public object _CombinationCode
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalCombinationCode =value;}
			get {return _InternalCombinationCode;}
		}
		public object _IsInactive
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalIsInactive =value;}
			get {return _InternalIsInactive;}
		}
		public object _Ver
		{	// A system.object in .NET mean a any type parameter on sql server or just an undefined one...
			set { this._InternalVer =value;}
			get {return _InternalVer;}
		}
	}
}

#if false // the StoredProcedures half is built from the Services_NS0 copy (CombinationCode VarChar 8, IsInactive Bit)
namespace Welneria.Vtk.DataClasses.StoredProcedures 
{
	public class spI_VtkVolunteerCombinationAssignments : System.IDisposable 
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
    
		///	<summary>Execute the spI_VtkVolunteerCombinationAssignments SQL Server Stored Procedure</summary>
		///	<param name="Parameters">You'll have to specify all useful data in this class. (See members of the class)</param>
		///	<returns>Return true if sucessfull otherwise false</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters)
		{
			System.Data.SqlClient.SqlConnection	sqlCnn = null ;// Get the SQL Connection.
			System.Data.SqlClient.SqlCommand sqlCmd = null ;// Get The SQL Command.
			bool success=false;// Is it successfull ?
			try
			{
				/// <summary>
				/// Create the SQL Command and the Sql IDataReader
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;//Get the next error origin.
				success = InitializeConnection(ref Parameters, out sqlCnn , out sqlCmd ) ;
				if( success == false ) {return false;}

				/// <summary>
				/// Add the parameters
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;//Get the next error origin.
				success=DeclareParameters(ref Parameters, ref sqlCmd);//The parms are filled by the programmer.
				if(success==false) 
				{
					return false;//The operation is stopped when the programmer had badly defined its parameters.
				}
				/// <summary>
				/// Execute the query
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;//Get the next error origin.
				sqlCmd.ExecuteNonQuery();//With else, we are waiting for a result...
				/// <summary>
				/// Get the parameters
				/// </summary>
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;//Get the next error origin.
				success=RetrieveParameters(ref Parameters,ref sqlCmd);//The parameters values are retrived from the results of the SQL query.
			}
			catch (SqlException sqlException)
			{
                Parameters.sqlException = sqlException;//We just did catch a little and officially retrived the sqlException.
                success = false;
			}
			catch (Exception otherException)
			{
                Parameters.otherException = otherException;//We just did catch a little and officially retrived the otherException.
                success = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;//Get the next error origin.
			}
			finally
			{
				/// <summary>
				/// Clean up sql connection/command
				/// </summary>
				if( sqlCmd != null )
					sqlCmd.Dispose() ;
		
				if( (Parameters.SqlTransaction == null) && (sqlCnn != null) && (sqlCnn.State == ConnectionState.Open)  )
					sqlCnn.Close() ;

                if (success == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return success;
		}

		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					// ***If the SQL Connection is not existing we have to create it before processing...***
					/// <summary>An empty connection string will be reset find in registry</summary>
					string	connectionString="";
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
               
				SqlCommand.Transaction = Parameters.SqlTransaction ;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure ; // The SQL name Stored Procedure is ==> spI_VtkVolunteerCombinationAssignments
				SqlCommand.CommandText = "spI_VtkVolunteerCombinationAssignments" ;
				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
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

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				/// Add the parameters
				System.Data.SqlClient.SqlParameter paramRETURN_VALUE=new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				paramRETURN_VALUE.Direction = ParameterDirection.ReturnValue;
				paramRETURN_VALUE.IsNullable = true;
				paramRETURN_VALUE.Value =System.DBNull.Value;
				SqlCommand.Parameters.Add(paramRETURN_VALUE);

				System.Data.SqlClient.SqlParameter paramId=new System.Data.SqlClient.SqlParameter("@Id",  System.Data.SqlDbType.Int,4);
				paramId.SourceColumn = "Id";//used in updateable quiries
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

				System.Data.SqlClient.SqlParameter paramVolunteerStationProfilesFK=new System.Data.SqlClient.SqlParameter("@VolunteerStationProfilesFK",  System.Data.SqlDbType.Int,4);
				paramVolunteerStationProfilesFK.SourceColumn = "VolunteerStationProfilesFK";//used in updateable quiries
				if(Parameters._VolunteerStationProfilesFK==null)
				{
					paramVolunteerStationProfilesFK.IsNullable=true;
                    paramVolunteerStationProfilesFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramVolunteerStationProfilesFK.Value = (Object)Parameters._VolunteerStationProfilesFK;				
				}
				 
				SqlCommand.Parameters.Add(paramVolunteerStationProfilesFK);

				System.Data.SqlClient.SqlParameter paramOrganizationFK=new System.Data.SqlClient.SqlParameter("@OrganizationFK",  System.Data.SqlDbType.Int,4);
				paramOrganizationFK.SourceColumn = "OrganizationFK";//used in updateable quiries
				if(Parameters._OrganizationFK==null)
				{
					paramOrganizationFK.IsNullable=true;
                    paramOrganizationFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramOrganizationFK.Value = (Object)Parameters._OrganizationFK;				
				}
				 
				SqlCommand.Parameters.Add(paramOrganizationFK);

				System.Data.SqlClient.SqlParameter paramWorkdayScheduleFK=new System.Data.SqlClient.SqlParameter("@WorkdayScheduleFK",  System.Data.SqlDbType.Int,4);
				paramWorkdayScheduleFK.SourceColumn = "WorkdayScheduleFK";//used in updateable quiries
				if(Parameters._WorkdayScheduleFK==null)
				{
					paramWorkdayScheduleFK.IsNullable=true;
                    paramWorkdayScheduleFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramWorkdayScheduleFK.Value = (Object)Parameters._WorkdayScheduleFK;				
				}
				 
				SqlCommand.Parameters.Add(paramWorkdayScheduleFK);

				System.Data.SqlClient.SqlParameter paramBenefitingServiceFK=new System.Data.SqlClient.SqlParameter("@BenefitingServiceFK",  System.Data.SqlDbType.Int,4);
				paramBenefitingServiceFK.SourceColumn = "BenefitingServiceFK";//used in updateable quiries
				if(Parameters._BenefitingServiceFK==null)
				{
					paramBenefitingServiceFK.IsNullable=true;
                    paramBenefitingServiceFK.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramBenefitingServiceFK.Value = (Object)Parameters._BenefitingServiceFK;				
				}
				 
				SqlCommand.Parameters.Add(paramBenefitingServiceFK);

				System.Data.SqlClient.SqlParameter paramCombinationCode=new System.Data.SqlClient.SqlParameter("@CombinationCode",  System.Data.SqlDbType.VarChar,11);
				paramCombinationCode.SourceColumn = "CombinationCode";//used in updateable quiries
				if(Parameters._CombinationCode==null)
				{
					paramCombinationCode.IsNullable=true;
                    paramCombinationCode.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramCombinationCode.Value = (Object)Parameters._CombinationCode;				
				}
				 
				SqlCommand.Parameters.Add(paramCombinationCode);

				System.Data.SqlClient.SqlParameter paramIsInactive=new System.Data.SqlClient.SqlParameter("@IsInactive",  System.Data.SqlDbType.Int,4);
				paramIsInactive.SourceColumn = "IsInactive";//used in updateable quiries
				if(Parameters._IsInactive==null)
				{
					paramIsInactive.IsNullable=true;
                    paramIsInactive.Value = (Object)DBNull.Value;				
				}
				else
				{	//The value comes from the class to be filled by the programmer.
                    paramIsInactive.Value = (Object)Parameters._IsInactive;				
				}
				 
				SqlCommand.Parameters.Add(paramIsInactive);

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

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value)
					Parameters.setRETURN_VALUE((Int32)SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);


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
#endif
