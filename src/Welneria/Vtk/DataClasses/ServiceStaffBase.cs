using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    /// <summary>
    /// ServiceStaff Base/Generated Class
    ///
    /// </summary>
    public abstract class ServiceStaffBase : EntityBase
    {
        protected internal int id;
        protected internal int userId;
        protected internal int institutionId;
        protected internal int reportOrder;
        protected internal bool isChief;
        protected internal bool isVISNLiaison;
        protected internal int programId;
        protected internal string comment;
        protected internal int version;

        #region Properties

        public int ID
        {
            get { return this.id; }
            // Every setter marks the entity changed, even when the value is the same. Save writes
            // only when this flag is set.
            set { this.isChanged = true; this.id = value; }
        }

        public int UserId
        {
            get { return this.userId; }
            set { this.isChanged = true; this.userId = value; }
        }

        public int InstitutionId
        {
            get { return this.institutionId; }
            set { this.isChanged = true; this.institutionId = value; }
        }

        public int ReportOrder
        {
            get { return this.reportOrder; }
            set { this.isChanged = true; this.reportOrder = value; }
        }

        public bool IsChief
        {
            get { return this.isChief; }
            set { this.isChanged = true; this.isChief = value; }
        }

        public bool IsVISNLiaison
        {
            get { return this.isVISNLiaison; }
            set { this.isChanged = true; this.isVISNLiaison = value; }
        }

        public int ProgramId
        {
            get { return this.programId; }
            set { this.isChanged = true; this.programId = value; }
        }

        public string Comment
        {
            get { return this.comment; }
            set { this.isChanged = true; this.comment = value; }
        }

        /// <summary>
        /// Version is read-only from outside.
        /// </summary>
        public int Version
        { get { return this.version; } }

        #endregion

        #region Constructors

        protected ServiceStaffBase(ApplicationConnection appCon) : base(appCon) { }

        protected ServiceStaffBase(int id, ApplicationConnection appCon) : base(appCon)
        { this.FillData(id); }

        /// <summary>
        /// FillCommon sets id and creates the data service before Populate reads the row.
        /// </summary>
        protected ServiceStaffBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
        {
            // The row must contain an "Id" column holding a boxed int, or the cast throws.
            this.FillCommon((int)dr["Id"]);
            this.Populate(dr);
        }

        #endregion

        // Methods
        protected void FillDataNew()
        {
            // int.MinValue means "no value entered". Validators reject it for required fields;
            // ProgramId accepts it.
            this.FillCommon(0);
            this.isNew = true;
            this.userId = int.MinValue;
            this.institutionId = int.MinValue;
            this.reportOrder = int.MinValue;
            this.isChief = false;
            this.isVISNLiaison = false;
            this.programId = int.MinValue;
            this.comment = string.Empty;

            // Version has no setter, so this is the only place in this class that assigns it.
            this.version = 1;
        }

        private void FillData(int id)
        {
            this.FillCommon(id);
            this.Refresh();
        }
        /// <summary>
        /// dataSrv is created only here. An entity built with the appCon-only constructor needs
        /// FillDataNew before Save or Dispose can use it.
        /// </summary>
        private void FillCommon(int id)
        {
            this.id = id;
            this.allowDelete = true;
            this.allowUnDelete = true;
            this.dataSrv = new ServiceStaffMsSqlSrv(this);
        }

        /// <summary>
        /// Disposing releases only the data service. The entity itself holds no other resources
        /// here.
        /// </summary>
        public override void Dispose()
        { this.dataSrv.Dispose(); }

        /// <summary>
        /// Validation check for UserId
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateUserId(int value, ApplicationConnection appCon)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "UserId";

            // Each check runs only while no earlier check has set a status, so only the first
            // failure is reported.
            if ((msg.Status == 0) && (value == int.MinValue))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "'UserId' is a required. No value is entered.";
            }
            // The existence lookup happens only when the connection asks for foreign key checks. A
            // missing value never reaches it.
            if ((msg.Status == 0) && (appCon.DoForeignKeyChecks))
            {
                // Foreign Key
                if (!UserBase.DoesExist(value))
                {
                    msg.Status = ReturnStatusIndicator.Invalid;
                    msg.ErrorText = "'UserId' is not valid. (" + value + ")";
                }
            }
            return msg;
        }
        /// <summary>
        /// Validation check for InstitutionId
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "InstitutionId";

            if ((msg.Status == 0) && (value == int.MinValue))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "'InstitutionId' is a required. No value is entered.";
            }
            if ((msg.Status == 0) && (appCon.DoForeignKeyChecks))
            {

                // Foreign Key
                if (!ServicesBase.DoesExist(value))
                {
                    msg.Status = ReturnStatusIndicator.Invalid;
                    msg.ErrorText = "'InstitutionId' is not valid. (" + value + ")";
                }
            }
            return msg;
        }
        /// <summary>
        /// Validation check for ReportOrder
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateReportOrder(int value)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "ReportOrder";

            if ((msg.Status == 0) && (value == int.MinValue))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "'ReportOrder' is a required. No value is entered.";
            }
            return msg;
        }
        /// <summary>
        /// Validation check for IsChief
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateIsChief(int InstitutionId, int UserId, bool value)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "IsChief";

            // Only a proposed true needs the database check; clearing the flag never conflicts
            // with another chief.
            if (value == false)
                return msg;

            // No other chiefs can be set for the same service.
            // Querying the database for rules validation. Other approach can be
            // handled with business objects
            string connString = ApplicationConnection.GetConnectionString();
            SqlConnection dataConn = new SqlConnection(connString);

            SqlCommand dataCommand = new SqlCommand("VtkChiefExists", dataConn);
            dataCommand.CommandType = CommandType.StoredProcedure;

            // Explicit parameters to prevent sql injections
            SqlParameter param;

            param = dataCommand.Parameters.Add("@InstitutionFK", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = InstitutionId;

            param = dataCommand.Parameters.Add("@UserFK", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = UserId;

            param = dataCommand.Parameters.Add("@IsChiefThere", SqlDbType.Int);
            param.Direction = ParameterDirection.Output;

            param = dataCommand.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
            param.Direction = ParameterDirection.ReturnValue;

            // The connection is opened only after all four parameters are declared. The output and
            // return values are read back after ExecuteNonQuery and before Close.
            dataConn.Open();

            dataCommand.ExecuteNonQuery();

            Byte isChiefThere = Convert.ToByte(dataCommand.Parameters["@IsChiefThere"].Value);
            Byte returnStatus = Convert.ToByte(dataCommand.Parameters["RETURN_STATUS"].Value);

            dataConn.Close();

            // A nonzero return value from the procedure is checked before the output flag. That
            // way a failed lookup is reported as an error and not read as "no chief exists".
            if(Convert.ToBoolean(returnStatus))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "An Error accured validating Existing Chiefs.";
                return msg;
            }

            // Any nonzero @IsChiefThere rejects the change, so only one chief per institution can
            // be set through this check.
            if(Convert.ToBoolean(isChiefThere))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "A Chief already exists for this Institution. Please remove the Existing Chief before setting another.";
                return msg;
            }
            else 
                return msg;
        }

        /// <summary>
        /// Validation check for IsVISNLiaison
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateIsVISNLiaison(bool value)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "IsVISNLiaison";

            if (value == false)
                return msg;

            return msg;
        }
        /// <summary>
        /// Validation check for ProgramId
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateProgramId(int value, ApplicationConnection appCon)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "ProgramId";

            // ProgramId is optional. The sentinel passes and skips the foreign key lookup
            // entirely.
            if (value == int.MinValue)
                return msg;
            if ((msg.Status == 0) && (appCon.DoForeignKeyChecks))
            {

                // Foreign Key
                if (!SupervisedProgramsBase.DoesExist(value))
                {
                    msg.Status = ReturnStatusIndicator.Invalid;
                    msg.ErrorText = "'ProgramId' is not valid. (" + value + ")";
                }
            }
            return msg;
        }
        /// <summary>
        /// Validation check for Comment
        ///
        /// </summary>
        /// <param name="value">Propsed value</param>
        /// <returns>An object with information about the validity of proposed change.</returns>
        protected static ReturnStatus ValidateComment(string value)
        {
            ReturnStatus msg = new ReturnStatus();
            msg.ClassName = "ServiceStaff";
            msg.PropertyName = "Comment";

            // An empty comment is always valid. A 251-character comment fails; exactly 250 passes.
            if (value == string.Empty)
                return msg;

            if ((msg.Status == 0) && (value.Length > 250))
            {
                msg.Status = ReturnStatusIndicator.Invalid;
                msg.ErrorText = "'Comment' length (" + value.Length + ") is greater than 250 characters.";
            }

            return msg;
        }

        public override ReturnStatus Save()
        {
            // A deleted entity is removed without validation and without checking isChanged. The
            // returnStatus returned is whatever it already held.
            if (this.isDeleted) //Checks for deletion status
            {
                this.dataSrv.Delete();
                return this.returnStatus;
            }

            // With BypassValidation, the previous status is cleared rather than kept. A stale
            // error therefore cannot block this save.
            if (this.appCon.BypassValidation) //Checks if the appCon.BypassValidation is set to True
                this.returnStatus.Clear();
            else //If the appCon.BypassValidation is set to False
                this.returnStatus = this.Validate();

            // An invalid result throws instead of returning. Callers only ever receive a valid
            // status from a non-delete save.
            if (this.returnStatus.Status != ReturnStatusIndicator.Valid) // Vlidation
                throw new WelneriaValidationException(this.returnStatus.ErrorText, this.returnStatus.ClassName, this.returnStatus.PropertyName);

            if (this.isChanged) // Checks to see if anything in this entity was changed
            {
                if (this.isNew)
                {
                    // Insert supplies the new key. isNew is cleared right after so that a later
                    // save updates this row instead of inserting it again.
                    this.id  = this.dataSrv.Insert();
                    this.isNew = false;
                }
                else
                    this.dataSrv.Update();

                // isChanged is cleared before Refresh. Values loaded by the refresh do not mark
                // the entity as changed again.
                this.isChanged = false;
                this.Refresh();
            }

            return this.returnStatus;

        }

        /// <summary>
        /// Does a ServiceStaff record exist?
        /// Return True if it exists and False if not.
        /// </summary>
        /// <param name="idValue">Search Critera</param>
        public static bool DoesExist(int idValue)
        { return ServiceStaffMsSqlSrv.DoesExist(idValue); }

        /// <summary>
        /// The plain string form is the ID alone, for example "42".
        /// </summary>
        public override string ToString()
        { return this.id.ToString(); }

        /// <summary>
        /// ToString() is overriden and it takes in a string indicating which field to render.
        ///
        /// ServiceStaffBase: "ID" = ID.ToString()
        /// ServiceStaffBase: "UserId" = UserId.ToString()
        /// ServiceStaffBase: "InstitutionId" = InstitutionId.ToString()
        /// ServiceStaffBase: "ReportOrder" = ReportOrder.ToString()
        /// ServiceStaffBase: "IsChief" = IsChief.ToString()
        /// ServiceStaffBase: "IsVISNLiaison" = IsVISNLiaison.ToString()
        /// ServiceStaffBase: "ProgramId" = ProgramId.ToString()
        /// ServiceStaffBase: "Comment" = Comment.ToString()
        /// ServiceStaffBase: "Version" = Version.ToString()
        ///
        /// If 'prop' is not one of the above, then ToString() is returned.
        /// </summary>
        /// <param name="prop">Property name, e.g. "ID", "Comment"</param>
        /// <returns>string of class property</returns>
        public virtual string ToString(string prop)
        {
            // Matching is exact and case-sensitive. An unknown name, such as "id", falls back to
            // ToString() and yields the ID.
            if (prop == "ID")
                return this.id.ToString();

            else if (prop == "UserId")
                return this.userId.ToString();

            else if (prop == "InstitutionId")
                return this.institutionId.ToString();

            else if (prop == "ReportOrder")
                return this.reportOrder.ToString();

            else if (prop == "IsChief")
                return this.isChief.ToString();

            else if (prop == "IsVISNLiaison")
                return this.isVISNLiaison.ToString();

            else if (prop == "ProgramId")
                return this.programId.ToString();

            else if (prop == "Comment")
                return this.comment.ToString();

            else if (prop == "Version")
                return this.version.ToString();

            else
                return this.ToString();
        }
    }
}
