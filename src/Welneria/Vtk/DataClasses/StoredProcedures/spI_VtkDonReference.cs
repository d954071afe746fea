/*
 * Runs the spI_VtkDonReference stored procedure against a parameter object from the Parameters
 * namespace. Execute walks four steps in order: InitializeConnection, DeclareParameters,
 * ExecuteNonQuery, then RetrieveParameters. Before each step it stamps the parameter object's
 * errorSource, so a failure leaves that stage visible to the caller. The helpers catch their own
 * exceptions, store them on the parameter object and return false, and Execute stops at the first
 * false. In the finally block the command is disposed, and a connection opened here is closed when
 * no transaction was supplied.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Description of spI_VtkDonReference.
	/// </summary>
	[Serializable()]
	public class spI_VtkDonReference: IDisposable
	{
		string ConnectionString = "";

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
		/// Chooses the connection in this order: a caller-supplied SqlConnection is used as is, and
		/// is assumed to be open. Otherwise the first non-empty string wins among
		/// Parameters.ConnectionString, this class's ConnectionString field, and
		/// Information.GetConnectionStringFromRegistry().
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string S;

					if (string.IsNullOrEmpty(Parameters.ConnectionString)) {
						if (ConnectionString == "") {
							S = Information.GetConnectionStringFromRegistry();
						} else {
							S = ConnectionString;
						}
					} else {
						S = Parameters.ConnectionString;
					}
					// An empty string throws ArgumentException. The general catch below turns it
					// into otherException and a false result, with errorSource still at
					// Err1_ConnectionInitialization.
					if (S == "") {
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
					}
					// This is set before Open, so a failure to open is reported as
					// Err3_ConnectionOpening rather than as the earlier initialization stage.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(S);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// The null out-value tells Execute's finally that no connection was opened
					// here, so the caller's connection is never closed by this class.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// Both branches attach the caller's transaction, which may be null, plus the
				// timeout and the procedure name.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spI_VtkDonReference";
				return true;
			}
			catch (SqlException SqlE)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = SqlE;
				return false;
			}
			catch (Exception E)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = E;
				return false;
			}
		}

		/// <summary>
		/// Each null property becomes DBNull.Value, which is sent as SQL NULL. For example,
		/// _InstitutionFK = 7 is sent as 7 and _InstitutionFK = null as NULL.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter SqlParameter;
				// This receives the procedure's integer return status, and RetrieveParameters
				// looks it up by this exact name.
				SqlParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				SqlParameter.Direction = ParameterDirection.ReturnValue;
				SqlParameter.IsNullable = true;
				SqlParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(SqlParameter);

				SqlParameter = new SqlParameter("@ID", System.Data.SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "ID";
				// InputOutput lets the procedure replace the value sent, which RetrieveParameters
				// then copies into _ID.
				SqlParameter.Direction = ParameterDirection.InputOutput;
				if (Parameters._ID == null ) {
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				} else {
					SqlParameter.Value = Parameters._ID;
				}
				SqlCommand.Parameters.Add(SqlParameter);

				SqlParameter = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "InstitutionFK";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._InstitutionFK == null ) {
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				} else {
					SqlParameter.Value = Parameters._InstitutionFK;
				}
				SqlCommand.Parameters.Add(SqlParameter);

				SqlParameter = new SqlParameter("@DonationReference", System.Data.SqlDbType.VarChar, 50);
				SqlParameter.SourceColumn = "DonationReference";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._DonationReference == null ) {
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				} else {
					SqlParameter.Value = Parameters._DonationReference;
				}
				SqlCommand.Parameters.Add(SqlParameter);
				return true;
			}
			catch (SqlException SqlE)
			{
				Parameters.sqlException = SqlE;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else
				Parameters.setRETURN_VALUE(null);
				if (SqlCommand.Parameters["@ID"].Value != System.DBNull.Value) Parameters._ID = SqlCommand.Parameters["@ID"].Value; else
				Parameters._ID = null;
				return true;
			}
			catch (SqlException SqlE)
			{
				Parameters.sqlException = SqlE;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}
        
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool Success = false;
			
			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Success = InitializeConnection(ref Parameters, out SqlConnection,out SqlCommand);
				if (!Success) {
					return false;
				}
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Success = DeclareParameters(ref Parameters, ref SqlCommand);
				if (!Success) {
					return false;
				}
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// If this throws, RetrieveParameters is skipped and _ID keeps the value that was
				// sent.
				SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Success = RetrieveParameters(ref Parameters, ref SqlCommand);				
			}
			catch (SqlException SqlE)
			{
				Parameters.sqlException = SqlE;
				Success = false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				Success = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null) ((System.ComponentModel.Component)SqlCommand).Dispose();
				// A connection opened in InitializeConnection is closed only when no transaction
				// was given, and a caller-owned connection is never closed here.
				if (Parameters.SqlTransaction == null) {
					if ((SqlConnection != null)) {
						if (SqlConnection.State == ConnectionState.Open) SqlConnection.Close();
					}
				}
				// Early returns also pass through this block, so a false result keeps its stage
				// marker while success resets it to Err0_NoError.
				if (Success) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return Success;
		}
	}
}
