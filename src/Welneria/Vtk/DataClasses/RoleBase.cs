/*
 * Exposes role records read-only: both constructors take the application connection, build a
 * RoleMsSqlSrv, and load values either by id through Refresh or from a row through Populate. There
 * are no setters, no Save override and no constructor for a new role, so instances are only
 * loaded, looked up with DoesExist and formatted.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    
    public abstract class RoleBase : EntityBase
    {
        #region Fields

        #region Primitives
        protected internal int id;
        protected internal string roleName;
        protected internal string description;
        protected internal int version;
        #endregion

        #endregion

        #region Properties
        #region Primitives
        public int ID
        {
            get { return id; }
        }
        public string RoleName
        {
            get { return roleName; }
        }
        public string Description
        {
            get { return description; }
        }
        public int Version
        {
            get { return version; }
        }
        #endregion

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Passes appCon to the base before FillData runs, so the connection is in place when the
        /// data service is built from this entity.
        /// </summary>
        protected RoleBase(int id, ApplicationConnection appCon) : base(appCon)
        {
            FillData(id);
        }
        protected RoleBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
        {
            // The row must carry a non-null integer "Id"; the cast throws otherwise.
            FillCommon((int)dr["Id"]);
            Populate(dr);
        }
        private void FillData(int id)
        {
            FillCommon(id);
            Refresh();
        }
        private void FillCommon(int id)
        {
            this.id = id;
            dataSrv = new RoleMsSqlSrv(this);
        }
        #region IDisposable
        /// <summary>
        /// Disposes only the data service, which FillCommon always creates.
        /// </summary>
        public override void Dispose()
        {
            dataSrv.Dispose();
        }
        #endregion

        #endregion
        #region Methods
        #region EntityDataSrv specific
        #region Static EntityDataSrv specific
        public static bool DoesExist(int idValue)
        {
            return RoleMsSqlSrv.DoesExist(idValue);
        }
        #endregion Static EntityDataSrv specific
        #endregion EntityDataSrv specific
        #region Translation
        public override string ToString()
        {
            return id.ToString();
        }
        /// <summary>
        /// Unknown property names fall back to the id.
        /// </summary>
        public virtual string ToString(string prop)
        {
            if (prop == "ID")
                return id.ToString();
            else if (prop == "RoleName")
                return roleName.ToString();
            else if (prop == "Description")
                return description.ToString();
            else if (prop == "Version")
                return version.ToString();
            else
                return ToString();
        }
        #endregion
        #endregion
    }
}
