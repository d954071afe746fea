/*
 * Runs the spI_VtkGameType stored procedure with inputs taken from a Parameters.spI_VtkGameType
 * object, then writes the procedure's return value and its output Id back into that same object.
 * Execute calls three private helpers in a fixed order: InitializeConnection builds the command,
 * DeclareParameters copies the inputs onto it, and RetrieveParameters reads the results after
 * ExecuteNonQuery. Failures never escape as exceptions. Each one is stored on the Parameters
 * object, its errorSource names the stage that was running, and Execute returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	// Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkGameType
	// Obtained from: spI_VtkGameType
	
	[Serializable]
	public class spI_VtkGameType : System.IDisposable
	{
		private string ConnectionString = "";

		/// <summary>
		/// Disposes of any outstanding references.
		/// </summary>
		/// <remarks></remarks>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Disposes of any outstanding references.
		/// </summary>
		/// <remarks></remarks>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
			}
		}
		/// <summary>
		/// Finalize this object.
		/// </summary>
		/// <remarks></remarks>
		~spI_VtkGameType()
		{
			Dispose(false);
		}
		// Helper Functions
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkGameType Parameters,
		out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					//	Create connection string
					string ConnectionStringValue;
					// Connection string precedence is Parameters.ConnectionString if it is
					// non-empty, then the class field, then
					// Information.GetConnectionStringFromRegistry. For example, with
					// Parameters.ConnectionString null and the field empty, the registry helper's
					// result is used.
					if(Parameters.ConnectionString == null || Parameters.ConnectionString == "")
						if(ConnectionString == "")
							ConnectionStringValue = Information.GetConnectionStringFromRegistry();
						else
							ConnectionStringValue = ConnectionString;
					else
						ConnectionStringValue = Parameters.ConnectionString;

					// The ArgumentException is caught by the general catch below, so it shows up
					// as otherException while errorSource is still Err1_ConnectionInitialization.
					if(ConnectionStringValue == "")
						throw new ArgumentException("The connection string cannot be empty.","ConnectionString");
					//	Set the error_source
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

					//	Open connection
					SqlConnection = new SqlConnection(ConnectionStringValue);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// A null local connection marks the connection as the caller's, so the finally
					// block in Execute will not close it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Initialize command
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The Parameters setter replaces zero or negative values with 30, so setting
				// CommandTimeOut to -5 gives a 30-second timeout.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spI_VtkGameType";
				return true;
			}
			catch(SqlException e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkGameType Parameters,
		ref SqlCommand SqlCommand)
		{
			try
			{
				// Declare parameters for the stored procedure
				SqlParameter param;
				param = new SqlParameter("@RETURN_VALUE",SqlDbType.Int,4);
				param.Direction = ParameterDirection.ReturnValue;
				param.IsNullable = true;
				param.Value = DBNull.Value;
				SqlCommand.Parameters.Add(param);

				// @Id is InputOutput: the caller's _Id is sent in, and the value the procedure
				// leaves in @Id is copied back to _Id afterwards.
				param = new SqlParameter("@Id",SqlDbType.Int,4);
				param.SourceColumn = "Id";
				param.Direction = ParameterDirection.InputOutput;
				// A null property is sent as DBNull.Value on a nullable parameter, and the same
				// pattern repeats for each input below.
				if(Parameters._Id != null)
					param.Value = Parameters._Id;
				else
				{
					param.IsNullable = true;
					param.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);

				param = new SqlParameter("@Name",SqlDbType.VarChar,50);
				param.SourceColumn = "Name";
				param.Direction = ParameterDirection.Input;
				if(Parameters._Name != null)
					param.Value = Parameters._Name;
				else
				{
					param.IsNullable = true;
					param.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);

				param = new SqlParameter("@Code",SqlDbType.VarChar,5);
				param.SourceColumn = "Code";
				param.Direction = ParameterDirection.Input;
				if(Parameters._Code != null)
					param.Value = Parameters._Code;
				else
				{
					param.IsNullable = true;
					param.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);

				param = new SqlParameter("@Ver",SqlDbType.Int,4);
				param.SourceColumn = "Ver";
				param.Direction = ParameterDirection.Input;
				if(Parameters._Ver != null)
					param.Value = Parameters._Ver;
				else
				{
					param.IsNullable = true;
					param.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);

				return true;
			}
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
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkGameType Parameters,
		ref SqlCommand SqlCommand)
		{
			try
			{
				// Retrieve value from the RETURN_VALUE parameter
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				// Retrieve value from the Id parameter
				if(SqlCommand.Parameters["@Id"].Value != DBNull.Value)
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				else
					Parameters._Id = null;
				return true;
			}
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

		/// <summary>
		/// Returns true only when every stage succeeds. errorSource is set before each stage, so
		/// after a false return it shows where the run stopped. Neither exception field is cleared
		/// here, so an exception from an earlier call stays visible until Parameters.Reset runs.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkGameType Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool ReturnValue = false;
			try
			{
				// Initialize connection
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				ReturnValue = InitializeConnection(ref Parameters,out SqlConnection,out SqlCommand);
				if(!ReturnValue)
					return false;

				// Set parameters for the stored procedure
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				ReturnValue = DeclareParameters(ref Parameters,ref SqlCommand);
				if(!ReturnValue)
					return false;

				// Execute the stored procedure
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				SqlCommand.ExecuteNonQuery();

				// Retrieve parameters
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				ReturnValue = RetrieveParameters(ref Parameters,ref SqlCommand);
			}
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				ReturnValue = false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				ReturnValue = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand != null)
					SqlCommand.Dispose();
				// The connection is closed only when this method opened it and no transaction is
				// attached. A caller-supplied connection leaves the local variable null and is
				// never closed here.
				if(Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open)
					SqlConnection.Close();
				// On success errorSource is reset from Err5_ParametersRetrieval to Err0_NoError.
				if(ReturnValue)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return ReturnValue;
		}
	}
}
