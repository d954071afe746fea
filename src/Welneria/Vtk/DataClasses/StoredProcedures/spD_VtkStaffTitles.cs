using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	///
	/// Stored Procedure spD_VtkStaffTitles.
	///
	///		The following actions are addressed by this stored procedure :
	///			DELETE
	///
	/// </summary>
	[Serializable()]
	public class spD_VtkStaffTitles: IDisposable
	{

		#region <<< IDisposable Members >>>

		/// <summary>
		///
		/// Revokes all the resources taken by this instance.
		///
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///
		/// Revokes all the resources taken by this instance.
		///
		/// </summary>
		/// <param name="Disposing"></param>
		protected void Dispose(bool Disposing)
		{
			// No connection or command survives an Execute call, so the flag changes nothing.
			if (Disposing)
			{
			}
		}

		~spD_VtkStaffTitles()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		///
		/// Initialize the connection to the data server and encapsulate the query.
		///
		/// It creates the SqlConnection instance and the SqlCommande instance for
		/// this current instance of the stored procedure class.
		///
		/// </summary>
		/// <param name="Parameters">After this method the Parameters parameter will contain the updated errorSource value.</param>
		/// <param name="SqlConnection">Contains the SqlConnection instnace for this current instance of the stored procedure class.</param>
		/// <param name="SqlCommand">Contains the SqlCommand instnace for this current instance of the stored procedure class.</param>
		/// <returns>True in case of success otherwise false.</returns>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkStaffTitles Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			// Connection source priority: Parameters.SqlConnection, then
			// Parameters.ConnectionString, then this.ConnectionString, then the registry. Errors
			// are stored on Parameters and false is returned.
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string StrConn;
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						if (this.ConnectionString == "")
							StrConn = Information.GetConnectionStringFromRegistry();
						else
							StrConn = this.ConnectionString;
					}
					else
						StrConn = Parameters.ConnectionString;

					// A failure here keeps errorSource at Err1, since Err3 is only set below.
					if (StrConn == "")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set before Open, so a failed open is reported as Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

					SqlConnection = new SqlConnection(StrConn);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Null marks a caller-owned connection. Execute will not close it, and it is
					// not opened here, so it must arrive open.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// A non-null transaction must belong to the command's connection; null runs
				// without one.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spD_VtkStaffTitles";

				return true;
			}
			catch (SqlException ex)
			{
				// Out values must be assigned before returning. The nulls also make Execute's
				// finally skip disposal and closing.
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = ex;
				return false;
			}
			catch (Exception ex)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		///
		/// Declare the parameters for the given stored procedure and fill their values.
		///
		/// It iterate through the Parameters instance's properties and create an SqlParameter for each
		/// their corresponding value property of the Parameters instance.
		///
		/// </summary>
		/// <param name="Parameters">Must contain the value the stored procedure's parameters.</param>
		/// <param name="SqlCommand">Destination SqlCommand instance which contains an allocated SqlCommand instance.</param>
		/// <returns>True in case of success otherwise false.</returns>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkStaffTitles Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Bound by name, not position, so each name must match the procedure's parameter.
				// Null properties are sent as DBNull.Value, since a null Value would count as not
				// supplied.
				SqlParameter parameter;

				// Filled by the server after execution and read back under this name by
				// RetrieveParameters.
				parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				parameter.Direction = ParameterDirection.ReturnValue;
				parameter.IsNullable = true;
				parameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(parameter);

				parameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				// Only data adapter updates read SourceColumn; ExecuteNonQuery does not.
				parameter.SourceColumn = "Id";
				parameter.Direction = ParameterDirection.Input;
				if (Parameters._Id != null)
					parameter.Value = Parameters._Id;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);

				// Same null handling as @Id: a missing InstitutionFK is sent as SQL NULL.
				parameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				parameter.SourceColumn = "InstitutionFK";
				parameter.Direction = ParameterDirection.Input;
				if (Parameters._InstitutionFK != null)
					parameter.Value = Parameters._InstitutionFK;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);

				parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				parameter.SourceColumn = "Ver";
				parameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null)
					parameter.Value = Parameters._Ver;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);

				return true;
			}
			catch (SqlException ex)
			{
				Parameters.sqlException = ex;
				return false;
			}
			catch (Exception ex)
			{
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		///
		/// Get the output values of a stored procedure.
		///
		/// </summary>
		/// <param name="Parameters">Contains the values retrieved from the stored procedure output.</param>
		/// <param name="SqlCommand">Contains the SqlCommand reference from which the output values are retrieved.</param>
		/// <returns>True in case of success otherwise false.</returns>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkStaffTitles Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Must run after ExecuteNonQuery, because until then the slot holds DBNull. DBNull
				// maps to null.
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
				return true;
			}
			catch (SqlException ex)
			{
				Parameters.sqlException = ex;
				return false;
			}
			catch (Exception ex)
			{
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		///
		/// Execute an SQL command without returning any rows.
		///
		/// If the Parameters parameter's errorSource and others reference type properties contain null values,
		/// it means that the execution succeeds.
		///
		/// </summary>
		/// <param name="Parameters">It contains copies of the Parameters write-only properties.</param>
		/// <returns>True in case of success otherwise false.</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkStaffTitles Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool ret = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				ret = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// Returning here still runs finally, which disposes any command already created.
				if (ret == false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				ret = this.DeclareParameters(ref Parameters, ref SqlCommand);
				if (ret == false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;

				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				ret = this.RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (SqlException ex)
			{
				Parameters.sqlException = ex;
				ret = false;
			}
			catch (Exception ex)
			{
				Parameters.otherException = ex;
				ret = false;
				// Only non-SQL exceptions replace the stage. A SqlException keeps the stage at
				// which it occurred, e.g. Err4 when the procedure itself fails.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null) SqlCommand.Dispose();

				// A connection opened by this call stays open when a transaction was passed. A
				// caller-supplied connection is null here and never closed.
				if ((Parameters.SqlTransaction == null) &&
					(SqlConnection != null) && (SqlConnection.State == ConnectionState.Open))
					SqlConnection.Close();

				// Stamped last so a successful run never leaves a stage marker behind. This code
				// never clears sqlException or otherException.
				if (ret == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return ret;
		}

		/// <summary>
		/// Nothing shown assigns this, so it is "" and the registry is used unless
		/// Parameters.ConnectionString is set.
		/// </summary>
		private string ConnectionString = "";
	}
}
