/*
 * Calls the stored procedure of the same name on SQL Server, using a matching parameters object
 * from the Parameters namespace for its inputs, outputs and error state. Execute is the public
 * entry. It runs InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters
 * in that order. Before each step it records a stage in Parameters.errorSource, so a failure shows
 * where it stopped. Exceptions from these steps are caught and stored on the parameters object,
 * and Execute returns false. The connection is either opened here from a connection string or
 * borrowed from the caller's Parameters.SqlConnection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;


namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Holds no connection or command between calls; each Execute creates its own command and
	/// disposes it.
	/// </summary>
	public class spD_VtkVolunteerCombinationAssignments :  IDisposable
	{
		/// Dispose
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// There is nothing to release, so both the disposing and finalizing paths reach an empty
		/// body.
		/// </summary>
		protected void Dispose (bool Disposing)
		{
			if (Disposing)
			{
			}
		}

		/// Finalize
		protected void Finalize()
		{
			Dispose(false);
		}

		/// InitializeConnection
		private bool InitializeConnection (ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerCombinationAssignments Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
                // In this case, including a reference to a sqlconnection object as one of the parameters
                // tells us that the calling program has already opened and is managing the sqlconnection.
				if (Parameters.SqlConnection == null)
				{
                    // we need to open a connection
					string CatTemp;
					// Connection string precedence is Parameters.ConnectionString first, then this
					// class's ConnectionString field, then the registry when the field is "".
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (ConnectionString == "")
							// Read the registry and retrieve the connection string from there
							CatTemp = Information.GetConnectionStringFromRegistry();
						else
							CatTemp = ConnectionString;
					else
						CatTemp = Parameters.ConnectionString;
					
					// If every source is empty, this ArgumentException is caught below and stored
					// in otherException, and the method returns false.
					if (string.IsNullOrEmpty(CatTemp))
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// The stage moves to Err3 just before Open, so a failed open is reported as an
					// opening error rather than an initialization error.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(CatTemp);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{ // Nothing to do here, the connection is open and managed by the calling SW
					// A null connection here is what stops Execute's finally block from closing a
					// connection the caller owns.
					SqlConnection = null;
					SqlCommand	  = Parameters.SqlConnection.CreateCommand();
				}

				// This is assigned on both paths and is null when the caller supplied no
				// transaction.
				SqlCommand.Transaction = Parameters.SqlTransaction; 

				
				// Initialize the SqlCommand Object
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// With CommandType.StoredProcedure, CommandText is the procedure name, and
				// parameters are matched to it by their @ names.
				SqlCommand.CommandType = CommandType.StoredProcedure;		
				SqlCommand.CommandText = "spD_VtkVolunteerCombinationAssignments";
				
				return(true);
			}
			catch(SqlException SqlE)
			{// SQL Catch
				// we had a connection error, communicate it back to the caller thru parameter array
				SqlConnection = null;
				// Out parameters must be assigned on every path; the nulls make Execute's finally
				// skip disposal.
				SqlCommand    = null;
				Parameters.sqlException = SqlE;
				return(false);
			}
			catch (Exception E)
			{// Other error	
				SqlConnection = null;
				SqlCommand    = null;
				Parameters.otherException = E;
				return(false);
			}
		}

		/// DeclareParameters
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerCombinationAssignments Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
                // set up the @RETURN_VALUE parameter
                SqlParameter SqlParam = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
					// The ReturnValue direction receives the integer from the procedure's RETURN;
					// it starts as DBNull until execution.
					SqlParam.Direction = ParameterDirection.ReturnValue;
					SqlParam.IsNullable = true;
					SqlParam.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@Id", SqlDbType.Int, 4);
					// SourceColumn is used only by DataAdapter updates and has no effect on
					// ExecuteNonQuery.
					SqlParam.SourceColumn="Id";
					SqlParam.Direction = ParameterDirection.Input;
					// A null property is sent as DBNull, so an unset key reaches the procedure as
					// SQL NULL.
					if (Parameters._Id != null)
						SqlParam.Value = Parameters._Id;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@VolunteerStationProfilesFK", SqlDbType.Int, 4);
					SqlParam.SourceColumn="VolunteerStationProfilesFK";
					SqlParam.Direction = ParameterDirection.Input;
					if (Parameters._VolunteerStationProfilesFK != null)
						SqlParam.Value = Parameters._VolunteerStationProfilesFK;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
					SqlParam.SourceColumn="OrganizationFK";
					SqlParam.Direction = ParameterDirection.Input;
					if (Parameters._OrganizationFK != null)
						SqlParam.Value = Parameters._OrganizationFK;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@WorkdayScheduleFK", SqlDbType.Int, 4);
					SqlParam.SourceColumn="WorkdayScheduleFK";
					SqlParam.Direction = ParameterDirection.Input;
					if (Parameters._WorkdayScheduleFK != null)
						SqlParam.Value = Parameters._WorkdayScheduleFK;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@BenefitingServiceFK", SqlDbType.Int, 4);
					SqlParam.SourceColumn="BenefitingServiceFK";
					SqlParam.Direction = ParameterDirection.Input;
					if (Parameters._BenefitingServiceFK != null)
						SqlParam.Value = Parameters._BenefitingServiceFK;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				
				SqlParam = new SqlParameter("@Ver", SqlDbType.Int, 4);
					SqlParam.SourceColumn="Ver";
					SqlParam.Direction = ParameterDirection.Input;
					if (Parameters._Ver != null)
						SqlParam.Value = Parameters._Ver;
					else
					{	SqlParam.IsNullable = true;
						SqlParam.Value = System.DBNull.Value;
					}
				SqlCommand.Parameters.Add(SqlParam);
				

				return(true);
			}
			catch(SqlException SqlE)
			{// SQL Catch
				Parameters.sqlException = SqlE;
				return(false);
			}
			catch (Exception E)
			{// Other error	
				Parameters.otherException = E;
				return(false);
			}
        }

        /// RetrieveParameters
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerCombinationAssignments Parameters, ref SqlCommand SqlCommand)
		{	
			// Only @RETURN_VALUE is read back. DBNull is turned into null, so callers can test
			// _RETURN_VALUE against null.
			try
			{
				// Harvest the parameter values from the given sqlcommand object into the user supplied parameters class
					if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
						Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
					else
						Parameters.setRETURN_VALUE(null);
				
				return(true);
			}
			catch(SqlException SqlE)
			{// SQL Catch
				Parameters.sqlException = SqlE;
				return(false);
			}
			catch (Exception E)
			{// Other error	
				Parameters.otherException = E;
				return(false);
			}
		}

		public bool Execute (ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerCombinationAssignments Parameters)
		{
			SqlConnection SqlConnection = null;		// declare a temporary connection
			SqlCommand    SqlCommand     = null;		// declare a command Object to be used in the stored procedure call
			bool RetVal = true;						    // return status

			try
			{
				// Each stage value stays in place if a later step fails, which tells the caller
				// how far execution got.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				RetVal = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);	
				// An early return still runs the finally block; RetVal is false there, so the
				// stage is not reset to Err0.
				if (! RetVal)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				RetVal = DeclareParameters(ref Parameters, ref SqlCommand);
				if (! RetVal)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// The affected-row count is ignored. A SqlException thrown here leaves errorSource
				// at Err4, while any other exception changes it to Err6.
				SqlCommand.ExecuteNonQuery();
				
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				RetVal = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (SqlException SqlE)
			{
				// errorSource is left unchanged, so it still names the stage where the
				// SqlException occurred.
				Parameters.sqlException = SqlE;
				RetVal = false;

			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				RetVal = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// The command is disposed whenever one was created, whether the connection was
				// borrowed or opened here.
				if (SqlCommand != null)
					SqlCommand.Dispose();
						
				// A connection opened here is closed only when the parameters carry no
				// transaction; with a transaction set, it stays open after the call.
				if (Parameters.SqlTransaction == null)
					if (SqlConnection != null) // Must explicitely close the connection we did not receive from the calling SW
						if (SqlConnection.State == ConnectionState.Open)
							SqlConnection.Close();

				// On success the stage is reset, so ErrorSource reads Err0_NoError.
				if (RetVal)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}	
			
			return RetVal;
		}
		/// <summary>
		/// InitializeConnection reads this field; because it starts as "", the connection string
		/// comes from the registry unless Parameters.ConnectionString is set.
		/// </summary>
		private string ConnectionString = "";

	} 
}
