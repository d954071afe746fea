/*
 * Runs the spU_VtkAdministrativeUnits stored procedure with values from a
 * Parameters.spU_VtkAdministrativeUnits object, and writes the outcome back into that same object.
 * Execute calls three private steps in order. InitializeConnection gets a command on a connection,
 * either the caller's or a newly opened one. DeclareParameters copies the input values onto that
 * command. After ExecuteNonQuery, RetrieveParameters copies the return value back. Each step
 * reports failure by returning false and storing the caught exception on the parameters object,
 * and errorSource is moved forward before each step so that it names the stage that failed.
 */
#pragma warning disable 0618

using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	///<summary>
	/// This class serves as the data access layer class that allows to execute the spU_VtkAdministrativeUnits stored procedures
	///</summary>
	public class spU_VtkAdministrativeUnits: IDisposable
	{
		///<summary>
		/// This method implements the Dispose() pattern.
		///</summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		///<summary>
		/// This method disposes of VTK objects.
		///</summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
            {
                // nothing is done here at the moment
            }
		}
        protected void Finalize()
        {
            Dispose(false);
        }

		/// <summary>
		/// Returns true with a ready command. On failure it returns false, sets both out values to
		/// null and stores the exception on Parameters. The out SqlConnection is non-null only when
		/// this method opened the connection itself, and that is how Execute knows it may close it.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkAdministrativeUnits Parameters, out
										  SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string connectionString;

					// The connection string is chosen in this order: the parameters object's
					// string unless it is null or empty, then this class's ConnectionString field
					// unless it is empty, otherwise Information.GetConnectionStringFromRegistry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (ConnectionString == "")
							connectionString = Information.GetConnectionStringFromRegistry();
						else
							connectionString = ConnectionString;
					else
						connectionString = Parameters.ConnectionString;
					
					// An empty string throws an ArgumentException, which the general catch below
					// stores in otherException, so Execute returns false with errorSource still at
					// Err1_ConnectionInitialization.
					if (connectionString == "")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
					
					// This is set just before Open, so a failed open leaves Err3_ConnectionOpening
					// instead of the Err1 value that Execute set.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(connectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// The caller owns this connection. Returning null keeps Execute from closing
					// it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				
                SqlCommand.Transaction = Parameters.SqlTransaction;
				// The timeout comes from the parameters object, which stores any value of zero or
				// less as 30 seconds.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkAdministrativeUnits";
				return true;
			}
			catch (SqlException e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}

        /// <summary>
        /// Adds one SqlParameter for each procedure argument. A null property is sent as
        /// DBNull.Value with IsNullable set; any other value is passed as given.
        /// </summary>
        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkAdministrativeUnits Parameters,
                                       ref SqlCommand SqlCommand)
		{
			try
			{
				// The return-value slot is added first and starts as DBNull.Value.
				// RetrieveParameters reads it by the name @RETURN_VALUE, so the two names must
				// match.
				SqlParameter retval = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				retval.Direction = ParameterDirection.ReturnValue;
				retval.IsNullable = true;
				retval.Value = DBNull.Value;
				SqlCommand.Parameters.Add(retval);
				
                SqlParameter _Id = new SqlParameter("@Id", SqlDbType.Int, 4);
				_Id.SourceColumn = "Id";
				_Id.Direction = ParameterDirection.Input;
				if (Parameters._Id != null)
                    _Id.Value = Parameters._Id;
				else
				{
                    _Id.IsNullable = true;
                    _Id.Value = DBNull.Value;
				}
                SqlCommand.Parameters.Add(_Id);

				// At most 50 characters of a longer string are sent for @UnitName. @Type below is
				// limited to 5 in the same way.
				SqlParameter _UnitName = new SqlParameter("@UnitName", SqlDbType.NVarChar, 50);
				_UnitName.SourceColumn = "UnitName";
				_UnitName.Direction = ParameterDirection.Input;
				if (Parameters._UnitName != null)
					_UnitName.Value = Parameters._UnitName;
				else
				{
					_UnitName.IsNullable = true;
					_UnitName.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(_UnitName);

				SqlParameter _UnitNumber = new SqlParameter("@UnitNumber", SqlDbType.Int, 4);
				_UnitNumber.SourceColumn = "UnitNumber";
				_UnitNumber.Direction = ParameterDirection.Input;
				if (Parameters._UnitNumber != null)
					_UnitNumber.Value = Parameters._UnitNumber;
				else
				{
					_UnitNumber.IsNullable = true;
					_UnitNumber.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(_UnitNumber);

				SqlParameter _Type = new SqlParameter("@Type", SqlDbType.NVarChar, 5);
				_Type.SourceColumn = "Type";
				_Type.Direction = ParameterDirection.Input;
				if (Parameters._Type != null)
					_Type.Value = Parameters._Type;
				else
				{
					_Type.IsNullable = true;
					_Type.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(_Type);

				SqlParameter _Ver = new SqlParameter("@Ver", SqlDbType.Int, 4);
				_Ver.SourceColumn = "Ver";
				_Ver.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null)
					_Ver.Value = Parameters._Ver;
				else
				{
					_Ver.IsNullable = true;
					_Ver.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(_Ver);

				// @ConsiderNull is a bit flag and, unlike the other inputs, has no SourceColumn.
				SqlParameter _ConsiderNull = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
				_ConsiderNull.Direction = ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
					_ConsiderNull.Value = Parameters._ConsiderNull;
				else
				{
					_ConsiderNull.IsNullable = true;
					_ConsiderNull.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(_ConsiderNull);

                return true;
			}
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}

        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkAdministrativeUnits Parameters,
										ref SqlCommand SqlCommand)
		{
			try
			{
				// A DBNull return value is stored as null. For example, a procedure ending in
				// RETURN 1 leaves a boxed int 1 in _RETURN_VALUE.
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
                return true;
            }			
			catch (SqlException e)
			{
				Parameters.sqlException=e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException=e;
				return false;
			}
		}

	    /// <summary>
	    /// Returns true only when every step succeeded. blnProcessingError holds true for success
	    /// and starts false.
	    /// </summary>
	    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkAdministrativeUnits Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool blnProcessingError = false;
			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
               	blnProcessingError = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// Returning here still runs the finally block. SqlCommand is null at this point,
				// so nothing is disposed, and errorSource keeps the stage that failed.
				if (blnProcessingError == false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                blnProcessingError = DeclareParameters(ref Parameters, ref SqlCommand);
				if (blnProcessingError == false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// A SqlException thrown here reaches the catch below while errorSource is still
				// Err4_QueryExecution.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                blnProcessingError = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (SqlException e)
			{
                Parameters.sqlException = e;
                blnProcessingError = false;
			}
			catch (Exception e)
			{
				// Non-SQL exceptions replace the stage with Err6_Other, while SQL exceptions keep
				// it. For example, a SqlException from ExecuteNonQuery leaves Err4_QueryExecution.
				Parameters.otherException = e;
                blnProcessingError = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null)
					SqlCommand.Dispose();
				// The connection is closed only when this method opened it and the parameters
				// object has no transaction set.
				if (Parameters.SqlTransaction == null)
					if (SqlConnection != null)
						if (SqlConnection.State == ConnectionState.Open)
							SqlConnection.Close();
                // errorSource is reset to Err0_NoError only on success, so after a failure it
                // keeps the last stage reached.
                if (blnProcessingError)
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return blnProcessingError;
		}
		
		///<summary>
        /// This attribute holds the connection string.
		///</summary>
		private string ConnectionString = "";
	} //End class 'spU_VtkAdministrativeUnits'
} //End namespace
