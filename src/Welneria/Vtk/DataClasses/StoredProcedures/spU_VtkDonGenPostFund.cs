/*
 * Calls the spU_VtkDonGenPostFund stored procedure with values taken from a matching parameters
 * object, and reports success as a bool instead of throwing. Execute runs three private steps in
 * order: InitializeConnection builds the command on either a caller-supplied or a newly opened
 * connection, DeclareParameters turns each property into an input parameter, and
 * RetrieveParameters runs after the non-query. Before each step Execute records a stage in the
 * parameters object's errorSource, and caught exceptions are stored on that object too, so after a
 * false result a caller reads ErrorSource, SqlException and OtherException.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Welneria.Vtk.DataClasses.Parameters;

    #endregion

    /// <summary>
	/// The data class for the <b>spU_VtkDonGenPostFund</b> Stored Procedure.
	/// </summary>
	[Serializable()]
    public class spU_VtkDonGenPostFund : System.IDisposable
    {
        #region IDisposable Implementation

        /// <summary>
        /// Indicates this class is going to be manually freed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the native resources of this class.
        /// </summary>
        /// <param name="Disposing">Indicates whether this is called from the Dispose or Finalize method.</param>
        protected void Dispose(bool Disposing)
        {
            // No member holds anything to free, because the connection and command live only
            // inside Execute.
            if (Disposing) // Manually freeing
            {
            }
        }

        /// <summary>
        /// Frees the native resources of this class.
        /// </summary>
        protected void Finalize()
        {
            Dispose(false);
        }

        #endregion

		#region Private Class Fields

		/// <summary>
		/// Second choice for the connection string, used only when the parameters object has none;
		/// while it is empty the registry lookup is used instead.
		/// </summary>
		private string ConnectionString = "";

		#endregion

		#region Constructors
		
		/// <summary>
		/// The class constructor.
		/// </summary>
		public spU_VtkDonGenPostFund()
		{

		}

                #endregion

                #region Private Class Methods

                /// <summary>
                /// Returns true with a command ready for the procedure, or false with the exception
                /// stored on Parameters and both out values null. The out SqlConnection is non-null
                /// only when this method opened the connection itself, which is how Execute knows
                /// it owns that connection and may close it.
                /// </summary>
                private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonGenPostFund Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
                {
                    try
                    {
                        // With no caller connection, one is opened here; otherwise the caller's
                        // connection is reused and stays theirs.
                        if (Parameters.SqlConnection == null)
                        {
                            //  The default is the Information Class value.
                            string ConnStr;
                            // Precedence: a non-empty Parameters.ConnectionString wins, then this
                            // class's field, then Information.GetConnectionStringFromRegistry. For
                            // example, a null Parameters.ConnectionString and an empty field lead
                            // to the registry lookup.
                            if (String.IsNullOrEmpty(Parameters.ConnectionString))
                                if (ConnectionString == "")
                                    ConnStr = Information.GetConnectionStringFromRegistry();
                                else
                                    ConnStr = ConnectionString;
                            else
                                ConnStr = Parameters.ConnectionString;

                            // An empty result becomes an ArgumentException, which the general
                            // catch below stores in otherException, so the method returns false
                            // instead of throwing.
                            if (ConnStr == "")
                                throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

                            // Set just before opening so a failed Open reports the opening stage;
                            // failures before this point keep the initialization stage that
                            // Execute set.
                            Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                            SqlConnection = new SqlConnection(ConnStr);
                            SqlConnection.Open();

                            SqlCommand = SqlConnection.CreateCommand();
                        }
                        else
                        {
                            // Null marks the connection as not owned here, so Execute's finally
                            // block leaves it open.
                            SqlConnection = null;
                            SqlCommand = Parameters.SqlConnection.CreateCommand();
                        }


                        // The caller's transaction, if any, is attached; null runs the command
                        // without one.
                        SqlCommand.Transaction = Parameters.SqlTransaction;
                        // The timeout comes from the parameters object, whose setter replaces zero
                        // or negative values with 30, so a caller setting 0 still gets 30 seconds.
                        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;

                        // This is an SP
                        SqlCommand.CommandType = CommandType.StoredProcedure;
                        // Fixed procedure name; with CommandType.StoredProcedure the parameters
                        // are sent by name.
                        SqlCommand.CommandText = "spU_VtkDonGenPostFund";

                        return true;
                    }
                    catch (SqlException SqlEx)
                    {
                        // Out parameters must be assigned on every path, and these nulls tell
                        // Execute there is nothing to dispose or close.
                        SqlConnection = null;
                        SqlCommand = null;
                        Parameters.sqlException = SqlEx;
                        return false;
                    }
                    catch (Exception Ex)
                    {
                        SqlConnection = null;
                        SqlCommand = null;
                        Parameters.otherException = Ex;
                        return false;
                    }
                }

                /// <summary>
                /// Adds four inputs: a null property becomes DBNull.Value so the procedure receives
                /// SQL NULL, and any other value is passed through as-is for SqlClient to convert
                /// when the command runs. No return-value parameter is declared for this procedure.
                /// </summary>
                private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonGenPostFund Parameters, ref SqlCommand SqlCommand)
                {
                    try
                    {

                        // Input Parameter
                        SqlParameter dParam2 = new SqlParameter("@ID", SqlDbType.Int, 4);
                        dParam2.SourceColumn = "ID";
                        dParam2.Direction = ParameterDirection.Input;
                        // For example, leaving _ID unset sends @ID as NULL rather than leaving it
                        // out.
                        if (Parameters._ID != null)
                            dParam2.Value = Parameters._ID;
                        else
                        {
                            dParam2.IsNullable = true;
                            dParam2.Value = System.DBNull.Value;
                        }
                        SqlCommand.Parameters.Add(dParam2);

                        // Input Parameter
                        SqlParameter dParam3 = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
                        dParam3.SourceColumn = "InstitutionFK";
                        dParam3.Direction = ParameterDirection.Input;
                        if (Parameters._InstitutionFK != null)
                            dParam3.Value = Parameters._InstitutionFK;
                        else
                        {
                            dParam3.IsNullable = true;
                            dParam3.Value = System.DBNull.Value;
                        }
                        SqlCommand.Parameters.Add(dParam3);

                        // Input Parameter
                        SqlParameter dParam4 = new SqlParameter("@GeneralPostFund", SqlDbType.VarChar, 50);
                        dParam4.SourceColumn = "GeneralPostFund";
                        dParam4.Direction = ParameterDirection.Input;
                        if (Parameters._GeneralPostFund != null)
                            dParam4.Value = Parameters._GeneralPostFund;
                        else
                        {
                            dParam4.IsNullable = true;
                            dParam4.Value = System.DBNull.Value;
                        }
                        SqlCommand.Parameters.Add(dParam4);

                        // Input Parameter
                        SqlParameter dParam5 = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
                        // Unlike the inputs above, this parameter has no SourceColumn set.
                        dParam5.Direction = ParameterDirection.Input;
                        if (Parameters._ConsiderNull != null)
                            dParam5.Value = Parameters._ConsiderNull;
                        else
                        {
                            dParam5.IsNullable = true;
                            dParam5.Value = System.DBNull.Value;
                        }
                        SqlCommand.Parameters.Add(dParam5);

                        // An exception caught below leaves errorSource at the parameter-setting
                        // stage that Execute recorded.
                        return true;
                    }
                    catch (SqlException SqlEx)
                    {
                        Parameters.sqlException = SqlEx;
                        return false;
                    }
                    catch (Exception Ex)
                    {
                        Parameters.otherException = Ex;
                        return false;
                    }
                }

                /// <summary>
                /// Nothing is read back from the command, so after a successful call the parameters
                /// object's _RETURN_VALUE keeps whatever it held before.
                /// </summary>
                private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonGenPostFund Parameters, ref SqlCommand SqlCommand)
                {
                    try
                    {
                        return true;
                    }
                    catch (SqlException SqlEx)
                    {
                        Parameters.sqlException = SqlEx;
                        return false;
                    }
                    catch (Exception Ex)
                    {
                        Parameters.otherException = Ex;
                        return false;
                    }
                }


                #endregion

                #region Public Class Methods

                /// <summary>
                /// This method peforms the call to the <b>spU_VtkDonGenPostFund</b> SqlServer Stored Procedure using the Parameters.
                /// </summary>
                /// <param name="Parameters">The class that encapsulates all the Parameters for the call.</param>
                public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonGenPostFund Parameters)
                {
                    // Both stay null unless InitializeConnection succeeds, which lets the finally
                    // block tell what it must clean up.
                    SqlConnection SqlConnection = null;
                    SqlCommand SqlCommand = null;
                    bool CallFlag = false;

                    try
                    {
                        // Each errorSource assignment marks the stage about to run, so on failure
                        // it names where the call stopped.
                        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                        CallFlag = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                        // Returning here still runs the finally block, which disposes whatever was
                        // created.
                        if (!CallFlag)
                            return false;

                        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                        CallFlag = DeclareParameters(ref Parameters, ref SqlCommand);
                        if (!CallFlag)
                            return false;

                        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                        // Any rows the procedure returns are discarded; only completion or an
                        // exception matters.
                        SqlCommand.ExecuteNonQuery();

                        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                        CallFlag = RetrieveParameters(ref Parameters, ref SqlCommand);
                    }
                    catch (SqlException SqlEx)
                    {
                        // A SQL error keeps errorSource at the stage that was running, for example
                        // Err4_QueryExecution when the procedure itself fails.
                        Parameters.sqlException = SqlEx;
                        CallFlag = false;
                    }
                    catch (Exception Ex)
                    {
                        Parameters.otherException = Ex;
                        CallFlag = false;
                        // Any other exception is reported as Err6_Other, whatever stage was
                        // running.
                        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
                    }
                    finally
                    {
                        if (SqlCommand != null)
                            SqlCommand.Dispose();

                        // The connection is closed only when this call opened it, it is still
                        // open, and the caller set no transaction; a caller-supplied connection is
                        // left alone.
                        if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == ConnectionState.Open))
                            SqlConnection.Close();

                        // Only success resets errorSource to no error; on failure the recorded
                        // stage stays for the caller.
                        if (CallFlag == true)
                            Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                    }

                    return CallFlag;
                }

                #endregion
	}
}
