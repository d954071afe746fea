/*
 * Programs loads, creates, validates and lists program records on SQL Server, building on
 * ProgramsBase, which holds the fields and the single-field rules. A new record comes from
 * AddRecord and an existing one from the id constructor. Validate runs the field checks in a fixed
 * order and stops at the first failure. It ends with CheckForDuplicates, which calls the
 * VtkProgramExistsQuery procedure once for every record and a second time for scope "L".
 * GetQuickList and GetVoluntaryPrograms are static reads that each return a DataSet holding a
 * table named ProgramsList, and SetVersion lets code in the same assembly overwrite the inherited
 * version field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.ServicesDirectory
{
	/// <summary>
	/// Each ValidateX wrapper in this class hands its arguments unchanged to the ProgramsBase
	/// method of the same name and returns that status as is; the logic of its own lies in the
	/// validation order and the duplicate check.
	/// </summary>
	public class Programs : ProgramsBase
	{
        //************************************************************
        //
        // Constructor for used when the ID is known
        //
        //************************************************************
		public Programs(int id,  Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(id, appCon) {}

        //************************************************************
        //
        // Private constructor used to create new object
        //
        //************************************************************
        
        #region Constructor & AddRecord
        /// <summary>
        /// Private constructor used to create new object
        /// </summary>
        /// <param name="appCon"></param>
        private Programs(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(appCon) {}

        //************************************************************
        //
        // Static method used to create new object
        //
        //************************************************************

        /// <summary>
        /// Create new object
        /// </summary>
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static Programs AddRecord(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // return new object
            Programs programs = new Programs(appCon);
            // The constructor used here is private, so AddRecord is the only way to get an
            // instance without an id; the base's FillDataNew runs on it before the caller receives
            // it.
            programs.FillDataNew();
            return programs;
        }
        #endregion
        //************************************************************
        //
        // Validate()
        //
        //************************************************************
        #region Validate
        /// <summary>
        /// Validate all properties in the object
        /// </summary>
        /// <returns></returns>
		public override Welneria.Vtk.Kernel.Common.ReturnStatus Validate() 
		{ 
			// returnStatus is an inherited field reused across calls, so it is cleared first; each
			// check below runs only if Status reads Valid and then replaces the field, so after
			// the first InValid result no later check runs and that result is returned.
			returnStatus.Clear();
            // validate all properties
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateCode(Code, Scope);
            // This check runs only if the code check above passed; ValidateCode also receives
            // Scope, so a code is judged against a scope that ValidateScope has not checked yet.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateProgramName(ProgramName);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateScope(Scope);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateInstitutionId(InstitutionId, appCon);
            // The duplicate check runs last and is the only step that opens its own connection
            // instead of using appCon; the record's own ID goes to the procedure as @ProgramId.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = CheckForDuplicates(ID, ProgramName, Code, Scope, InstitutionId);

            return returnStatus;
		}
        #endregion
        //******************************************************
        //
        //      CheckForDuplicates - static validate
        //
        //******************************************************
        #region CheckForDuplicates
        /// <summary>
        /// Check for duplicates
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="ProgramName"></param>
        /// <param name="Code"></param>
        /// <param name="Scope"></param>
        /// <param name="InstitutionId"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus CheckForDuplicates(int ID, string ProgramName, int Code, string Scope,
            int InstitutionId)
        {
            // The connection string comes from the static
            // ApplicationConnection.GetConnectionString, not from an instance, so this check can
            // run without a loaded object.
            SqlConnection conn = new SqlConnection(Welneria.Vtk.Kernel.Common.ApplicationConnection.GetConnectionString());
            // Both passes call the same stored procedure with the same seven parameters; only the
            // @Scope value differs.
            SqlCommand cmd = new SqlCommand("VtkProgramExistsQuery", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramProgramName = cmd.Parameters.Add("@ProgramName", SqlDbType.VarChar, 30);
            paramProgramName.Direction = ParameterDirection.Input;
            paramProgramName.Value = ProgramName;

            SqlParameter paramCode = cmd.Parameters.Add("@Code", SqlDbType.Int);
            paramCode.Direction = ParameterDirection.Input;
            paramCode.Value = Code;

            SqlParameter paramScope = cmd.Parameters.Add("@Scope", SqlDbType.VarChar, 1);
            paramScope.Direction = ParameterDirection.Input;
            // The first pass sends "N" whatever Scope is, so every record is first checked against
            // scope "N"; the Scope argument only picks the message text and decides whether the
            // second pass runs.
            paramScope.Value = "N";

            SqlParameter paramInstId = cmd.Parameters.Add("@InstitutionFK", SqlDbType.Int);
            paramInstId.Direction = ParameterDirection.Input;
            paramInstId.Value = InstitutionId;

            SqlParameter paramProgramId = cmd.Parameters.Add("@ProgramId", SqlDbType.Int);
            paramProgramId.Direction = ParameterDirection.Input;
            // @ProgramId carries the caller's ID unchanged; for a new record it is whatever ID the
            // base holds.
            paramProgramId.Value = ID;

            // Both flags come back as VarChar(30) output values and are read below through
            // Convert.ToByte, so the procedure must return text that parses as a byte, such as "0"
            // or "1".
            SqlParameter paramProgramNameExisting = cmd.Parameters.Add("@IsProgramNameExisting", SqlDbType.VarChar, 30);
            paramProgramNameExisting.Direction = ParameterDirection.Output;

            SqlParameter paramCodeNameExisting = cmd.Parameters.Add("@IsCodeExisting", SqlDbType.VarChar, 30);
            paramCodeNameExisting.Direction = ParameterDirection.Output;

            // Added with direction ReturnValue, so it receives the procedure's return code; the
            // name is not sent to the server.
            SqlParameter paramReturnStatus = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
            paramReturnStatus.Direction = ParameterDirection.ReturnValue;

            conn.Open();
            // ExecuteNonQuery is enough because every result comes back through the output and
            // return parameters, which hold values only after the call completes.
            cmd.ExecuteNonQuery();

            byte isProgramNameExisting = Convert.ToByte(cmd.Parameters["@IsProgramNameExisting"].Value);
            byte isCodeExisting = Convert.ToByte(cmd.Parameters["@IsCodeExisting"].Value);
            byte returnStatus = Convert.ToByte(cmd.Parameters["RETURN_STATUS"].Value);

            conn.Close();

            // A fresh ReturnStatus is built here. The branches below set it to InValid; if none of
            // them applies, its Status stays as the constructor leaves it, and the check after the
            // branches compares that Status with Valid.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = new Welneria.Vtk.Kernel.Common.ReturnStatus();
            rs.ClassName = "Programs";

            // Only one problem is reported per call: a nonzero return code wins over both flags,
            // and a taken name wins over a taken code. For example, return code 0, name flag 0 and
            // code flag 1 leads to the Code branch.
            if (Convert.ToBoolean(returnStatus))
            {
                rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                rs.ErrorText = "An Error accured checking for duplicate ProgramNames and Codes.";
            }
            else if (Convert.ToBoolean(isProgramNameExisting))
            {
                rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                rs.PropertyName = "ProgramName";
                // With Scope "N" the message is a plain duplicate notice; any other scope gets the
                // message that a local name may not repeat a national one.
                if (Scope == "N")
                    rs.ErrorText = "'ProgramName'(" + ProgramName + ") already exists, please enter another value.";
                else
                    rs.ErrorText = "Local Sites can't duplicate a 'ProgramName'(" + ProgramName + ") which already exists Nationally, please enter another value.";
            }
            else if (Convert.ToBoolean(isCodeExisting))
            {
                rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                rs.PropertyName = "Code";
                // With Scope "L", a code found in the "N" pass gets the message about the local
                // code range; for a scope other than "N" or "L", only Status and PropertyName are
                // set.
                if (Scope == "N")
                    rs.ErrorText = "'Code'(" + Code + ") already exists, please enter another value.";
                else if ( Scope == "L")
                    rs.ErrorText = "This code is out of the 001 - 099 range for Local Site Codes. Please enter another value within the specified range.";
            }            

            // The second pass runs only when the first pass found nothing and Scope is exactly
            // "L". Example: Scope "L" with a name and code that are free in the "N" pass are then
            // checked again with @Scope "L".
            if (rs.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid && Scope == "L")
            {

                conn = new SqlConnection(Welneria.Vtk.Kernel.Common.ApplicationConnection.GetConnectionString());
                cmd = new SqlCommand("VtkProgramExistsQuery", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                paramProgramName = cmd.Parameters.Add("@ProgramName", SqlDbType.VarChar, 30);
                paramProgramName.Direction = ParameterDirection.Input;
                paramProgramName.Value = ProgramName;

                paramCode = cmd.Parameters.Add("@Code", SqlDbType.Int);
                paramCode.Direction = ParameterDirection.Input;
                paramCode.Value = Code;

                paramScope = cmd.Parameters.Add("@Scope", SqlDbType.VarChar, 1);
                paramScope.Direction = ParameterDirection.Input;
                // This is the only input that differs from the first pass.
                paramScope.Value = "L";

                paramInstId = cmd.Parameters.Add("@InstitutionFK", SqlDbType.Int);
                paramInstId.Direction = ParameterDirection.Input;
                paramInstId.Value = InstitutionId;

                paramProgramId = cmd.Parameters.Add("@ProgramId", SqlDbType.Int);
                paramProgramId.Direction = ParameterDirection.Input;
                paramProgramId.Value = ID;

                paramProgramNameExisting = cmd.Parameters.Add("@IsProgramNameExisting", SqlDbType.VarChar, 30);
                paramProgramNameExisting.Direction = ParameterDirection.Output;

                paramCodeNameExisting = cmd.Parameters.Add("@IsCodeExisting", SqlDbType.VarChar, 30);
                paramCodeNameExisting.Direction = ParameterDirection.Output;

                paramReturnStatus = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
                paramReturnStatus.Direction = ParameterDirection.ReturnValue;

                conn.Open();
                cmd.ExecuteNonQuery();

                isProgramNameExisting = Convert.ToByte(cmd.Parameters["@IsProgramNameExisting"].Value);
                isCodeExisting = Convert.ToByte(cmd.Parameters["@IsCodeExisting"].Value);
                returnStatus = Convert.ToByte(cmd.Parameters["RETURN_STATUS"].Value);

                conn.Close();

                // rs is replaced rather than updated, so the "L" pass alone decides the outcome;
                // the first pass was already clean, so nothing is lost.
                rs = new Welneria.Vtk.Kernel.Common.ReturnStatus();
                rs.ClassName = "Programs";

                // The precedence is the same as in the first pass (return code, then name, then
                // code), with messages that say the clash is local.
                if (Convert.ToBoolean(returnStatus))
                {
                    rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                    rs.ErrorText = "An Error accured checking for duplicate ProgramNames and Codes.";
                }
                else if (Convert.ToBoolean(isProgramNameExisting))
                {
                    rs.ErrorText = "'ProgramName'(" + ProgramName + ") already exists Locally, please enter another value.";
                    rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                    rs.PropertyName = "ProgramName";
                }
                else if (Convert.ToBoolean(isCodeExisting))
                {
                    rs.ErrorText = "'Code'(" + Code + ") already exists Locally, please enter another value.";
                    rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.InValid;
                    rs.PropertyName = "Code";
                }
            }
            // The result is the first-pass status, or the second-pass status when the record has
            // scope "L" and the first pass was clean.
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateCode - static validate
        //
        //******************************************************
        #region ValidateCode
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="Scope"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateCode(int value, string Scope)
		{
			// Being public and static, the wrapper lets a caller check a single value without
			// loading a record; the scope is passed along because the base rule takes it too.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ProgramsBase.ValidateCode(value, Scope);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateProgramName - static validate
        //
        //******************************************************
        #region ValidateProgramName
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateProgramName(string value)
		{
			// This is a direct pass-through to the ProgramsBase rule for names.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ProgramsBase.ValidateProgramName(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateScope - static validate
        //
        //******************************************************
        #region ValidateScope
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateScope(string value)
		{
			// This is a direct pass-through to the ProgramsBase rule for scope values.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ProgramsBase.ValidateScope(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateInstitutionId - static validate
        //
        //******************************************************
        #region ValidateInstitutionId
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateInstitutionId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			// appCon is passed along because the base rule for institution ids takes a connection.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ProgramsBase.ValidateInstitutionId(value, appCon);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      Get QuickList
        //
        //******************************************************
        #region GetQuickList
        /// <summary>
        /// Retrieves a quick list of given values
        /// </summary>
        /// <param name="idValue"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static DataSet GetQuickList(int idValue, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // The table name from ProgramsMsSqlSrv.tableName is concatenated into the text, while
            // the id goes in as the @Id parameter. Columns are aliased to property names, so
            // InstitutionFK comes back as InstitutionId and Ver as Version.
            string stmt =
                "Select Id As ID, Code As Code, ProgramName As ProgramName, Scope As Scope, InstitutionFK As InstitutionId, Ver As Version FROM  " + ProgramsMsSqlSrv.tableName + 
                " WHERE Id = @Id ";

            // The adapter gets a connection string, not an open connection, so Fill opens and
            // closes its own connection.
            SqlDataAdapter da = new SqlDataAdapter(stmt, appCon.ConnectString);
            da.SelectCommand.Parameters.AddWithValue("@Id", idValue);
            DataSet ds = new DataSet();

            // Get DataSet from Adapter
            da.Fill(ds, "ProgramsList");
            // Disposing the adapter leaves the filled DataSet usable; when no row matches,
            // ProgramsList is an empty table.
            da.Dispose();

            return ds;
        }
        #endregion
        //******************************************************
        //
        //      GetVoluntaryPrograms
        //
        //******************************************************
        #region GetVoluntaryPrograms
        /// <summary>
        /// Retrieves a quick list for VoluntaryPrograms
        /// </summary>
        /// <param name="InstitutionId">The current institutionId</param>        
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static DataSet GetVoluntaryPrograms(int InstitutionId, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // The stored procedure is named in plain command text followed by @InstitutionId, so
            // SQL Server runs it as an execute call with the added parameter as its argument.
            string stmt = "VtkVoluntaryProgramsQuery @InstitutionId";
            SqlDataAdapter da = new SqlDataAdapter(stmt, appCon.ConnectString);
            da.SelectCommand.Parameters.AddWithValue("@InstitutionId", InstitutionId);
            // The rows land in a table named ProgramsList, the same name GetQuickList uses, so
            // callers read both results the same way.
            DataSet ds = new DataSet();

            // Get DataSet from Adapter
            da.Fill(ds, "ProgramsList");
            da.Dispose();

            return ds;
        }
        #endregion
		//******************************************************
		//
		//      SetVersion ()
		//
		//******************************************************
		#region Internal - SetVersion ()
		internal void SetVersion(int version)
		{      
			// The inherited version field is overwritten directly, with no check; internal limits
			// callers to this assembly.
			this.version = version;
		}
		#endregion

    }	// End of class
}	// End of namespace
