/*
 * Runs the spI_VtkVoluntaryServiceTypes stored procedure for a matching parameter object. Execute
 * resolves or reuses a connection, declares the return value and the four inputs, runs the
 * command, and copies the return value and @Id back. Each step reports failure by returning false
 * and storing the caught exception on the parameter object instead of throwing, while errorSource
 * records which step was running. A connection opened here is closed at the end unless a
 * transaction is set, and a caller-supplied connection is never closed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable()]
	public class spI_VtkVoluntaryServiceTypes : IDisposable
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
			}
		}

		#region "Constructors"
		private string ConnectionString = "";
		#endregion


		protected void Finalize()
		{
			Dispose(false); 
		}

		/// <summary>
		/// Returns a ready command; the out SqlConnection comes back non-null only when this method
		/// opened the connection, which is how Execute knows it owns it.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceTypes Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				// check the parameters
				if(Parameters.SqlConnection == null)
				{
					string tConnectionString;

					// Connection string priority: the parameter object's own value, then this
					// instance's field, then the registry.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						if(ConnectionString == "")
							tConnectionString = Information.GetConnectionStringFromRegistry();
						else
							tConnectionString = ConnectionString;
					}
					else
						tConnectionString = Parameters.ConnectionString;

					// An empty string throws here and is caught below, so Execute returns false
					// with otherException set and errorSource still Err1_ConnectionInitialization.
					if(tConnectionString == "")
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");

					// Set just before Open so a failed open is reported as Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(tConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Null marks the connection as the caller's, so Execute's finally block leaves
					// it open.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Timeout and transaction are read from the parameter object on every call, so
				// changes there apply to the next Execute.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spI_VtkVoluntaryServiceTypes";

				return true;
			}
			catch(SqlException SqlException)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.otherException = Exception;
				return false;
			}
		}

		/// <summary>
		/// Adds parameters to the command; a null property becomes DBNull with IsNullable set, and
		/// any other object is passed unchanged.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceTypes Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter tParameter;

				tParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				tParameter.Direction = ParameterDirection.ReturnValue;
				tParameter.IsNullable = true;
				tParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(tParameter);

				tParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				tParameter.SourceColumn = "Id";
				// InputOutput lets the procedure send an Id back, which RetrieveParameters copies
				// into Parameters._Id.
				tParameter.Direction = ParameterDirection.InputOutput;

				if(Parameters._Id != null)
				{
					tParameter.Value = Parameters._Id;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@Type", SqlDbType.VarChar, 20);
				tParameter.SourceColumn = "Type";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._Type != null)
				{
					tParameter.Value = Parameters._Type;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@Description", SqlDbType.VarChar, 1000);
				tParameter.SourceColumn = "Description";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._Description != null)
				{
					tParameter.Value = Parameters._Description;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				tParameter.SourceColumn = "Ver";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._Ver != null)
				{
					tParameter.Value = Parameters._Ver;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);

				return true;
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}

		/// <summary>
		/// Runs after ExecuteNonQuery; it reads values by name and turns DBNull into null, so
		/// callers test for null rather than DBNull.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceTypes Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				// Example: if the procedure sets @Id to 42, Parameters._Id afterwards holds the
				// boxed int 42; if it leaves it NULL, _Id becomes null.
				if(SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
				{
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				}
				else
				{
					Parameters._Id = null;
				}

				return true;
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}
		
		/// <summary>
		/// Returns true only when all four steps succeed; an early return false inside the try
		/// still runs the finally block.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceTypes Parameters)
		{
			SqlConnection tSqlConnection = null;
			SqlCommand tSqlCommand = null;
			bool tRetValue = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				tRetValue = InitializeConnection(ref Parameters, out tSqlConnection, out tSqlCommand);
				
				if(!tRetValue)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				tRetValue = DeclareParameters(ref Parameters, ref tSqlCommand);
				
				if(!tRetValue)
					return false;

				// A SqlException here keeps errorSource at Err4_QueryExecution, while any other
				// exception type is relabelled Err6_Other below.
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				tSqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				tRetValue = RetrieveParameters(ref Parameters, ref tSqlCommand);
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				tRetValue = false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				tRetValue = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (tSqlCommand != null)
					tSqlCommand.Dispose();

				// tSqlConnection is non-null only for a connection opened by InitializeConnection;
				// when a transaction is set it stays open.
				if(Parameters.SqlTransaction == null)
				{
					if(tSqlConnection != null)
					if(tSqlConnection.State == ConnectionState.Open)
					tSqlConnection.Close();
				}

				// Only success resets the stage; on failure errorSource keeps the step that
				// failed.
				if(tRetValue)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return tRetValue;
		}
	}
}
