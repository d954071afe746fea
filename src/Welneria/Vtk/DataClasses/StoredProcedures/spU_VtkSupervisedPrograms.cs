/*
 * Executes the spU_VtkSupervisedPrograms stored procedure from a
 * Parameters.spU_VtkSupervisedPrograms object, passing four integer inputs plus a bit and reading
 * back the return code. Execute sequences connection setup, parameter binding, execution and
 * return-value retrieval, tagging errorSource before each. It converts every exception into a
 * false result and keeps the exception on the parameter object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Used to execute Stored Procedure: <b>spU_VtkSupervisedPrograms</b>
	/// </summary>
	[Serializable()]
	public class spU_VtkSupervisedPrograms : IDisposable
	{
		/// <summary>
		/// Fallback connection string between the parameter object's own value and the registry; an
		/// empty value here means the registry is asked.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// Dispose the object.
		/// </summary>
		public void Dispose()
		{
			// Perform the actual work of disposing of this resource:
			Dispose(true);

			// Take this object off of the finalization queue (see code
			// for the Finalize method).
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Raw clean-up method. This is called by the finalizer (Finalize) and by the Dispose method.
		/// </summary>
		/// <param name="Disposing">Normally set to TRUE</param>
		protected void Dispose(bool Disposing)
		{
			if ( Disposing )
			{
			}
		}

		/// <summary>
		/// C# Destructor called by Garbage Collector.
		/// </summary>
		protected void Finalize()
		{
			Dispose(false);
		}

		private bool InitializeConnection(ref Parameters.spU_VtkSupervisedPrograms Parameters
		                                                                         , out SqlConnection SqlConnection
		                                                                              , out SqlCommand SqlCommand)
		{
			try
			{
				// With a caller connection the string lookup is skipped entirely, so
				// ConnectionString settings are ignored whenever Parameters.SqlConnection is set.
				if (Parameters.SqlConnection == null)
				{
					// Check if variable ConnectionStringFromRegistry is set
					string ConnectionStringFromRegistry;

					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (this.ConnectionString == "")
							ConnectionStringFromRegistry = Information.GetConnectionStringFromRegistry();
						else
							ConnectionStringFromRegistry = this.ConnectionString;
					else
						ConnectionStringFromRegistry = Parameters.ConnectionString;

					// An empty result throws ArgumentException. The general catch below stores it
					// as otherException, and errorSource still shows
					// Err1_ConnectionInitialization.
					if (ConnectionStringFromRegistry == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(ConnectionStringFromRegistry);
					SqlConnection.Open();

					// Create SqlCommand
					SqlCommand = SqlConnection.CreateCommand();
				} // if (Parameters.SqlConnection == null)
				else // Parameters.SqlConnection != null
				{
					// Use exisitng connection
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// The transaction from Parameters is applied on both branches. It has to be on the
				// same connection as the command, and a null value runs the procedure without one.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;

				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkSupervisedPrograms";

				return true;
			} // try
			catch (SqlException SQLException)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.sqlException = SQLException;
				return false;
			}
			catch (Exception Exception)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.otherException = Exception;
				return false;
			}
		}

		private bool DeclareParameters(ref Parameters.spU_VtkSupervisedPrograms Parameters
		                                                                        , ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter Param;
 				// Added first with direction ReturnValue. RetrieveParameters later finds it by the
 				// name @RETURN_VALUE, so the name must stay in step with that lookup.
 				Param = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				Param.Direction = System.Data.ParameterDirection.ReturnValue;
				Param.IsNullable = true;
				Param.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(Param); 

				Param = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "Id";
				Param.Direction = System.Data.ParameterDirection.Input;
				// Values are typed object, so nothing here checks them. A foreign-key value of
				// "12" is converted when ExecuteNonQuery runs, and one that cannot become an int
				// fails there as a non-SQL exception, giving Err6_Other.
				if (Parameters._Id != null)
					Param.Value = Parameters._Id;
				else
				{
					Param.IsNullable = true;
					Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);

				Param = new SqlParameter("@ProgramFK", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "ProgramFK";
				Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ProgramFK != null)
					Param.Value = Parameters._ProgramFK;
				else
				{
					Param.IsNullable = true;
					Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);

				Param = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "InstitutionFK";
				Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._InstitutionFK != null)
					Param.Value = Parameters._InstitutionFK;
				else
				{
					Param.IsNullable = true;
					Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);

				Param = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "Ver";
				Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Ver != null)
					Param.Value = Parameters._Ver;
				else
				{
					Param.IsNullable = true;
					Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);

				// The bit input has no SourceColumn. Null is sent as NULL, and any other value is
				// left to SqlClient to convert to a bit.
				Param = new SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
				Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
					Param.Value = Parameters._ConsiderNull;
				else
				{
					Param.IsNullable = true;
					Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);

				return true;
			} // try
			catch (SqlException SQLException)
			{
				Parameters.sqlException = SQLException;
				return false;
			}
			catch (Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}

		private bool RetrieveParameters(ref Parameters.spU_VtkSupervisedPrograms Parameters
		                                                                         , ref SqlCommand SqlCommand)
		{
			try
			{
					// DBNull is translated to null, so after this step _RETURN_VALUE is either
					// null or the integer the procedure returned.
					if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) 
						Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
					else
						Parameters.setRETURN_VALUE(null);
				return true;
			}
			catch (SqlException SQLException)
			{
				Parameters.sqlException = SQLException;
				return false;
			}
			catch (Exception Exception)
			{
				Parameters.otherException = Exception;

				return false;
			}
		}

		/// <summary>
		/// Execute spU_VtkSupervisedPrograms
		/// </summary>
		/// <returns>
		/// TRUE if succesful, FALSE if not
		/// </returns>
		public bool Execute(ref Parameters.spU_VtkSupervisedPrograms Parameters)
		{
			SqlConnection sqlConnection = null;
			SqlCommand SqlCommand = null;

			bool Success = false;

			try
			{
				// Stage codes advance Err1, Err2, Err4, Err5. Err3 is set inside
				// InitializeConnection just before opening a new connection, so a failed Open
				// reports Err3_ConnectionOpening.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Success = this.InitializeConnection(ref Parameters, out sqlConnection, out SqlCommand);

				if (! Success) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Success = this.DeclareParameters(ref Parameters, ref SqlCommand);

				if (! Success) return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Errors raised in the procedure arrive as SqlException and keep
				// Err4_QueryExecution. Other exception types are caught by the second handler and
				// become Err6_Other.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;

				Success = this.RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (System.Data.SqlClient.SqlException SQLError)
			{
				Parameters.sqlException = SQLError;
				Success = false;
			}
			catch (System.Exception Exception)
			{
				Parameters.otherException = Exception;
				Success = false;

				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null) SqlCommand.Dispose();

				// Three conditions gate the Close: no transaction on Parameters, a connection
				// opened by this call, and that connection still open. A caller-supplied
				// connection is never closed here, since sqlConnection is null for it.
				if ((Parameters.SqlTransaction == null)
				&& (sqlConnection != null) && (sqlConnection.State == System.Data.ConnectionState.Open))
					sqlConnection.Close();

				// Only a fully successful run clears errorSource back to Err0_NoError.
				if (Success) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return Success;
		}

	} // class spU_VtkSupervisedPrograms : IDisposable
} // namespace Welneria.Vtk.DataClasses.StoredProcedures
