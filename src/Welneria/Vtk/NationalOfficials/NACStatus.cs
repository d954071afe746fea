using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using System.ComponentModel;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.NationalOfficials
{
/// <summary>
/// Class for the NACStatus Table.
/// </summary>
public class NACStatus : NACStatusBase
{

	/// <summary>
	/// Method used to instantiate the current instance's columns with a particular rown in the database.
	/// </summary>
	/// <param name="id">The primary key value.</param>
	/// <param name="appCon">The ApplicationConnection instance that contains user and database context information.</param>
    public NACStatus(int id, ApplicationConnection appCon) : base(id, appCon) {}
	
	// Private constructor for add record
	private NACStatus(ApplicationConnection appCon) : base(appCon) {}

	/// <summary>
	/// Static method for adding a new record
	/// </summary>
	/// <param name="appCon">The ApplicationConnection instance that contains user and database context information.</param>
	/// <returns>An updatable copy of this instance.</returns>
    static public NACStatus AddRecord(ApplicationConnection appCon)
    {
        // FillDataNew runs before the object is handed back, so callers get an instance set up as
        // a new record rather than one loaded by id.
        NACStatus obj = new NACStatus(appCon);
        obj.FillDataNew();
        return obj;
    }


    #region Validation

	/// <summary>
	/// Method to validate all attributes before saving.
	/// </summary>
	/// <returns>A ReturnStatus object specifying if the validation passed of failed.</returns>
	public override ReturnStatus Validate()
	{
		// Clear drops any failure left from an earlier call. Each later check runs only while the
		// status is still Success, so the status of the first failing field is returned and the
		// fields after it are not checked.
		returnStatus.Clear();

		// Validate Membership Status
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateMembershipStatus(this.MembershipStatus);				

		// Validate Description
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateDescription(this.Description);				

	
		return returnStatus;
	}
  

    /// <summary>
    /// Validates Membership Status
    /// </summary>
    /// <param name="value">The input Membership Status value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateMembershipStatus(string value)
    {	
        ReturnStatus status;		
        // The new modifier hides the base static, so callers going through NACStatus reach this
        // wrapper. Any rule added here applies only through this class.
        status = Welneria.Vtk.DataClasses.NACStatusBase.ValidateMembershipStatus(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Description
    /// </summary>
    /// <param name="value">The input Description value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateDescription(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NACStatusBase.ValidateDescription(value);		
        return status;
    }
    
    #endregion  // validation

	/// <summary>
	/// Returns an instance of a dataset containing all the columns in the NACStatus table that match idValue
	/// </summary>
	/// <param name="idValue">The primary of the table to use in the retrieval</param>	
	/// <returns>A dataset containing all the columns of all rows that match idValue</returns>
	static public DataSet GetQuickList(int idValue)
	{

        string sql;
        SqlDataAdapter da;
        DataSet ds;
        
        // The aliases fix the column names callers read, for example Ver is read as Version. The
        // int is written inside quotes, for example Id = '42'.
        sql = "Select Id As ID, MembershipStatus As MembershipStatus, Description As Description, Ver As Version " +
              "FROM  " + Welneria.Vtk.DataClasses.NACStatusMsSqlSrv.tableName + " WHERE Id = '" + idValue + "' ";

        da = new SqlDataAdapter(sql, ApplicationConnection.GetConnectionString());
        ds = new DataSet();
        // Callers find the table in the DataSet by the name NACStatusList.
        da.Fill(ds, "NACStatusList");
        da.Dispose();

        return ds;
	}

	/// <summary>
	/// Returns an instance of a dataset containing all the columns in the NACStatus table
	/// </summary>
	/// <returns>A dataset containing all the columns of all rows</returns>
	static public DataSet GetNacStatusList()
	{
        string sql;
        SqlDataAdapter da;
        DataSet ds;

        sql = "Select Id As ID, MembershipStatus As MembershipStatus, Description As Description, Ver As Version " +
              "FROM  " + Welneria.Vtk.DataClasses.NACStatusMsSqlSrv.tableName;

        da = new SqlDataAdapter(sql, ApplicationConnection.GetConnectionString());
        ds = new DataSet();
        da.Fill(ds, "NACStatusList");
        da.Dispose(); 

        return ds;	
	}
	/// <summary>
	/// Because this is internal, only this assembly can overwrite the version held for the record.
	/// </summary>
	internal void SetVersion(int version) { this.version = version; }

}//End of class NACStatus
}//End of  namespace 
