/*
 * Calls the spI_VtkSupervisedPrograms stored procedure for one
 * Parameters.spI_VtkSupervisedPrograms object holding an optional Id, ProgramFK, InstitutionFK and
 * Ver. Execute first gets a command on either the caller's connection or a newly opened one, then
 * declares the parameters, executes, and finally copies @RETURN_VALUE and the @Id written back by
 * the procedure onto the parameter object. Every step records its exceptions on that object and
 * returns false instead of throwing, and Execute tracks which step was running in errorSource. A
 * connection that Execute opens itself is closed in its finally block unless a transaction is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    /// <summary>
    /// Instances hold only the private default connection string, so the same instance can serve
    /// many parameter objects.
    /// </summary>
    [Serializable]
    public class spI_VtkSupervisedPrograms : IDisposable
    {
        /// <summary>Close a connection.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Release the resources held by this instance.</summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing == true)
            {
            }
        }

        /// <summary>function call by the Garbabe collector.</summary>
        protected new void Finalize()
        {
            Dispose(false);
        }

        /// <summary>the default connection string.</summary>
        private string ConnectionString = "";

        /// <summary>initialize the connection and the command.</summary>
        private bool InitializeConnection(
            ref Welneria.Vtk.DataClasses.Parameters.spI_VtkSupervisedPrograms Parameters,
            out SqlConnection SqlConnection,
            out SqlCommand SqlCommand)
        {
            try
            {
                // When the caller has set SqlConnection, a command is created on it and no new
                // connection is opened or later closed here.
                if (Parameters.SqlConnection == null)
                {
                    // get the connection string
                    string UseThisConnectionString;

                    // The first non-empty source wins: Parameters.ConnectionString, then the class
                    // field, then Information.GetConnectionStringFromRegistry; a set
                    // Parameters.ConnectionString means the registry is never consulted.
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                    {
                        if (ConnectionString == "")
                            UseThisConnectionString = Information.GetConnectionStringFromRegistry();
                        else
                            UseThisConnectionString = ConnectionString;
                    }
                    else
                        UseThisConnectionString = Parameters.ConnectionString;

                    // An empty result is rejected before any connection object is built; the
                    // ArgumentException is caught below and stored in OtherException.
                    if (UseThisConnectionString == "")
                        throw (new ArgumentException("The connection string cannot be empty.", "ConnectionString"));


                    // initialize a connection
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(UseThisConnectionString);
                    // From this point errorSource reads Err3_ConnectionOpening, distinguishing an
                    // unreachable server from a missing connection string.
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }


                // initialize a command
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // Parameters.CommandTimeOut never reaches the command as 0 or negative, because
                // its setter substitutes 30 for such values.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                // Naming the procedure with CommandType.StoredProcedure lets SqlClient bind the
                // named parameters declared in DeclareParameters.
                SqlCommand.CommandText = "spI_VtkSupervisedPrograms";

                return true;
            }
            catch (SqlException SqlException)
            {
                // Both outputs are cleared so Execute sees no command or connection to clean up
                // after a failed setup.
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = SqlException;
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

        /// <summary>declare the parameters.</summary>
        private bool DeclareParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spI_VtkSupervisedPrograms Parameters,
            ref SqlCommand SqlCommand)
        {
            try
            {
                // @RETURN_VALUE (to get the return value)
                SqlParameter Parameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
                // Declared first as the ReturnValue slot; it stays DBNull until the procedure
                // finishes and supplies its return code.
                Parameter.Direction = System.Data.ParameterDirection.ReturnValue;
                Parameter.IsNullable = true;
                Parameter.Value = System.DBNull.Value;
                SqlCommand.Parameters.Add(Parameter);

                // @Id
                Parameter = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
                Parameter.SourceColumn = "Id";
                // InputOutput, so @Id is both passed in and overwritten with whatever the
                // procedure assigns to it.
                Parameter.Direction = System.Data.ParameterDirection.InputOutput;
                if (Parameters._Id != null)
                    Parameter.Value = Parameters._Id;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(Parameter);

                // @ProgramFK
                Parameter = new SqlParameter("@ProgramFK", System.Data.SqlDbType.Int, 4);
                Parameter.SourceColumn = "ProgramFK";
                // @ProgramFK, like the other inputs, is sent as DBNull when the property is null,
                // so the procedure receives NULL rather than an omitted parameter.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._ProgramFK != null)
                    Parameter.Value = Parameters._ProgramFK;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(Parameter);

                // @InstitutionFK
                Parameter = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
                Parameter.SourceColumn = "InstitutionFK";
                // @InstitutionFK is an Int; a non-null value that SqlClient cannot convert to int
                // makes the call fail when the command runs.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._InstitutionFK != null)
                    Parameter.Value = Parameters._InstitutionFK;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(Parameter);

                // @Ver
                Parameter = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
                Parameter.SourceColumn = "Ver";
                Parameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Ver != null)
                    Parameter.Value = Parameters._Ver;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(Parameter);

                // Five parameters are now on the command; an exception while adding them returns
                // false and Execute skips execution.
                return true;
            }
            catch (SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                return false;
            }
            catch (Exception Exception)
            {
                Parameters.otherException = Exception;
                return false;
            }
        }

        /// <summary>Retrieve the out or inout parameteres.</summary>
        private bool RetrieveParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spI_VtkSupervisedPrograms Parameters,
            ref SqlCommand SqlCommand)
        {
            try
            {
                // @RETURN_VALUE (get the return value)
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);

                // @Id (Scale=0 and Precision=10)
                if (SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
                    Parameters._Id = SqlCommand.Parameters["@Id"].Value;
                else
                    Parameters._Id = null;

                // Only the return code and @Id are written back; the other properties keep the
                // values the caller set.
                return true;
            }
            catch (SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                return false;
            }
            catch (Exception Exception)
            {
                Parameters.otherException = Exception;
                return false;
            }
        }

        /// <summary>Execute a spI_VtkSupervisedPrograms stored procedure.</summary>
        public bool Execute(
            ref Welneria.Vtk.DataClasses.Parameters.spI_VtkSupervisedPrograms Parameters)
        {
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool RetValue = false;

            try
            {
                // Initialize the connection.
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                // Err1_ConnectionInitialization is set just before this call, so a failure before
                // opening, such as an empty connection string, is reported at that stage.
                RetValue = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                if (RetValue == false)
                    return false;


                // Set the parameters.
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                // Parameter values are copied only once a command exists; false here returns with
                // errorSource at Err2_ParametersSetting.
                RetValue = this.DeclareParameters(ref Parameters, ref SqlCommand);
                if (RetValue == false)
                    return false;


                // Execute the command.
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // errorSource is Err4_QueryExecution during this call, so a failing procedure
                // leaves that stage recorded.
                SqlCommand.ExecuteNonQuery();


                // Set Output Parameters
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                // Retrieval is the last stage; its result becomes Execute's return value when
                // nothing earlier failed.
                RetValue = this.RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch (SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                RetValue = false;
            }
            catch (Exception Exception)
            {
                // Exceptions other than SqlException that reach Execute are marked Err6_Other,
                // replacing the stage marker.
                Parameters.otherException = Exception;
                RetValue = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // Disposal happens on every path, including early returns after a helper reports
                // false.
                if (SqlCommand != null)
                    SqlCommand.Dispose();

                // With a transaction set, a connection opened here is left open; without one it is
                // closed if open, while a caller's connection is never in the local variable and
                // so is never closed.
                if (Parameters.SqlTransaction == null)
                    if (SqlConnection != null && SqlConnection.State == ConnectionState.Open)
                        SqlConnection.Close();

                // The stage marker is cleared to Err0_NoError only after a fully successful run.
                if (RetValue == true)
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }

            return RetValue;
        }    // public bool Execute(...)
    }    // public class spI_VtkSupervisedPrograms
}
