/*
 * Runs the spU_VtkVoluntaryStationParameters stored procedure, taking its 21 input values from a
 * Parameters.spU_VtkVoluntaryStationParameters object and writing the procedure's return code back
 * into it. Execute calls three private steps in order, each of which must succeed before the next.
 * InitializeConnection picks or opens a connection and prepares the command. DeclareParameters
 * maps each object property to a typed SqlParameter, sending null as DBNull. RetrieveParameters
 * copies the return code back after ExecuteNonQuery. Steps never throw to the caller; they store
 * the exception in sqlException or otherException and return false, while Execute keeps
 * errorSource pointing at the stage that was running.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    /// <summary>
    /// All call state lives in the parameters object, so one instance of this class can run any
    /// number of calls in turn.
    /// </summary>
    [Serializable]
    public class spU_VtkVoluntaryStationParameters : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The branch is empty because the command and any self-opened connection are already
        /// released inside Execute.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
            }
        }

        /// <summary>
        /// Calls Dispose(false), which does nothing.
        /// </summary>
        protected void Finalize()
        {
            Dispose(false);
        }

        /// <summary>
        /// Produces the connection and command for one call. With a caller connection, only a
        /// command is created and the out connection is null; that null is how Execute knows not to
        /// close anything. Without one, a connection string is chosen and a new connection is
        /// opened here. Any exception clears both outputs, is stored on the parameters object and
        /// yields false.
        /// </summary>
        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryStationParameters Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                // A supplied connection is never opened here, so it must already be open before
                // Execute is called or ExecuteNonQuery will fail.
                if (Parameters.SqlConnection == null)
                {
                    string NewConnectionString = "";
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                    {
                        // Fallback order: the parameters object's ConnectionString, then this
                        // class's ConnectionString, then
                        // Information.GetConnectionStringFromRegistry. For example, with both
                        // strings empty, the registry lookup alone decides.
                        if (ConnectionString == "") NewConnectionString = Information.GetConnectionStringFromRegistry(); else NewConnectionString = ConnectionString;
                    }
                    else NewConnectionString = Parameters.ConnectionString;
                    // If every source gave an empty string, the ArgumentException lands in the
                    // generic catch below, so OtherException holds it and ErrorSource reads
                    // Err1_ConnectionInitialization.
                    if (NewConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    // Moving the stage forward just before Open lets a failed open report
                    // Err3_ConnectionOpening, while errors in choosing the string still report
                    // Err1.
                    Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(NewConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    // Null tells Execute's finally block that this call does not own the
                    // connection.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }

                // Set on both paths; when it is null, the command simply runs outside any
                // transaction.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                // Must match the StoredProcedureName and StoredProcedure properties of the
                // parameters class.
                SqlCommand.CommandText = "spU_VtkVoluntaryStationParameters";
                return true;
            }
            catch (SqlException ex)
            {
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
        /// Builds 22 SqlParameters: the return-value slot, then one input per property, all in the
        /// same pattern. A non-null property value is passed through unconverted; a null one
        /// becomes DBNull with IsNullable set. Type problems in a value, such as text given for an
        /// int, show up only when the command executes. There they surface as a non-SQL exception,
        /// which sets Err6_Other.
        /// </summary>
        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryStationParameters Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter sqlParameter;
                // The return-value slot is added first and starts as DBNull, so RetrieveParameters
                // sees DBNull if the server sends no code.
                sqlParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
                sqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
                sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "InstitutionFK";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._InstitutionFK != null) sqlParameter.Value = Parameters._InstitutionFK;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Sent as nvarchar(240): a 300-character introductory text reaches the procedure
                // as its first 240 characters.
                sqlParameter = new SqlParameter("@IntroductoryText", System.Data.SqlDbType.NVarChar, 240);
                sqlParameter.SourceColumn = "IntroductoryText";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IntroductoryText != null) sqlParameter.Value = Parameters._IntroductoryText;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Bit inputs such as this one take bool values, which the server stores as 0 or 1.
                sqlParameter = new SqlParameter("@IsRequireAlternateLanguage", System.Data.SqlDbType.Bit, 1);
                sqlParameter.SourceColumn = "IsRequireAlternateLanguage";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsRequireAlternateLanguage != null) sqlParameter.Value = Parameters._IsRequireAlternateLanguage;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@DefaultLanguageFK", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "DefaultLanguageFK";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._DefaultLanguageFK != null) sqlParameter.Value = Parameters._DefaultLanguageFK;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@AlternateLanguageFK", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "AlternateLanguageFK";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._AlternateLanguageFK != null) sqlParameter.Value = Parameters._AlternateLanguageFK;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@NumberOfMeals", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "NumberOfMeals";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._NumberOfMeals != null) sqlParameter.Value = Parameters._NumberOfMeals;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // The nvarchar size of 1 means only the first character of any longer string is
                // sent.
                sqlParameter = new SqlParameter("@MealAuthorization", System.Data.SqlDbType.NVarChar, 1);
                sqlParameter.SourceColumn = "MealAuthorization";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._MealAuthorization != null) sqlParameter.Value = Parameters._MealAuthorization;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@IsSaturdayMeal", System.Data.SqlDbType.Bit, 1);
                sqlParameter.SourceColumn = "IsSaturdayMeal";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsSaturdayMeal != null) sqlParameter.Value = Parameters._IsSaturdayMeal;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@IsSundayMeal", System.Data.SqlDbType.Bit, 1);
                sqlParameter.SourceColumn = "IsSundayMeal";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsSundayMeal != null) sqlParameter.Value = Parameters._IsSundayMeal;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@IsHolidayMeal", System.Data.SqlDbType.Bit, 1);
                sqlParameter.SourceColumn = "IsHolidayMeal";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsHolidayMeal != null) sqlParameter.Value = Parameters._IsHolidayMeal;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Money parameter: the boxed value must be convertible to decimal. For instance
                // 4.5m is sent as 4.50, while a string such as "abc" fails only at execution.
                sqlParameter = new SqlParameter("@MealPrice", System.Data.SqlDbType.Money, 21);
                sqlParameter.SourceColumn = "MealPrice";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._MealPrice != null) sqlParameter.Value = Parameters._MealPrice;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@DurationForMeal1", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "DurationForMeal1";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._DurationForMeal1 != null) sqlParameter.Value = Parameters._DurationForMeal1;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Sent as nvarchar(4), like @CutOffTimeForMeal2 below, so a five-character value
                // loses its last character.
                sqlParameter = new SqlParameter("@CutOffTimeForMeal1", System.Data.SqlDbType.NVarChar, 4);
                sqlParameter.SourceColumn = "CutOffTimeForMeal1";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._CutOffTimeForMeal1 != null) sqlParameter.Value = Parameters._CutOffTimeForMeal1;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@DurationForMeal2", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "DurationForMeal2";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._DurationForMeal2 != null) sqlParameter.Value = Parameters._DurationForMeal2;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@CutOffTimeForMeal2", System.Data.SqlDbType.NVarChar, 4);
                sqlParameter.SourceColumn = "CutOffTimeForMeal2";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._CutOffTimeForMeal2 != null) sqlParameter.Value = Parameters._CutOffTimeForMeal2;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Both signature lines are capped at 50 characters each.
                sqlParameter = new SqlParameter("@VoluntarySignatureLine", System.Data.SqlDbType.NVarChar, 50);
                sqlParameter.SourceColumn = "VoluntarySignatureLine";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._VoluntarySignatureLine != null) sqlParameter.Value = Parameters._VoluntarySignatureLine;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@DirectorSignatureLine", System.Data.SqlDbType.NVarChar, 50);
                sqlParameter.SourceColumn = "DirectorSignatureLine";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._DirectorSignatureLine != null) sqlParameter.Value = Parameters._DirectorSignatureLine;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Uses the same money type and decimal conversion as @MealPrice.
                sqlParameter = new SqlParameter("@ValueAmount", System.Data.SqlDbType.Money, 21);
                sqlParameter.SourceColumn = "ValueAmount";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._ValueAmount != null) sqlParameter.Value = Parameters._ValueAmount;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@IsVALetterHead", System.Data.SqlDbType.Bit, 1);
                sqlParameter.SourceColumn = "IsVALetterHead";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsVALetterHead != null) sqlParameter.Value = Parameters._IsVALetterHead;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "Ver";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Ver != null) sqlParameter.Value = Parameters._Ver;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // The only input without a SourceColumn; its null handling is the same as all the
                // others.
                sqlParameter = new SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._ConsiderNull != null) sqlParameter.Value = Parameters._ConsiderNull;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Reached only when all 22 parameters were added; any exception before this point
                // is stored on the parameters object and yields false instead.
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
        /// Copies back only the return code; the inputs have no output direction, so nothing else
        /// changes on the parameters object. DBNull becomes null, so _RETURN_VALUE is either a
        /// boxed int or null.
        /// </summary>
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryStationParameters Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);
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
        /// Returns true only when the connection, the parameters, the query and the retrieval all
        /// succeed. The ref parameters object carries every result: the return code, errorSource
        /// and any exception. On a false result, errorSource names the stage that was running,
        /// except that a non-SQL exception caught here changes it to Err6_Other.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryStationParameters Parameters)
        {
            SqlConnection InternalSqlConnection = null;
            SqlCommand InternalSqlCommand = null;
            bool Result = false;
            try
            {
                // Each stage is written before its step runs, so a failure anywhere in that step
                // is reported against it.
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err1_ConnectionInitialization;
                Result = InitializeConnection(ref Parameters, out InternalSqlConnection, out InternalSqlCommand);
                // Returning from inside try still runs finally, which disposes any command that
                // was already created.
                if (!Result) return false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err2_ParametersSetting;
                Result = DeclareParameters(ref Parameters, ref InternalSqlCommand);
                if (!Result) return false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err4_QueryExecution;
                // A SqlException from the procedure leaves errorSource at Err4_QueryExecution; any
                // result rows are not read.
                InternalSqlCommand.ExecuteNonQuery();
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err5_ParametersRetrieval;
                Result = RetrieveParameters(ref Parameters, ref InternalSqlCommand);
            }
            catch (SqlException ex)
            {
                // A SqlException keeps the stage already recorded, unlike the generic catch below,
                // which overwrites it.
                Parameters.sqlException = ex;
                Result = false;
            }
            catch (Exception ex)
            {
                Parameters.otherException = ex;
                Result = false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is disposed on every path, including the early returns.
                if (InternalSqlCommand != null) InternalSqlCommand.Dispose();
                // Closes only a connection this call opened, and only when no transaction is set,
                // since closing would end that transaction. A caller-supplied connection is left
                // open for the caller to reuse or close.
                if (Parameters.SqlTransaction == null && InternalSqlConnection != null && InternalSqlConnection.State == System.Data.ConnectionState.Open)
                    InternalSqlConnection.Close();
                // On success the stage is reset to Err0_NoError; sqlException and otherException
                // from an earlier call are left untouched.
                if (Result == true) Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
            }
            return Result;
        }

        /// <summary>
        /// Second choice for the connection string; it applies only when the parameters object
        /// carries none, and when it is empty the registry lookup is used.
        /// </summary>
        private string ConnectionString = "";
    }
}
