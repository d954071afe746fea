/*
 * Runs the spI_VtkVolunteers stored procedure for one Parameters.spI_VtkVolunteers object and
 * reports success as a bool instead of throwing. Execute drives three private steps in order.
 * InitializeConnection picks or opens a connection and builds the command, and DeclareParameters
 * adds the return value and sixteen procedure parameters. After ExecuteNonQuery,
 * RetrieveParameters copies the return value and @Id back. Before each step Execute sets
 * errorSource, so a failure names the stage it reached, and the caught exception goes into
 * sqlException or otherException. A connection opened here is closed afterwards unless a
 * transaction was supplied.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    [Serializable]
	public class spI_VtkVolunteers : IDisposable
    {

        #region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The class holds no resources beyond one string; the connection and command exist only
		/// inside Execute, so there is nothing to release here.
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
		/// A caller connection in Parameters.SqlConnection is used as is. Otherwise a new
		/// connection is opened from Parameters.ConnectionString unless it equals "", then this
		/// class's ConnectionString unless it equals "", then
		/// Information.GetConnectionStringFromRegistry. The out SqlConnection is non-null only for
		/// a connection opened here, which is how Execute knows it may close it.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spI_VtkVolunteers Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					// if the SqlConnection Object in the Parameters is null then initialize one using the connection string.
					string selectedConnectionString;

					// Use the connextion string in the Parameters Object in Priority.
					if(Parameters.ConnectionString == "")
						if(this.ConnectionString == "")
							selectedConnectionString = Information.GetConnectionStringFromRegistry();
						else
							selectedConnectionString = this.ConnectionString;
					else
						selectedConnectionString = Parameters.ConnectionString;

					// This ArgumentException is caught by the general handler below, so it ends up
					// in otherException with errorSource still at Err1_ConnectionInitialization.
					if(selectedConnectionString == "")
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set before Open, so a connection that cannot be opened is reported as
					// Err3_ConnectionOpening rather than Err1.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(selectedConnectionString);
					SqlConnection.Open();
					SqlCommand=SqlConnection.CreateCommand();
				}
				else
				{
					// A caller connection is not handed back through the out parameter, so
					// Execute's finally block will never close it.
					SqlConnection = null;
					SqlCommand=Parameters.SqlConnection.CreateCommand();
				}

				// A null transaction leaves the command outside any transaction; a non-null one
				// has to belong to the connection chosen above.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// Always at least 1 second here, since the Parameters setter turns 0 or less into
				// 30.
				SqlCommand.CommandTimeout=Parameters.CommandTimeOut;
				SqlCommand.CommandType=CommandType.StoredProcedure;
				SqlCommand.CommandText= "spI_VtkVolunteers";
				return true;

			}//try
			catch(SqlException e)
			{
				// reinitialize the variables
				SqlConnection = null;
				// Out parameters must be assigned on every path; the nulls also make Execute's
				// finally block skip disposing and closing.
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
		}//private bool InitializeConnection(ref Parameters.spI_VtkVolunteers Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)

		/// <summary>
		/// Each null value on Parameters becomes DBNull.Value with IsNullable set, and anything
		/// else is passed through unconverted, so a wrong type surfaces only at ExecuteNonQuery.
		/// Returns false with the exception stored if adding fails.
		/// </summary>
		private bool DeclareParameters(ref Parameters.spI_VtkVolunteers Parameters, ref SqlCommand SqlCommand)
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
				// The ReturnValue direction receives the procedure's RETURN status; it stays
				// DBNull until ExecuteNonQuery completes.
				sqlParameter.Direction = ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Id
				sqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "Id";
				// InputOutput lets the caller pass an Id, or null, and get the procedure's value
				// of @Id back in RetrieveParameters.
				sqlParameter.Direction = ParameterDirection.InputOutput;

				if(Parameters._Id == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Id;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _LastName
				sqlParameter = new SqlParameter("@LastName", SqlDbType.VarChar, 30);
				
				// SourceColumn matters only when a parameter is bound to a data row by an adapter;
				// Execute takes its values from Parameters.
				sqlParameter.SourceColumn = "LastName";
				sqlParameter.Direction = ParameterDirection.Input;

				// The Size of 30 above caps what SqlClient sends for a VarChar, so a 35-character
				// last name reaches the procedure as its first 30 characters.
				if(Parameters._LastName == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._LastName;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _FirstName
				sqlParameter = new SqlParameter("@FirstName", SqlDbType.VarChar, 30);
				
				sqlParameter.SourceColumn = "FirstName";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._FirstName == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._FirstName;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _MiddleName
				sqlParameter = new SqlParameter("@MiddleName", SqlDbType.VarChar, 20);
				
				sqlParameter.SourceColumn = "MiddleName";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._MiddleName == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._MiddleName;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _NameSuffix
				sqlParameter = new SqlParameter("@NameSuffix", SqlDbType.VarChar, 10);
				
				sqlParameter.SourceColumn = "NameSuffix";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._NameSuffix == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._NameSuffix;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _SocialSecurityNumber
				sqlParameter = new SqlParameter("@SocialSecurityNumber", SqlDbType.VarChar, 9);
				
				sqlParameter.SourceColumn = "SocialSecurityNumber";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._SocialSecurityNumber == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._SocialSecurityNumber;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Sex
				sqlParameter = new SqlParameter("@Sex", SqlDbType.VarChar, 1);
				
				sqlParameter.SourceColumn = "Sex";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Sex == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Sex;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _DateOfBirth
				sqlParameter = new SqlParameter("@DateOfBirth", SqlDbType.DateTime, 16);
				
				// Size is ignored for the fixed-length DateTime type.
				sqlParameter.SourceColumn = "DateOfBirth";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._DateOfBirth == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._DateOfBirth;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _DateOfBirthImprecision
				sqlParameter = new SqlParameter("@DateOfBirthImprecision", SqlDbType.VarChar, 1);
				
				sqlParameter.SourceColumn = "DateOfBirthImprecision";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._DateOfBirthImprecision == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._DateOfBirthImprecision;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _Remarks
				sqlParameter = new SqlParameter("@Remarks", SqlDbType.VarChar, 1000);
				
				sqlParameter.SourceColumn = "Remarks";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._Remarks == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._Remarks;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _IsVAEmployee
				sqlParameter = new SqlParameter("@IsVAEmployee", SqlDbType.Int, 4);
				
				// Declared Int, not Bit like @IsPseudoSSN below, so this value is sent as an
				// integer.
				sqlParameter.SourceColumn = "IsVAEmployee";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsVAEmployee == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._IsVAEmployee;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _IsPseudoSSN
				sqlParameter = new SqlParameter("@IsPseudoSSN", SqlDbType.Bit, 1);
				
				sqlParameter.SourceColumn = "IsPseudoSSN";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsPseudoSSN == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._IsPseudoSSN;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _NickName
				sqlParameter = new SqlParameter("@NickName", SqlDbType.VarChar, 20);
				
				sqlParameter.SourceColumn = "NickName";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._NickName == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._NickName;
				
				SqlCommand.Parameters.Add(sqlParameter);

				// Add _PreferredLanguageForLoginFK
				sqlParameter = new SqlParameter("@PreferredLanguageForLoginFK", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "PreferredLanguageForLoginFK";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._PreferredLanguageForLoginFK == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._PreferredLanguageForLoginFK;
				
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

				// Add _D0
				sqlParameter = new SqlParameter("@D0", SqlDbType.Int, 4);
				
				sqlParameter.SourceColumn = "D0";
				sqlParameter.Direction = ParameterDirection.Input;

				if(Parameters._D0 == null)
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				else
					sqlParameter.Value = Parameters._D0;
				
				SqlCommand.Parameters.Add(sqlParameter);


				// Reached only after all seventeen entries are in place: the return value first,
				// then sixteen procedure parameters ending with @D0.
				return true;

			}//try
			catch(SqlException e)
			{
				// When this returns false, Execute leaves errorSource at Err2_ParametersSetting.
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}

		}

		private bool RetrieveParameters(ref Parameters.spI_VtkVolunteers Parameters, ref SqlCommand SqlCommand)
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
		}//private bool RetrieveParameters(ref Parameters.spI_VtkVolunteers Parameters, ref SqlCommand SqlCommand)
		#endregion

		/// <summary>
		/// Returns true only when connection setup, parameter setup, execution and retrieval all
		/// succeed, and reports any failure on Parameters instead of throwing it.
		/// </summary>
		public bool Execute(ref Parameters.spI_VtkVolunteers Parameters)
		{
			// Declared null before the try so the finally block can tell whether a command or an
			// owned connection exists.
			SqlConnection SqlConnection=null;
			SqlCommand SqlCommand=null;			
			bool Success = false;
			try{
				//get connection, and initialize the SqlCommand Object
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				// On false, errorSource stays at Err1_ConnectionInitialization or
				// Err3_ConnectionOpening, and the early return still passes through finally.
				Success = InitializeConnection (ref Parameters, out SqlConnection ,out SqlCommand);
				if(Success == false)
					return false;

			
				//Set all input and output parameters
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Success = DeclareParameters (ref Parameters,ref SqlCommand);
				if(Success == false)
					return false;

				//Execute the query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Output and return values are filled only once this returns, so retrieval has to
				// follow it; a server error or timeout here is a SqlException with errorSource
				// left at Err4_QueryExecution.
				SqlCommand.ExecuteNonQuery();	


				// Retrieve the output and/or ReturnValue parameters.
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Success = RetrieveParameters(ref Parameters, ref SqlCommand);

			}
			catch(SqlException e)
			{
				// A SqlException keeps the stage that errorSource had reached; only the non-SQL
				// handler below overwrites it with Err6_Other.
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
				// Runs for early returns too, and disposes the command whichever connection it
				// used.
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
				// On failure errorSource stays at the failing stage; a success resets it, so a
				// reused object no longer reports an earlier stage.
				if(Success)	
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return Success;


		}//public bool Execute(ref Parameters.spI_VtkVolunteers Parameters)

		#region internal variable
		/// <summary>
		/// Starts empty; while it is empty, InitializeConnection goes straight from
		/// Parameters.ConnectionString to Information.GetConnectionStringFromRegistry.
		/// </summary>
		string ConnectionString="";
		#endregion


	}//public class spI_VtkVolunteers
}//namespace Welneria.Vtk.DataClasses.StoredProcedures
