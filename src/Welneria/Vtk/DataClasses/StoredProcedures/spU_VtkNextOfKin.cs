/*
 * Runs the spU_VtkNextOfKin stored procedure for a Parameters.spU_VtkNextOfKin instance and
 * reports the outcome through that instance instead of throwing. Execute drives three private
 * steps in order. InitializeConnection chooses or opens a connection and prepares a
 * stored-procedure command. DeclareParameters adds the return-value slot and one input per
 * parameter property. After ExecuteNonQuery, RetrieveParameters copies the return value back. Each
 * step catches its own exceptions, stores them on the parameter object and returns false, and
 * Execute stops at the first false.
 */
using System;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	public class spU_VtkNextOfKin: IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
			}
		}
	
		protected void Finalize()
		{
			Dispose(false);
		}
		/// <summary>
		/// Consulted only when Parameters.ConnectionString is null or empty. An empty value here
		/// passes the choice on to Information.GetConnectionStringFromRegistry.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// Without a caller connection, it resolves a connection string, opens a new connection and
		/// hands it out through SqlConnection so Execute can close it later. With a caller
		/// connection, it hands out SqlConnection as null, which marks the connection as not owned
		/// here.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spU_VtkNextOfKin Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					

					String TempConnectionString;

					// Precedence: a non-empty Parameters.ConnectionString wins, then this class's
					// field when not "", then the registry lookup. For example,
					// Parameters.ConnectionString null with the field "" leads to the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString)) if (ConnectionString == "") TempConnectionString = Information.GetConnectionStringFromRegistry(); else TempConnectionString = ConnectionString; else TempConnectionString = Parameters.ConnectionString;

					// This ArgumentException lands in the general catch below. It is reported
					// through otherException with errorSource still at
					// Err1_ConnectionInitialization.
					if (TempConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Advanced before Open so that failing to reach the server is reported as a
					// connection-opening error rather than an initialization error.
					Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err3_ConnectionOpening;

					SqlConnection = new System.Data.SqlClient.SqlConnection(TempConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();

				}
				else
				{
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// A null transaction runs the command outside any transaction. The timeout and
				// procedure name apply on both connection paths.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkNextOfKin";
				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Both out values are nulled so Execute's finally block has nothing to dispose or
				// close.
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = sqlException;

				return false;
			}
			catch (System.Exception otherException)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = otherException;

				return false;
			}
		}

		private bool DeclareParameters(ref Parameters.spU_VtkNextOfKin Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				System.Data.SqlClient.SqlParameter SqlParameter;

					SqlParameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
					SqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Id";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Id != null) SqlParameter.Value = Parameters._Id; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@VolunteerFK", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "VolunteerFK";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._VolunteerFK != null) SqlParameter.Value = Parameters._VolunteerFK; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					// Text inputs are declared as NVarChar: 30 for @KinsName and the two telephone
					// fields, 15 for @Relationship.
					SqlParameter = new System.Data.SqlClient.SqlParameter("@KinsName", System.Data.SqlDbType.NVarChar, 30);
					SqlParameter.SourceColumn = "KinsName";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._KinsName != null) SqlParameter.Value = Parameters._KinsName; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Relationship", System.Data.SqlDbType.NVarChar, 15);
					SqlParameter.SourceColumn = "Relationship";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Relationship != null) SqlParameter.Value = Parameters._Relationship; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Telephone", System.Data.SqlDbType.NVarChar, 30);
					SqlParameter.SourceColumn = "Telephone";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Telephone != null) SqlParameter.Value = Parameters._Telephone; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@AlternateTelephone", System.Data.SqlDbType.NVarChar, 30);
					SqlParameter.SourceColumn = "AlternateTelephone";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._AlternateTelephone != null) SqlParameter.Value = Parameters._AlternateTelephone; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Ver";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Ver != null) SqlParameter.Value = Parameters._Ver; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					// Declared as a bit and, unlike the other inputs, given no SourceColumn.
					SqlParameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._ConsiderNull != null) SqlParameter.Value = Parameters._ConsiderNull; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);


				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				Parameters.sqlException = sqlException;
				return false;
			}
			catch (System.Exception otherException)
			{
				Parameters.otherException = otherException;
				return false;
			}
		}

		private bool RetrieveParameters(ref Parameters.spU_VtkNextOfKin Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);


				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				Parameters.sqlException = sqlException;
				return false;
			}
			catch (System.Exception otherException)
			{
				Parameters.otherException = otherException;
				return false;
			}
		}

		/// <summary>
		/// Returns true only when every step succeeded. On false, errorSource together with
		/// SqlException or OtherException on the parameter object tells the caller what went wrong.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkNextOfKin Parameters)
		{
			System.Data.SqlClient.SqlConnection SqlConnection = null;
			System.Data.SqlClient.SqlCommand SqlCommand = null;
			bool Result = false;

			try
			{
				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err1_ConnectionInitialization;

				Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (!Result) return false;

				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err2_ParametersSetting;

				Result = DeclareParameters(ref Parameters, ref SqlCommand);
				if (!Result) return false;

				// A SqlException from the procedure is caught below and leaves errorSource at
				// Err4_QueryExecution. Any other exception switches it to Err6_Other.
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err5_ParametersRetrieval;

				Result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (System.Data.SqlClient.SqlException sqlEx)
			{
				Parameters.sqlException = sqlEx;
				Result = false;
			}
			catch (System.Exception ex)
			{
				Parameters.otherException = ex;
				Result = false;
				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Runs on every path, including the early returns above. A connection is closed
				// only if InitializeConnection opened it and no transaction is set, and a caller's
				// connection is never closed here.
				if (SqlCommand != null) SqlCommand.Dispose();
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == System.Data.ConnectionState.Open)) SqlConnection.Close();

				// Success resets errorSource to Err0_NoError. On failure it keeps the stage that
				// failed.
				if (Result) Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
			}
			return Result;
		}
	}
}
