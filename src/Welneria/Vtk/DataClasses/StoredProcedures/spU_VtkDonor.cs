using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

#if ClickOnce
using System.Security.Permissions;
[assembly: SecurityPermission(SecurityAction.RequestMinimum,
                  Execution = true)]
#endif
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable()]
	public class spU_VtkDonor:IDisposable
	{

		#region Dispose Methods

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if ( Disposing )
			{
			}
		}

		protected void Finalize()
		{
			this.Dispose(false); 
		}
		#endregion

		#region InitializeConnection Method

		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonor Parameters
			, out SqlConnection SqlConnection, out SqlCommand SqlCommand )
		{
			try
			{
				//create a command and prepare it for execution
				if(Parameters.SqlConnection==null)
				{
					string sqlConnectionString;

					//user may have provided a sql connection string from parameter of this method and
					//global variable of StoredProcedures layer.
                    if ( string.IsNullOrEmpty(Parameters.ConnectionString) )
                    {
                        if ( ConnectionString == "" )
                            sqlConnectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
                        else
                            sqlConnectionString = ConnectionString;
                    }
                    else
						sqlConnectionString = Parameters.ConnectionString;
					if ( sqlConnectionString == "" )
						throw new ArgumentException( "The connection string cannot be empty.", "ConnectionString");
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection=new SqlConnection(sqlConnectionString);
                    SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{SqlConnection=null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				SqlCommand.Transaction = Parameters.SqlTransaction;

				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkDonor";

				return true;
			}
			catch(SqlException sqlException)
			{
				SqlConnection= null;
				SqlCommand = null;
				Parameters.sqlException = sqlException;

				return false;
			}
			catch ( Exception otherException )
			{
				
				SqlConnection= null;
				SqlCommand = null;
				Parameters.otherException = otherException;

				return false;
			}
		}
		#endregion

		#region DeclareParameters Method
		
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonor Parameters
			,ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter parameterRETURN_VALUE = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				parameterRETURN_VALUE.Direction=ParameterDirection.ReturnValue;
				parameterRETURN_VALUE.IsNullable=true;
				parameterRETURN_VALUE.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);
				SqlParameter parameterID = new SqlParameter("@ID", System.Data.SqlDbType.Int, 4);
				parameterID.SourceColumn = "ID";
				parameterID.Direction=ParameterDirection.Input;
				if(Parameters._ID!=null)
					parameterID.Value=Parameters._ID;
				else
				{
					parameterID.IsNullable=true;
					parameterID.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterID);
				SqlParameter parameterDonorTypeFK = new SqlParameter("@DonorTypeFK", System.Data.SqlDbType.Int, 4);
				parameterDonorTypeFK.SourceColumn = "DonorTypeFK";
				parameterDonorTypeFK.Direction=ParameterDirection.Input;
				if(Parameters._DonorTypeFK!=null)
					parameterDonorTypeFK.Value=Parameters._DonorTypeFK;
				else
				{
					parameterDonorTypeFK.IsNullable=true;
					parameterDonorTypeFK.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterDonorTypeFK);
				SqlParameter parameterInstitutionFK = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
				parameterInstitutionFK.SourceColumn = "InstitutionFK";
				parameterInstitutionFK.Direction=ParameterDirection.Input;
				if(Parameters._InstitutionFK!=null)
					parameterInstitutionFK.Value=Parameters._InstitutionFK;
				else
				{
					parameterInstitutionFK.IsNullable=true;
					parameterInstitutionFK.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterInstitutionFK);
				SqlParameter parameterOrganizationFK = new SqlParameter("@OrganizationFK", System.Data.SqlDbType.Int, 4);
				parameterOrganizationFK.SourceColumn = "OrganizationFK";
				parameterOrganizationFK.Direction=ParameterDirection.Input;
				if(Parameters._OrganizationFK!=null)
					parameterOrganizationFK.Value=Parameters._OrganizationFK;
				else
				{
					parameterOrganizationFK.IsNullable=true;
					parameterOrganizationFK.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterOrganizationFK);
				SqlParameter parameterNamePrefix = new SqlParameter("@NamePrefix", System.Data.SqlDbType.NVarChar, 10);
				parameterNamePrefix.SourceColumn = "NamePrefix";
				parameterNamePrefix.Direction=ParameterDirection.Input;
				if(Parameters._NamePrefix!=null)
					parameterNamePrefix.Value=Parameters._NamePrefix;
				else
				{
					parameterNamePrefix.IsNullable=true;
					parameterNamePrefix.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterNamePrefix);
				SqlParameter parameterFirstName = new SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar, 30);
				parameterFirstName.SourceColumn = "FirstName";
				parameterFirstName.Direction=ParameterDirection.Input;
				if(Parameters._FirstName!=null)
					parameterFirstName.Value=Parameters._FirstName;
				else
				{
					parameterFirstName.IsNullable=true;
					parameterFirstName.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterFirstName);
				SqlParameter parameterMiddleName = new SqlParameter("@MiddleName", System.Data.SqlDbType.NVarChar, 20);
				parameterMiddleName.SourceColumn = "MiddleName";
				parameterMiddleName.Direction=ParameterDirection.Input;
				if(Parameters._MiddleName!=null)
					parameterMiddleName.Value=Parameters._MiddleName;
				else
				{
					parameterMiddleName.IsNullable=true;
					parameterMiddleName.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterMiddleName);
				SqlParameter parameterLastName = new SqlParameter("@LastName", System.Data.SqlDbType.NVarChar, 30);
				parameterLastName.SourceColumn = "LastName";
				parameterLastName.Direction=ParameterDirection.Input;
				if(Parameters._LastName!=null)
					parameterLastName.Value=Parameters._LastName;
				else
				{
					parameterLastName.IsNullable=true;
					parameterLastName.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterLastName);
				SqlParameter parameterNameSuffix = new SqlParameter("@NameSuffix", System.Data.SqlDbType.NVarChar, 10);
				parameterNameSuffix.SourceColumn = "NameSuffix";
				parameterNameSuffix.Direction=ParameterDirection.Input;
				if(Parameters._NameSuffix!=null)
					parameterNameSuffix.Value=Parameters._NameSuffix;
				else
				{
					parameterNameSuffix.IsNullable=true;
					parameterNameSuffix.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterNameSuffix);
				SqlParameter parameterDonorAffiliation = new SqlParameter("@DonorAffiliation", System.Data.SqlDbType.NVarChar, 50);
				parameterDonorAffiliation.SourceColumn = "DonorAffiliation";
				parameterDonorAffiliation.Direction=ParameterDirection.Input;
				if(Parameters._DonorAffiliation!=null)
					parameterDonorAffiliation.Value=Parameters._DonorAffiliation;
				else
				{
					parameterDonorAffiliation.IsNullable=true;
					parameterDonorAffiliation.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterDonorAffiliation);
				SqlParameter parameterAddress1 = new SqlParameter("@Address1", System.Data.SqlDbType.NVarChar, 35);
				parameterAddress1.SourceColumn = "Address1";
				parameterAddress1.Direction=ParameterDirection.Input;
				if(Parameters._Address1!=null)
					parameterAddress1.Value=Parameters._Address1;
				else
				{
					parameterAddress1.IsNullable=true;
					parameterAddress1.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterAddress1);
				SqlParameter parameterAddress2 = new SqlParameter("@Address2", System.Data.SqlDbType.NVarChar, 35);
				parameterAddress2.SourceColumn = "Address2";
				parameterAddress2.Direction=ParameterDirection.Input;
				if(Parameters._Address2!=null)
					parameterAddress2.Value=Parameters._Address2;
				else
				{
					parameterAddress2.IsNullable=true;
					parameterAddress2.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterAddress2);
				SqlParameter parameterCity = new SqlParameter("@City", System.Data.SqlDbType.NVarChar, 30);
				parameterCity.SourceColumn = "City";
				parameterCity.Direction=ParameterDirection.Input;
				if(Parameters._City!=null)
					parameterCity.Value=Parameters._City;
				else
				{
					parameterCity.IsNullable=true;
					parameterCity.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterCity);
				SqlParameter parameterStateFK = new SqlParameter("@StateFK", System.Data.SqlDbType.Int, 4);
				parameterStateFK.SourceColumn = "StateFK";
				parameterStateFK.Direction=ParameterDirection.Input;
				if(Parameters._StateFK!=null)
					parameterStateFK.Value=Parameters._StateFK;
				else
				{
					parameterStateFK.IsNullable=true;
					parameterStateFK.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterStateFK);
				SqlParameter parameterZip = new SqlParameter("@Zip", System.Data.SqlDbType.NVarChar, 10);
				parameterZip.SourceColumn = "Zip";
				parameterZip.Direction=ParameterDirection.Input;
				if(Parameters._Zip!=null)
					parameterZip.Value=Parameters._Zip;
				else
				{
					parameterZip.IsNullable=true;
					parameterZip.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterZip);
				SqlParameter parameterVer = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
				parameterVer.SourceColumn = "Ver";
				parameterVer.Direction=ParameterDirection.Input;
				if(Parameters._Ver!=null)
					parameterVer.Value=Parameters._Ver;
				else
				{
					parameterVer.IsNullable=true;
					parameterVer.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterVer);
				SqlParameter parameterConsiderNull = new SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
				parameterConsiderNull.Direction=ParameterDirection.Input;
				if(Parameters._ConsiderNull!=null)
					parameterConsiderNull.Value=Parameters._ConsiderNull;
				else
				{
					parameterConsiderNull.IsNullable=true;
					parameterConsiderNull.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterConsiderNull);
				return true;
			}
			catch ( SqlException sqlException )
			{
				Parameters.sqlException = sqlException;
				return false;
			}
			catch ( Exception otherException )
			{
				Parameters.otherException = otherException;
				return false;
			}
		}
		#endregion

		#region RetrieveParameters Method

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonor Parameters
			, ref SqlCommand SqlCommand)
		{
			try
			{
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE( SqlCommand.Parameters["@RETURN_VALUE"].Value );
				else
					Parameters.setRETURN_VALUE( null );
				return true;

			}
			catch ( SqlException sqlException )
			{
				Parameters.sqlException = sqlException;
				return false;
			}
			catch ( Exception otherException )
			{
				Parameters.otherException = otherException;
				return false;
			}

		}
		#endregion

		#region Execute Method
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonor Parameters)
		{
			SqlConnection oSqlConnection = null;
			SqlCommand oSqlCommand = null;
			bool resultOperation = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				resultOperation = InitializeConnection(ref Parameters, out oSqlConnection, out oSqlCommand);

				if (!resultOperation ) return false;
				Parameters.errorSource= ErrorSourceEnum.Err2_ParametersSetting;
				resultOperation = DeclareParameters(ref Parameters, ref oSqlCommand );
				if (!resultOperation ) return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				oSqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				resultOperation = RetrieveParameters(ref Parameters, ref oSqlCommand );
			}
			catch (	SqlException sqlException )
			{
				Parameters.sqlException = sqlException;
				resultOperation=false;

			}
			catch (Exception otherException)
			{
				Parameters.otherException = otherException;
				resultOperation=false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;

			}
			finally 
			{
				if ( oSqlCommand!= null) oSqlCommand.Dispose();
				if ( Parameters.SqlTransaction == null )
					if (oSqlConnection != null )
						if ( oSqlConnection.State == System.Data.ConnectionState.Open ) 
							oSqlConnection.Close();

				if(resultOperation)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return resultOperation;
		}
		#endregion

		private string ConnectionString = "";
	}
}
