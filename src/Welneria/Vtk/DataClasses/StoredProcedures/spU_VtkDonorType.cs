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
	public class spU_VtkDonorType:IDisposable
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

		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonorType Parameters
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
				SqlCommand.CommandText = "spU_VtkDonorType";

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
		
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonorType Parameters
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
				SqlParameter parameterDonorType = new SqlParameter("@DonorType", System.Data.SqlDbType.NVarChar, 50);
				parameterDonorType.SourceColumn = "DonorType";
				parameterDonorType.Direction=ParameterDirection.Input;
				if(Parameters._DonorType!=null)
					parameterDonorType.Value=Parameters._DonorType;
				else
				{
					parameterDonorType.IsNullable=true;
					parameterDonorType.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterDonorType);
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

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonorType Parameters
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
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonorType Parameters)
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
