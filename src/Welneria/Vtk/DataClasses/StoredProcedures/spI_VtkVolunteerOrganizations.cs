using System;
using System.Data.SqlClient;
using System.Data;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    /// <summary>
    /// Same call pattern as the other procedure wrappers, here for spI_VtkVolunteerOrganizations.
    /// Its only state is the empty ConnectionString field.
    /// </summary>
    [Serializable]
	public class spI_VtkVolunteerOrganizations : IDisposable
    {

        #region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both branches hold nothing to release; the method only gives Dispose the usual
		/// Dispose(bool) shape.
		/// </summary>
		protected void Dispose(Boolean Disposing)
		{
			if (Disposing)
			{
				// No managed object to release.
			}
			// No unmanaged resource to release.
		}

		protected void Finalize()
		{
			Dispose(false);
		}

		#endregion

		#region Connection and Command Initialization
		/// <summary>
		/// Connection priority is Parameters.SqlConnection, Parameters.ConnectionString,
		/// this.ConnectionString, then the registry. The out SqlConnection is set only when the
		/// connection is opened here, which is how Execute decides whether to close it. On failure
		/// both outs are null and false is returned.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spI_VtkVolunteerOrganizations Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					// if the SqlConnection Object in the Parameters is null then initialize one using the connection string.
					string selectedConnectionString;

					// Use the connextion string in the Parameters Object in Priority.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(this.ConnectionString == "")
							selectedConnectionString = Information.GetConnectionStringFromRegistry();
						else
							selectedConnectionString = this.ConnectionString;
					else
						selectedConnectionString = Parameters.ConnectionString;

					// Rejected before opening. The ArgumentException ends up in
					// Parameters.otherException with errorSource still at
					// Err1_ConnectionInitialization.
					if(selectedConnectionString == "")
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set just before Open so that a failed open reports its own stage.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(selectedConnectionString);
					SqlConnection.Open();
					SqlCommand=SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					SqlCommand=Parameters.SqlConnection.CreateCommand();
				}

				// A caller's open transaction must be copied to the command, or SqlClient throws
				// when the command executes.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout=Parameters.CommandTimeOut;
				SqlCommand.CommandType=CommandType.StoredProcedure;
				SqlCommand.CommandText= "spI_VtkVolunteerOrganizations";
				return true;

			}//try
			catch(SqlException e)
			{
				// reinitialize the variables
				SqlConnection = null;
				SqlCommand = null;

				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				// reinitialize the variables
				SqlConnection = null;
				SqlCommand = null;

				Parameters.otherException = e;
				return false;
			}
		}//private bool InitializeConnection(ref Parameters.spI_VtkVolunteerOrganizations Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)

		private bool DeclareParameters(ref Parameters.spI_VtkVolunteerOrganizations Parameters, ref SqlCommand SqlCommand)
		{

			try
			{
				SqlParameter sqlParameter;

				// Add all parameters

				// You learned the hard way that the order in which you add the parameters is important.
				//	The order in which you need to add the parameters is the Return_value first and 
				//	then the parameters contained in the Stored Procedure Signature.
				//	It should be noted that even if the parameters are identified in the Command Object
				//	by name, you need to add all parameters in the same order as that contained in the
				//	Stored Procedure Signature



				// Add _RETURN_VALUE
				sqlParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				sqlParameter.Direction = ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Id
				sqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				
				// SourceColumn is only read when this command is bound to a DataRow through a data
				// adapter. Execute sets Value directly instead.
				sqlParameter.SourceColumn = "Id";
				// InputOutput, so the procedure's value for @Id comes back through
				// RetrieveParameters.
				sqlParameter.Direction = ParameterDirection.InputOutput;

				if(Parameters._Id == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Id;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Code
				sqlParameter = new SqlParameter("@Code", SqlDbType.VarChar, 3);
				
				// With a declared size of 3, SqlClient truncates longer input strings. A
				// 5-character code reaches the procedure as its first 3 characters, and no error
				// is raised.
				sqlParameter.SourceColumn = "Code";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Code == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Code;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _OrganizationName
				sqlParameter = new SqlParameter("@OrganizationName", SqlDbType.VarChar, 35);
				
				// Limited to 35 characters. A 40-character name arrives cut to 35 without an
				// error.
				sqlParameter.SourceColumn = "OrganizationName";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._OrganizationName == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._OrganizationName;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Abbreviation
				sqlParameter = new SqlParameter("@Abbreviation", SqlDbType.VarChar, 6);
				
				sqlParameter.SourceColumn = "Abbreviation";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Abbreviation == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Abbreviation;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _IsInactive
				sqlParameter = new SqlParameter("@IsInactive", SqlDbType.Bit, 1);
				
				// A bool true is sent as 1. A null field sends NULL, not false.
				sqlParameter.SourceColumn = "IsInactive";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsInactive == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._IsInactive;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Scope
				sqlParameter = new SqlParameter("@Scope", SqlDbType.VarChar, 1);
				
				sqlParameter.SourceColumn = "Scope";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Scope == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Scope;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _StationFK
				sqlParameter = new SqlParameter("@StationFK", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "StationFK";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._StationFK == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._StationFK;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _IsOnNationalAdvisoryCommittee
				sqlParameter = new SqlParameter("@IsOnNationalAdvisoryCommittee", SqlDbType.Bit, 1);
				
				sqlParameter.SourceColumn = "IsOnNationalAdvisoryCommittee";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsOnNationalAdvisoryCommittee == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._IsOnNationalAdvisoryCommittee;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _IsNACExecutiveMember
				sqlParameter = new SqlParameter("@IsNACExecutiveMember", SqlDbType.Bit, 1);
				
				sqlParameter.SourceColumn = "IsNACExecutiveMember";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsNACExecutiveMember == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._IsNACExecutiveMember;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _NACMembershipStatusFK
				sqlParameter = new SqlParameter("@NACMembershipStatusFK", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "NACMembershipStatusFK";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._NACMembershipStatusFK == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._NACMembershipStatusFK;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _AnnualJointReviewMonth
				sqlParameter = new SqlParameter("@AnnualJointReviewMonth", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "AnnualJointReviewMonth";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._AnnualJointReviewMonth == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._AnnualJointReviewMonth;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Ver
				sqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "Ver";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Ver == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Ver;
				
				SqlCommand.Parameters.Add(sqlParameter);


				return true;

			}//try
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}

		}

		private bool RetrieveParameters(ref Parameters.spI_VtkVolunteerOrganizations Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Retrieve all parameters

				// Get the RETURN_VALUE
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
				
				// Get the Value for the _Id
				if(SqlCommand.Parameters["@Id"].Value != DBNull.Value)
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				else
					Parameters._Id = null;
				
				return true;

			}//try
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}//private bool RetrieveParameters(ref Parameters.spI_VtkVolunteerOrganizations Parameters, ref SqlCommand SqlCommand)
		#endregion

		/// <summary>
		/// Each stage is recorded in errorSource before it runs, so a false return identifies where
		/// the call stopped. Only a non-SqlException caught here overwrites the stage with
		/// Err6_Other.
		/// </summary>
		public bool Execute(ref Parameters.spI_VtkVolunteerOrganizations Parameters)
		{
			SqlConnection SqlConnection=null;
			SqlCommand SqlCommand=null;			
			bool Success = false;
			try{
				//get connection, and initialize the SqlCommand Object
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Success = InitializeConnection (ref Parameters, out SqlConnection ,out SqlCommand);
				// Returning here still runs the finally block, so the command is disposed.
				if(Success == false)
					return false;

			
				//Set all input and output parameters
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Success = DeclareParameters (ref Parameters,ref SqlCommand);
				if(Success == false)
					return false;

				//Execute the query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// The affected-row count is ignored, so success means only that no exception was
				// raised.
				SqlCommand.ExecuteNonQuery();	


				// Retrieve the output and/or ReturnValue parameters.
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Success = RetrieveParameters(ref Parameters, ref SqlCommand);

			}
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				Success = false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				Success = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}

			finally
			{
				if(SqlCommand != null)
					SqlCommand.Dispose();

				// Close the connection only if the Transaction is not set and the Connection String is explicitely set
				// or the connection string is set to the default.
				if(
					(Parameters.SqlTransaction == null) 
					&& (SqlConnection != null) 
					&& (SqlConnection.State == System.Data.ConnectionState.Open)
					)
					SqlConnection.Close();
				// Left at the failing stage unless every step succeeded.
				if(Success)	
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return Success;


		}//public bool Execute(ref Parameters.spI_VtkVolunteerOrganizations Parameters)

		#region internal variable
		/// <summary>
		/// Empty and not assigned anywhere in this class, so the registry is used whenever
		/// Parameters carries neither a connection nor a connection string.
		/// </summary>
		string ConnectionString="";
		#endregion


	}//public class spI_VtkVolunteerOrganizations
}//namespace Welneria.Vtk.DataClasses.StoredProcedures
