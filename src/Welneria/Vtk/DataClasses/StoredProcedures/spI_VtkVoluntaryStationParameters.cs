/*
 * Runs the spI_VtkVoluntaryStationParameters stored procedure using the values held in the
 * matching parameter class. Execute obtains a command, adds the return value and twenty input
 * parameters, calls ExecuteNonQuery and copies only the return value back. Each step reports
 * failure by storing the caught exception on the parameter object and returning false rather than
 * throwing. errorSource is moved forward before each step, so a failed call names the step it
 * stopped in. Connections opened here are closed afterwards unless a transaction is set, and a
 * connection supplied by the caller is left as it is.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Holds no connection between calls; each Execute opens and closes its own unless the caller
	/// supplies one, so Dispose has nothing to release.
	/// </summary>
	[Serializable()]
	public class spI_VtkVoluntaryStationParameters : IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
			}
		}

		#region "Constructors"
		/// <summary>
		/// Middle choice in the connection string order; it is tried only when the parameter
		/// object's ConnectionString is null or empty.
		/// </summary>
		private string ConnectionString = "";
		#endregion


		/// <summary>
		/// Dispose(false) does no work, as the Disposing branch is empty too.
		/// </summary>
		protected void Finalize()
		{
			Dispose(false); 
		}

		/// <summary>
		/// On success the out SqlConnection is non-null only if this method opened it; on any
		/// failure both outs are null and the exception is stored on Parameters.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryStationParameters Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				// check the parameters
				if(Parameters.SqlConnection == null)
				{
					string tConnectionString;

					// Example: with Parameters.ConnectionString empty and the field empty, the
					// registry is read; a non-empty Parameters.ConnectionString wins over both.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						if(ConnectionString == "")
							tConnectionString = Information.GetConnectionStringFromRegistry();
						else
							tConnectionString = ConnectionString;
					}
					else
						tConnectionString = Parameters.ConnectionString;

					// A registry lookup that yields an empty string ends here with an
					// ArgumentException, caught below as otherException while errorSource is still
					// Err1_ConnectionInitialization.
					if(tConnectionString == "")
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");

					// Placed after the string checks so only a failing Open or CreateCommand is
					// tagged Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(tConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// The caller owns this connection, so it is not returned, and Execute
					// therefore never closes it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				// CommandType.StoredProcedure makes the text a procedure name, matching the
				// StoredProcedure property of the parameter class.
				SqlCommand.CommandText = "spI_VtkVoluntaryStationParameters";

				return true;
			}
			catch(SqlException SqlException)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.otherException = Exception;
				return false;
			}
		}

		/// <summary>
		/// Builds the parameter list once per call on a fresh command, with one rule for every
		/// input: a null property is sent as DBNull and marked nullable, and any other object is
		/// passed unchanged for SqlClient to convert when the command runs.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryStationParameters Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter tParameter;

				// The return value slot must exist before execution so that RetrieveParameters can
				// find it by name afterwards.
				tParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				tParameter.Direction = ParameterDirection.ReturnValue;
				tParameter.IsNullable = true;
				tParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(tParameter);

				tParameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				tParameter.SourceColumn = "InstitutionFK";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._InstitutionFK != null)
				{
					tParameter.Value = Parameters._InstitutionFK;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// VarChar with size 240; Size caps the text sent for an input string, so longer
				// text is cut to 240 characters.
				tParameter = new SqlParameter("@IntroductoryText", SqlDbType.VarChar, 240);
				tParameter.SourceColumn = "IntroductoryText";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IntroductoryText != null)
				{
					tParameter.Value = Parameters._IntroductoryText;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// Bit parameters such as this one and the meal-day flags need a value SqlClient
				// can convert to bit.
				tParameter = new SqlParameter("@IsRequireAlternateLanguage", SqlDbType.Bit, 1);
				tParameter.SourceColumn = "IsRequireAlternateLanguage";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsRequireAlternateLanguage != null)
				{
					tParameter.Value = Parameters._IsRequireAlternateLanguage;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@DefaultLanguageFK", SqlDbType.Int, 4);
				tParameter.SourceColumn = "DefaultLanguageFK";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._DefaultLanguageFK != null)
				{
					tParameter.Value = Parameters._DefaultLanguageFK;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@AlternateLanguageFK", SqlDbType.Int, 4);
				tParameter.SourceColumn = "AlternateLanguageFK";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._AlternateLanguageFK != null)
				{
					tParameter.Value = Parameters._AlternateLanguageFK;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@NumberOfMeals", SqlDbType.Int, 4);
				tParameter.SourceColumn = "NumberOfMeals";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._NumberOfMeals != null)
				{
					tParameter.Value = Parameters._NumberOfMeals;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// Size 1, so only one character of the value is sent.
				tParameter = new SqlParameter("@MealAuthorization", SqlDbType.VarChar, 1);
				tParameter.SourceColumn = "MealAuthorization";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._MealAuthorization != null)
				{
					tParameter.Value = Parameters._MealAuthorization;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@IsSaturdayMeal", SqlDbType.Bit, 1);
				tParameter.SourceColumn = "IsSaturdayMeal";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsSaturdayMeal != null)
				{
					tParameter.Value = Parameters._IsSaturdayMeal;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@IsSundayMeal", SqlDbType.Bit, 1);
				tParameter.SourceColumn = "IsSundayMeal";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsSundayMeal != null)
				{
					tParameter.Value = Parameters._IsSundayMeal;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@IsHolidayMeal", SqlDbType.Bit, 1);
				tParameter.SourceColumn = "IsHolidayMeal";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsHolidayMeal != null)
				{
					tParameter.Value = Parameters._IsHolidayMeal;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// MealPrice and ValueAmount go as SQL money, which SqlClient fills from a value
				// convertible to decimal.
				tParameter = new SqlParameter("@MealPrice", SqlDbType.Money, 21);
				tParameter.SourceColumn = "MealPrice";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._MealPrice != null)
				{
					tParameter.Value = Parameters._MealPrice;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@DurationForMeal1", SqlDbType.Int, 4);
				tParameter.SourceColumn = "DurationForMeal1";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._DurationForMeal1 != null)
				{
					tParameter.Value = Parameters._DurationForMeal1;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// Cut-off times are VarChar of size 4, so at most four characters reach the
				// procedure.
				tParameter = new SqlParameter("@CutOffTimeForMeal1", SqlDbType.VarChar, 4);
				tParameter.SourceColumn = "CutOffTimeForMeal1";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._CutOffTimeForMeal1 != null)
				{
					tParameter.Value = Parameters._CutOffTimeForMeal1;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@DurationForMeal2", SqlDbType.Int, 4);
				tParameter.SourceColumn = "DurationForMeal2";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._DurationForMeal2 != null)
				{
					tParameter.Value = Parameters._DurationForMeal2;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@CutOffTimeForMeal2", SqlDbType.VarChar, 4);
				tParameter.SourceColumn = "CutOffTimeForMeal2";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._CutOffTimeForMeal2 != null)
				{
					tParameter.Value = Parameters._CutOffTimeForMeal2;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// Both signature lines are limited to 50 characters by Size.
				tParameter = new SqlParameter("@VoluntarySignatureLine", SqlDbType.VarChar, 50);
				tParameter.SourceColumn = "VoluntarySignatureLine";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._VoluntarySignatureLine != null)
				{
					tParameter.Value = Parameters._VoluntarySignatureLine;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@DirectorSignatureLine", SqlDbType.VarChar, 50);
				tParameter.SourceColumn = "DirectorSignatureLine";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._DirectorSignatureLine != null)
				{
					tParameter.Value = Parameters._DirectorSignatureLine;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@ValueAmount", SqlDbType.Money, 21);
				tParameter.SourceColumn = "ValueAmount";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._ValueAmount != null)
				{
					tParameter.Value = Parameters._ValueAmount;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				tParameter = new SqlParameter("@IsVALetterHead", SqlDbType.Bit, 1);
				tParameter.SourceColumn = "IsVALetterHead";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._IsVALetterHead != null)
				{
					tParameter.Value = Parameters._IsVALetterHead;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);
				// Ver is input only, so RetrieveParameters leaves _Ver as the caller set it.
				tParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				tParameter.SourceColumn = "Ver";
				tParameter.Direction = ParameterDirection.Input;

				if(Parameters._Ver != null)
				{
					tParameter.Value = Parameters._Ver;
				}
				else
				{
					tParameter.IsNullable = true;
					tParameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(tParameter);

				return true;
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryStationParameters Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}
		
		/// <summary>
		/// Returns true only if every step succeeded; on false, ErrorSource together with
		/// SqlException or OtherException says where and why.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryStationParameters Parameters)
		{
			SqlConnection tSqlConnection = null;
			SqlCommand tSqlCommand = null;
			bool tRetValue = false;

			try
			{
				// Each errorSource assignment before a step is what a failed call leaves behind.
				// For example, a timeout raised by ExecuteNonQuery as a SqlException leaves
				// Err4_QueryExecution, while a non-SQL exception, such as a failed value
				// conversion, is relabelled Err6_Other.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				tRetValue = InitializeConnection(ref Parameters, out tSqlConnection, out tSqlCommand);
				
				if(!tRetValue)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				tRetValue = DeclareParameters(ref Parameters, ref tSqlCommand);
				
				if(!tRetValue)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				tSqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				tRetValue = RetrieveParameters(ref Parameters, ref tSqlCommand);
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				tRetValue = false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				tRetValue = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// The command is disposed whenever one was created.
				if (tSqlCommand != null)
					tSqlCommand.Dispose();

				// A transaction keeps even a self-opened connection open after the call.
				if(Parameters.SqlTransaction == null)
				{
					if(tSqlConnection != null)
					if(tSqlConnection.State == ConnectionState.Open)
					tSqlConnection.Close();
				}

				// On failure errorSource keeps the stage label set before the step that failed.
				if(tRetValue)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return tRetValue;
		}
	}
}
