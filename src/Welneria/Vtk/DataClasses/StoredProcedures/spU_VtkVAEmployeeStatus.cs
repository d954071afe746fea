/*
 * Runs the spU_VtkVAEmployeeStatus stored procedure with values taken from a matching parameter
 * object and writes the outcome back into that object. Execute calls three private steps in order.
 * InitializeConnection gets a command on either the caller's connection or a newly opened one.
 * DeclareParameters binds the return value and five inputs. RetrieveParameters copies the return
 * code back after ExecuteNonQuery. Before each step Execute writes the stage into errorSource, so
 * a false result together with ErrorSource and the stored exception tells the caller where and why
 * the call stopped.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
   [System.Serializable]
   public class spU_VtkVAEmployeeStatus : System.IDisposable
   {
      /// <summary>
      /// Second choice for the connection string, used only when the parameter object carries none.
      /// While it is empty, the registry lookup is used instead.
      /// </summary>
      private string ConnectionString = "";

      public void Dispose()
      {
         Dispose(true);
         System.GC.SuppressFinalize(this);
      }

      /// <summary>
      /// The class holds nothing between calls. Each Execute disposes its own command and closes
      /// any connection it opened.
      /// </summary>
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
      /// Picks the connection in this order: a connection already set on Parameters, then
      /// Parameters.ConnectionString, then the ConnectionString field, then the registry value. On
      /// any failure it stores the exception in Parameters, returns false, and leaves both out
      /// values null.
      /// </summary>
      private bool InitializeConnection
      (
         ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVAEmployeeStatus Parameters,
         out System.Data.SqlClient.SqlConnection SqlConnection,
         out System.Data.SqlClient.SqlCommand   SqlCommand
      )
      {
         try
         {
            if (Parameters.SqlConnection == null)
            {
               string connectionString;
               if (string.IsNullOrEmpty(Parameters.ConnectionString))
                  if (ConnectionString == "")
                     connectionString = DataClasses.Information.GetConnectionStringFromRegistry();
                  else
                     connectionString = ConnectionString;
               else
                  connectionString = Parameters.ConnectionString;
               // An empty resolved string throws here and lands in the general catch below. The
               // caller then sees false, with otherException set and errorSource still
               // Err1_ConnectionInitialization.
               if (connectionString == "")
                  throw new System.ArgumentException(
                     "The connection string cannot be empty.",
                     "ConnectionString"
                  );
               // Switched to Err3 only at this point, so a failure in Open or CreateCommand is
               // reported as a connection-opening error rather than an initialization one.
               Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
               SqlConnection = new System.Data.SqlClient.SqlConnection(connectionString);
               SqlConnection.Open();
               SqlCommand = SqlConnection.CreateCommand();
            }
            else
            {
               // A null connection tells Execute's finally block not to close the caller's
               // connection.
               SqlConnection = null;
               SqlCommand    = Parameters.SqlConnection.CreateCommand();
            }
            // Applied in both branches; a null transaction leaves the command outside any
            // transaction.
            SqlCommand.Transaction    = Parameters.SqlTransaction;
            SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
            SqlCommand.CommandType    = System.Data.CommandType.StoredProcedure;
            SqlCommand.CommandText    = "spU_VtkVAEmployeeStatus";
            return true;
         }
         catch (System.Data.SqlClient.SqlException SqlException)
         {
            // Out parameters must be assigned on every exit. With both null, Execute's finally
            // block skips disposing the command and closing the connection.
            SqlConnection       = null;
            SqlCommand          = null;
            Parameters.sqlException = SqlException;
            return false;
         }
         catch (System.Exception OtherException)
         {
            SqlConnection        = null;
            SqlCommand           = null;
            Parameters.otherException = OtherException;
            return false;
         }
      }

      private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVAEmployeeStatus Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
      {
         try
         {
            System.Data.SqlClient.SqlParameter SqlParameter;
            // Added first, with ReturnValue direction. Its DBNull starting value is replaced by
            // the procedure's return code once ExecuteNonQuery finishes, and RetrieveParameters
            // looks it up by this name.
            SqlParameter           = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
            SqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
            SqlParameter.IsNullable = true;
            SqlParameter.Value     = System.DBNull.Value;
            SqlCommand.Parameters.Add(SqlParameter);
            SqlParameter         = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
            SqlParameter.SourceColumn = "Id";
            SqlParameter.Direction = System.Data.ParameterDirection.Input;
            // Every input follows the same rule: null becomes DBNull with IsNullable set, and
            // anything else is passed unchanged. For example, _Id = 7 sends 7, and _Id = null
            // sends SQL NULL.
            if (Parameters._Id == null)
            {
               SqlParameter.IsNullable = true;
               SqlParameter.Value    = System.DBNull.Value;
            }
            else
               SqlParameter.Value    = Parameters._Id;
            SqlCommand.Parameters.Add(SqlParameter);
            SqlParameter         = new System.Data.SqlClient.SqlParameter("@VAEmployeeStatus", System.Data.SqlDbType.NChar, 2);
            SqlParameter.SourceColumn = "VAEmployeeStatus";
            SqlParameter.Direction = System.Data.ParameterDirection.Input;
            if (Parameters._VAEmployeeStatus == null)
            {
               SqlParameter.IsNullable = true;
               SqlParameter.Value    = System.DBNull.Value;
            }
            else
               SqlParameter.Value    = Parameters._VAEmployeeStatus;
            SqlCommand.Parameters.Add(SqlParameter);
            SqlParameter         = new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NChar, 100);
            SqlParameter.SourceColumn = "Description";
            SqlParameter.Direction = System.Data.ParameterDirection.Input;
            if (Parameters._Description == null)
            {
               SqlParameter.IsNullable = true;
               SqlParameter.Value    = System.DBNull.Value;
            }
            else
               SqlParameter.Value    = Parameters._Description;
            SqlCommand.Parameters.Add(SqlParameter);
            SqlParameter         = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
            SqlParameter.SourceColumn = "Ver";
            SqlParameter.Direction = System.Data.ParameterDirection.Input;
            if (Parameters._Ver == null)
            {
               SqlParameter.IsNullable = true;
               SqlParameter.Value    = System.DBNull.Value;
            }
            else
               SqlParameter.Value    = Parameters._Ver;
            SqlCommand.Parameters.Add(SqlParameter);
            // Unlike the other inputs, @ConsiderNull gets no SourceColumn mapping.
            SqlParameter         = new System.Data.SqlClient.SqlParameter("@ConsiderNull", System.Data.SqlDbType.Char, 1);
            SqlParameter.Direction = System.Data.ParameterDirection.Input;
            if (Parameters._ConsiderNull == null)
            {
               SqlParameter.IsNullable = true;
               SqlParameter.Value    = System.DBNull.Value;
            }
            else
               SqlParameter.Value    = Parameters._ConsiderNull;
            SqlCommand.Parameters.Add(SqlParameter);
            return true;
         }
         catch (System.Data.SqlClient.SqlException SqlException)
         {
            Parameters.sqlException = SqlException;
            return false;
         }
         catch (System.Exception OtherException)
         {
            Parameters.otherException = OtherException;
            return false;
         }
      }

      private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVAEmployeeStatus Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
      {
         try
         {
            // A ReturnValue parameter can come back as DBNull. It is stored as null, so callers
            // only need to test _RETURN_VALUE against null.
            if (SqlCommand.Parameters["@RETURN_VALUE"].Value == System.DBNull.Value)
               Parameters.setRETURN_VALUE(null);
            else
               Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
            return true;
         }
         catch (System.Data.SqlClient.SqlException SqlException)
         {
            Parameters.sqlException = SqlException;
            return false;
         }
         catch (System.Exception OtherException)
         {
            Parameters.otherException = OtherException;
            return false;
         }
      }

      /// <summary>
      /// Returns true only when every stage succeeds. On false, ErrorSource names the stage: Err1
      /// or Err3 for connection setup, Err2 for binding, Err4 for execution, Err5 for retrieval, or
      /// Err6 when a non-SQL exception reaches this method. Exceptions stored by earlier calls are
      /// not cleared here.
      /// </summary>
      public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVAEmployeeStatus Parameters)
      {
         System.Data.SqlClient.SqlConnection SqlConnection = null;
         System.Data.SqlClient.SqlCommand    SqlCommand    = null;

         bool retValue = false;

         try
         {
            // The stage is recorded before each helper call because the helpers catch their own
            // exceptions and only return false.
            Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
            retValue = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
            // Early returns still run the finally block, which disposes the command and closes any
            // connection opened here.
            if (!retValue) return false;
            Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
            retValue = DeclareParameters(ref Parameters, ref SqlCommand);
            if (!retValue) return false;
            Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
            // Return-value parameters are filled only once this completes, which is why retrieval
            // comes after it.
            SqlCommand.ExecuteNonQuery();
            Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
            retValue = RetrieveParameters(ref Parameters, ref SqlCommand);
         }
         catch (System.Data.SqlClient.SqlException SqlException)
         {
            // SQL errors keep the stage already recorded; for example, a failed procedure call
            // stays Err4_QueryExecution.
            Parameters.sqlException = SqlException;
            retValue = false;
         }
         catch (System.Exception OtherException)
         {
            Parameters.otherException = OtherException;
            retValue = false;
            // Other errors overwrite the stage with Err6_Other, so the stage where they happened
            // is lost.
            Parameters.errorSource = ErrorSourceEnum.Err6_Other;
         }
         finally
         {
            if (SqlCommand != null)
               SqlCommand.Dispose();
            // Closes only a connection this method opened (the local is null when the caller
            // supplied one), and only when no transaction is set. Work done under a transaction is
            // left on an open connection.
            if ((Parameters.SqlTransaction == null) && 
               (SqlConnection != null) && 
               (SqlConnection.State == System.Data.ConnectionState.Open))
               SqlConnection.Close();
            // Success resets the stage marker to Err0_NoError, the same value Reset uses.
            if (retValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
         }

         return retValue;
      }
   }
}
