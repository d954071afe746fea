/*
 * Loads one role row from the VtkRoles table and copies its columns onto the fields of a RoleBase
 * object. GetIdData queries by the object's ID and records the result with SetDataSetInfo. The
 * parameterless Populate reads that recorded row back, so GetIdData or SetDataSetInfo must run
 * before it. Null columns become Int32.MinValue or String.Empty, the markers the entity uses for
 * "no value".
 */
using System;

using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
    public class RoleMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// The entity this service reads into; it is set once, by the constructor.
        /// </summary>
        private RoleBase roleObj;

        public RoleMsSqlSrv(RoleBase roleObj)
        {
            this.Initialize(roleObj);
        }

        /// <summary>
        /// Takes the role's application connection for later queries and sets the table name that
        /// the data-service methods use.
        /// </summary>
        private void Initialize(RoleBase roleObj)
        {
            this.roleObj = roleObj;
            this.appCon = roleObj.AppCon;
            this.databaseTableName = tableName;
        }

        public void GetIdData()
        {
            Clean();

            string localTableName = tableName;
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(roleObj.ID), appCon.ConnectString);

            DataSet ds = new DataSet();
            da.Fill(ds, localTableName);
            da.Dispose();

            // Exactly one row must match the ID. Zero rows, or more than one, end in an exception
            // that names the requested ID.
            if (ds.Tables[0].Rows.Count == 1)
                this.SetDataSetInfo(ds, localTableName, 0);
            else
                throw new Exception("Cannot create Role instance. Invalid ID: " + roleObj.ID);
        }

        public void Populate()
        {
            // Uses the DataSet, table name and row index recorded by the last SetDataSetInfo call.
            this.Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }

        /// <summary>
        /// Assigns the role's fields directly instead of going through property setters. Each null
        /// column gets its "unset" marker.
        /// </summary>
        public void Populate(DataRow dr)
        {
            // ID
            if (!dr.IsNull(idField))
                roleObj.id = (Int32)dr[idField];
            else
                roleObj.id = Int32.MinValue;

            // RoleName
            if (!dr.IsNull(roleNameField))
                roleObj.roleName = (String)dr[roleNameField];
            else
                roleObj.roleName = String.Empty;

            // Description
            if (!dr.IsNull(descriptionField))
                roleObj.description = (String)dr[descriptionField];
            else
                roleObj.description = String.Empty;

            // Version
            if (!dr.IsNull(versionField))
                roleObj.version = (Int32)dr[versionField];
            else
                roleObj.version = Int32.MinValue;
        }

        /// <summary>
        /// Records where the current row lives so that the parameterless Populate can find it
        /// again.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, String tableName, Int32 tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }


        public override void Dispose()
        {
            Clean();
        }


        public Int32 Insert()
        {
            return 0;
        }

        public void Update()
        {
        }


        public void Delete()
        {
        }


        /// <summary>
        /// Builds the query GetIdData runs. For id 7 it yields SELECT * FROM VtkRoles WHERE Id =
        /// '7'.
        /// </summary>
        public static String GetIdSelectString(Int32 id)
        {
            return "SELECT * FROM " + tableName + " WHERE " + idField + " = '" + id.ToString() + "'";
        }

        public static Boolean DoesExist(Int32 idValue)
        {
            return DoesExist(idValue, tableName, idField);
        }


        // ******
        //
        // Fields
        
        public const String idField = "Id";
        public const String roleNameField = "RoleName";
        public const String descriptionField = "Description";
        /// <summary>
        /// The version column is stored under the name "Ver", not "Version".
        /// </summary>
        public const String versionField = "Ver";

        /// <summary>
        /// This static field is not readonly. Initialize copies its current value into
        /// databaseTableName.
        /// </summary>
        public static String tableName = "VtkRoles";
    }
}
