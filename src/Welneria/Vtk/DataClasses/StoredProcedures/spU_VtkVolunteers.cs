/*
 * Runs the spU_VtkVolunteers stored procedure from the values in a matching parameter object and
 * writes the result and any error back into that object. Execute calls three private steps in
 * order: InitializeConnection gets a connection and a stored-procedure command, DeclareParameters
 * adds the return-value slot and one input per property, and RetrieveParameters copies the return
 * value back after ExecuteNonQuery. Execute marks the current stage in the parameter object's
 * errorSource before each step, and each helper catches its own exceptions and answers false. The
 * command is always disposed, and a connection opened here is closed when no transaction was
 * supplied.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	#region StoredProcedure
	/// <summary>
	/// Holds no per-call state: everything a call needs or produces lives in the parameter object
	/// passed to Execute, so one instance can serve calls one after another.
	/// </summary>
	[Serializable]
	public class spU_VtkVolunteers : IDisposable
	{
		// Internal fields

		private string ConnectionString = "";

		#region Dispose and Finalize

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Nothing is held here to release; Execute disposes its command and closes its own
		/// connection before returning.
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

		#endregion
		#region Private procedures

		/// <summary>
		/// Yields a configured stored-procedure command, plus the connection only when it opened
		/// one itself; on any exception both outs are null, the cause is stored on Parameters, and
		/// false is returned.
		/// </summary>
		private bool InitializeConnection(
             ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers Parameters,
             out SqlConnection SqlConnection,
             out SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string MyConnectionString;

					// The caller's string wins, then this instance's field, then the registry
					// lookup; e.g. an empty Parameters.ConnectionString with the field at "" falls
					// through to the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (ConnectionString == "")
							MyConnectionString = Information.GetConnectionStringFromRegistry();
						else
							MyConnectionString = ConnectionString;
					else
						MyConnectionString = Parameters.ConnectionString;

					// Thrown inside the try, so it ends in the general catch below: false, the
					// exception in otherException, and errorSource still
					// Err1_ConnectionInitialization.
					if (MyConnectionString == "")
						throw (new ArgumentException("The connection string cannot be empty.", "ConnectionString"));

					// Changing the stage before Open makes an unreachable server or bad
					// credentials show as Err3_ConnectionOpening instead of Err1.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(MyConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// A caller-supplied connection must already be open, and any supplied
					// transaction must belong to it, or ExecuteNonQuery throws; the null out keeps
					// Execute from closing it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Command properties setting

				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The parameter object's setter already replaced any value of 0 or less with 30.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkVolunteers";

				return true;
			}
			catch (SqlException E)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = E;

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

		private bool DeclareParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers Parameters,
            ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter sqlParameter;

				// Command parameters setting

				sqlParameter = new SqlParameter("@RETURN_VALUE",
                                                SqlDbType.Int,
                                                4);
				// The return-value slot must be in the collection before execution, because
				// RetrieveParameters looks it up by the name @RETURN_VALUE afterwards.
				sqlParameter.Direction = ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Id->Id 

				// Id->_Id 

				sqlParameter = new SqlParameter("@Id",
                                                SqlDbType.Int,
                                                4);
				// SourceColumn only binds a DataRow column when a data adapter uses the command;
				// with ExecuteNonQuery it has no effect.
				sqlParameter.SourceColumn = "Id";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Id != null)
					sqlParameter.Value = Parameters._Id;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// LastName->LastName 

				// LastName->_LastName 

				sqlParameter = new SqlParameter("@LastName",
                                                SqlDbType.VarChar,
                                                30);
				// The size caps what is sent: a 35-character last name reaches the procedure as
				// its first 30 characters.
				sqlParameter.SourceColumn = "LastName";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._LastName != null)
					sqlParameter.Value = Parameters._LastName;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// FirstName->FirstName 

				// FirstName->_FirstName 

				sqlParameter = new SqlParameter("@FirstName",
                                                SqlDbType.VarChar,
                                                30);
				sqlParameter.SourceColumn = "FirstName";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._FirstName != null)
					sqlParameter.Value = Parameters._FirstName;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// MiddleName->MiddleName 

				// MiddleName->_MiddleName 

				sqlParameter = new SqlParameter("@MiddleName",
                                                SqlDbType.VarChar,
                                                20);
				sqlParameter.SourceColumn = "MiddleName";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._MiddleName != null)
					sqlParameter.Value = Parameters._MiddleName;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// NameSuffix->NameSuffix 

				// NameSuffix->_NameSuffix 

				sqlParameter = new SqlParameter("@NameSuffix",
                                                SqlDbType.VarChar,
                                                10);
				sqlParameter.SourceColumn = "NameSuffix";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._NameSuffix != null)
					sqlParameter.Value = Parameters._NameSuffix;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// SocialSecurityNumber->SocialSecurityNumber 

				// SocialSecurityNumber->_SocialSecurityNumber 

				sqlParameter = new SqlParameter("@SocialSecurityNumber",
                                                SqlDbType.VarChar,
                                                9);
				// Only nine characters are sent; a longer string, e.g. one with separators, is cut
				// to its first nine.
				sqlParameter.SourceColumn = "SocialSecurityNumber";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._SocialSecurityNumber != null)
					sqlParameter.Value = Parameters._SocialSecurityNumber;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Sex->Sex 

				// Sex->_Sex 

				sqlParameter = new SqlParameter("@Sex",
                                                SqlDbType.VarChar,
                                                1);
				sqlParameter.SourceColumn = "Sex";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Sex != null)
					sqlParameter.Value = Parameters._Sex;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// DateOfBirth->DateOfBirth 

				// DateOfBirth->_DateOfBirth 

				sqlParameter = new SqlParameter("@DateOfBirth",
                                                SqlDbType.DateTime,
                                                16);
				// The size argument is ignored for the fixed-length DateTime type; a null
				// _DateOfBirth is sent as NULL.
				sqlParameter.SourceColumn = "DateOfBirth";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._DateOfBirth != null)
					sqlParameter.Value = Parameters._DateOfBirth;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// DateOfBirthImprecision->DateOfBirthImprecision 

				// DateOfBirthImprecision->_DateOfBirthImprecision 

				sqlParameter = new SqlParameter("@DateOfBirthImprecision",
                                                SqlDbType.VarChar,
                                                1);
				sqlParameter.SourceColumn = "DateOfBirthImprecision";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._DateOfBirthImprecision != null)
					sqlParameter.Value = Parameters._DateOfBirthImprecision;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Remarks->Remarks 

				// Remarks->_Remarks 

				sqlParameter = new SqlParameter("@Remarks",
                                                SqlDbType.VarChar,
                                                1000);
				// Remarks longer than 1000 characters are cut to the first 1000 when sent.
				sqlParameter.SourceColumn = "Remarks";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Remarks != null)
					sqlParameter.Value = Parameters._Remarks;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// IsVAEmployee->IsVAEmployee 

				// IsVAEmployee->_IsVAEmployee 

				sqlParameter = new SqlParameter("@IsVAEmployee",
                                                SqlDbType.Int,
                                                4);
				// Sent as Int, while @IsPseudoSSN below is sent as Bit, so the two flag-like
				// inputs take different value types.
				sqlParameter.SourceColumn = "IsVAEmployee";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._IsVAEmployee != null)
					sqlParameter.Value = Parameters._IsVAEmployee;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// IsPseudoSSN->IsPseudoSSN 

				// IsPseudoSSN->_IsPseudoSSN 

				sqlParameter = new SqlParameter("@IsPseudoSSN",
                                                SqlDbType.Bit,
                                                1);
				// Expects a bool value; null is sent as NULL.
				sqlParameter.SourceColumn = "IsPseudoSSN";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._IsPseudoSSN != null)
					sqlParameter.Value = Parameters._IsPseudoSSN;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// NickName->NickName 

				// NickName->_NickName 

				sqlParameter = new SqlParameter("@NickName",
                                                SqlDbType.VarChar,
                                                20);
				sqlParameter.SourceColumn = "NickName";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._NickName != null)
					sqlParameter.Value = Parameters._NickName;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// PreferredLanguageForLoginFK->PreferredLanguageForLoginFK 

				// PreferredLanguageForLoginFK->_PreferredLanguageForLoginFK 

				sqlParameter = new SqlParameter("@PreferredLanguageForLoginFK",
                                                SqlDbType.Int,
                                                4);
				sqlParameter.SourceColumn = "PreferredLanguageForLoginFK";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._PreferredLanguageForLoginFK != null)
					sqlParameter.Value = Parameters._PreferredLanguageForLoginFK;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Ver->Ver 

				// Ver->_Ver 

				sqlParameter = new SqlParameter("@Ver",
                                                SqlDbType.Int,
                                                4);
				sqlParameter.SourceColumn = "Ver";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null)
					sqlParameter.Value = Parameters._Ver;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// D0->D0 

				// D0->_D0 

				sqlParameter = new SqlParameter("@D0",
                                                SqlDbType.Int,
                                                4);
				sqlParameter.SourceColumn = "D0";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._D0 != null)
					sqlParameter.Value = Parameters._D0;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// ConsiderNull->ConsiderNull 

				// ConsiderNull->_ConsiderNull 

				sqlParameter = new SqlParameter("@ConsiderNull",
                                                SqlDbType.Bit,
                                                1);
				// No SourceColumn is set for this input, unlike the others; that only matters when
				// a data adapter runs the command.
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
					sqlParameter.Value = Parameters._ConsiderNull;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				return true;
			}
			catch (SqlException E)
			{
				Parameters.sqlException = E;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}

		/// <summary>
		/// Runs after ExecuteNonQuery, when SqlClient has filled in the procedure's integer return
		/// value; DBNull is turned into null so that _RETURN_VALUE holds either a value or null.
		/// </summary>
		private bool RetrieveParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers Parameters,
            ref SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch (SqlException E)
			{
				Parameters.sqlException = E;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}

		#endregion
		#region Public procedures

		/// <summary>
		/// Returns true only when all steps succeed. Parameters is passed by ref, and errorSource,
		/// the exceptions and the return value are written into the caller's object, which stays
		/// usable after failure.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers Parameters)
		{
			SqlConnection sqlConnection = null;
			SqlCommand sqlCommand = null;
			bool stepOk = false;

			try
			{
				// Command initialization 

				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				stepOk = InitializeConnection(ref Parameters,
                                              out sqlConnection,
                                              out sqlCommand);
				// Returning inside the try still runs the finally block, which here finds both
				// command and connection null.
				if (!stepOk) return false;

				// Parameters setting 

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				stepOk = DeclareParameters(ref Parameters,
                                           ref sqlCommand);
				if (!stepOk) return false;

				// Query execution 

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// The procedure's result set, if any, is not read; only the return value is
				// collected afterwards.
				sqlCommand.ExecuteNonQuery();

				// Parameters retrieval 

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				stepOk = RetrieveParameters(ref Parameters,
                                            ref sqlCommand);
			}
			catch (SqlException E)
			{
				// errorSource is left at the stage that was running, so a SqlException inside
				// ExecuteNonQuery stays reported as Err4_QueryExecution.
				Parameters.sqlException = E;
				stepOk = false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				stepOk = false;
				// Any non-SQL exception escaping a step overwrites the stage marker with
				// Err6_Other.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Close/dispose the objects if owned

				if (sqlCommand != null)
					sqlCommand.Dispose();

				// Only a connection opened by InitializeConnection is non-null here; it is closed
				// when no transaction was supplied and otherwise left open.
				if (Parameters.SqlTransaction == null)
					if (sqlConnection != null)
						if (sqlConnection.State == ConnectionState.Open)
							sqlConnection.Close();

				// Success replaces the last stage marker with Err0_NoError; after a failure the
				// stage marker is kept for the caller.
				if (stepOk)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return stepOk;
		}

		#endregion
	}
	#endregion
}
