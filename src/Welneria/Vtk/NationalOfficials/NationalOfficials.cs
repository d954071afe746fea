using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using System.Text;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.NationalOfficials
{
/// <summary>
/// Class for the NationalOfficials Table.
/// </summary>
public class NationalOfficials : NationalOfficialsBase
{

	/// <summary>
	/// Method used to instantiate the current instance's columns with a particular rown in the database.
	/// </summary>
	/// <param name="id">The primary key value.</param>
	/// <param name="appCon">The ApplicationConnection instance that contains user and database context information.</param>
    public NationalOfficials(int id, ApplicationConnection appCon) : base(id, appCon) {}
	
	// Private constructor for add record
	private NationalOfficials(ApplicationConnection appCon) : base(appCon) {}

	/// <summary>
	/// Static method for adding a new record
	/// </summary>
	/// <param name="appCon">The ApplicationConnection instance that contains user and database context information.</param>
	/// <returns>An updatable copy of this instance.</returns>
    static public NationalOfficials AddRecord(ApplicationConnection appCon)
    {
        // FillDataNew runs before the object is handed back, so callers get an instance set up as
        // a new record rather than one loaded by id.
        NationalOfficials obj = new NationalOfficials(appCon);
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
		// Clear drops any failure left from an earlier call. Checks then run in the order below
		// and stop at the first failure. For example, an empty last name together with a bad zip
		// reports only the last name problem. Reordering the checks changes which error the user
		// sees.
		returnStatus.Clear();

		// Validate Last Name
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateLastName(this.LastName);				

		// Validate First Name
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateFirstName(this.FirstName);				

		// Validate Middle Name
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateMiddleName(this.MiddleName);				

		// Validate Name Prefix
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateNamePrefix(this.NamePrefix);				

		// Validate Name Suffix
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateNameSuffix(this.NameSuffix);				

		// Validate Title
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateTitle(this.Title);				

		// Validate Organization Id
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateOrganizationId(this.OrganizationId, appCon);				

		// Validate Street Address 1
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateStreetAddress1(this.StreetAddress1);				

		// Validate City
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateCity(this.City);				

		// Validate State Id
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateStateId(this.StateId, appCon);				

		// Validate Zip
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateZip(this.Zip);				

		// Validate Telephone
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateTelephone(this.Telephone);				

		// Validate Date Appointed
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateDateAppointed(this.DateAppointed);				

		// Validate Is National Certifying Official
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateIsNationalCertifyingOfficial(this.IsNationalCertifyingOfficial);				

		// Validate National Rep Or National Dep
		if (returnStatus.Status == ReturnStatusIndicator.Success)
			returnStatus = ValidateNationalRepORNationalDep(this.NationalRepORNationalDep);				

	
		// This is either Success after all fifteen checks or the status of the first check that
		// failed.
		return returnStatus;
	}
  

    /// <summary>
    /// Validates Last Name
    /// </summary>
    /// <param name="value">The input Last Name value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateLastName(string value)
    {	
        ReturnStatus status;		
        // Each wrapper uses new to hide the base static of the same name and passes the value
        // straight through. A rule added in a wrapper applies only to callers that go through
        // NationalOfficials.
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateLastName(value);		
        return status;
    }
    
    /// <summary>
    /// Validates First Name
    /// </summary>
    /// <param name="value">The input First Name value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateFirstName(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateFirstName(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Middle Name
    /// </summary>
    /// <param name="value">The input Middle Name value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateMiddleName(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateMiddleName(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Name Prefix
    /// </summary>
    /// <param name="value">The input Name Prefix value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateNamePrefix(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateNamePrefix(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Name Suffix
    /// </summary>
    /// <param name="value">The input Name Suffix value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateNameSuffix(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateNameSuffix(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Title
    /// </summary>
    /// <param name="value">The input Title value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateTitle(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateTitle(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Organization Id
    /// </summary>
    /// <param name="value">The input Organization Id value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
    {	
        ReturnStatus status;		
        // The organization and state checks are the only ones given appCon. Validate passes the
        // instance's own connection to them.
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateOrganizationId(value, appCon);		
        return status;
    }
    
    /// <summary>
    /// Validates Street Address 1
    /// </summary>
    /// <param name="value">The input Street Address 1 value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateStreetAddress1(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateStreetAddress1(value);		
        return status;
    }
    
    /// <summary>
    /// Validates City
    /// </summary>
    /// <param name="value">The input City value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateCity(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateCity(value);		
        return status;
    }
    
    /// <summary>
    /// Validates State Id
    /// </summary>
    /// <param name="value">The input State Id value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateStateId(value, appCon);		
        return status;
    }
    
    /// <summary>
    /// Validates Zip
    /// </summary>
    /// <param name="value">The input Zip value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateZip(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateZip(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Telephone
    /// </summary>
    /// <param name="value">The input Telephone value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateTelephone(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateTelephone(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Date Appointed
    /// </summary>
    /// <param name="value">The input Date Appointed value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateDateAppointed(DateTime value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateDateAppointed(value);		
        return status;
    }
    
    /// <summary>
    /// Validates Is National Certifying Official
    /// </summary>
    /// <param name="value">The input Is National Certifying Official value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateIsNationalCertifyingOfficial(bool value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateIsNationalCertifyingOfficial(value);		
        return status;
    }
    
    /// <summary>
    /// Validates National Rep Or National Dep
    /// </summary>
    /// <param name="value">The input National Rep Or National Dep value to validate</param>
    /// <returns>A ReturnStatus object signifying if the input was valid and information associated with it</returns>
    static public new ReturnStatus ValidateNationalRepORNationalDep(string value)
    {	
        ReturnStatus status;		
        status = Welneria.Vtk.DataClasses.NationalOfficialsBase.ValidateNationalRepORNationalDep(value);		
        return status;
    }
    
    #endregion  // validation

	/// <summary>
	/// Returns an instance of a dataset containing all the columns in the NationalOfficials table that match OrganizationId
	/// </summary>
	/// <param name="OrganizationId">The organization to use in the retrieval</param>	
	/// <returns>A dataset containing all the columns of all rows that match OrganizationId</returns>
	static public DataSet GetQuickListByOrganizationId(int OrganizationId)
	{
        string sql;
        // OrganizationFK and StateFK are aliased to OrganizationId and StateId, so the DataSet
        // columns match the property names. This list and the by-id list include the three display
        // name columns, which the all-rows lists leave out. The int is quoted, for example
        // OrganizationFK = '7'.
        sql = "Select Id As ID, LastName As LastName, FirstName As FirstName, " +
              "MiddleName As MiddleName, NamePrefix As NamePrefix, NameSuffix As NameSuffix," +
              " LowerCaseNameForDisplay As LowerCaseNameForDisplay, " +
              "UppercaseNameForDisplay As UppercaseNameForDisplay, FullNameForReports As FullNameForReports," +
              " Title As Title, " +
              "OrganizationFK As OrganizationId, StreetAddress1 As StreetAddress1, City As City," +
              " StateFK As StateId, " +
              "Zip As Zip, Telephone As Telephone, DateAppointed As DateAppointed, IsNationalCertifyingOfficial" +
              " As IsNationalCertifyingOfficial, " +
              "Ver As Version, NationalRepORNationalDep As NationalRepORNationalDep FROM  "
              + Welneria.Vtk.DataClasses.NationalOfficialsMsSqlSrv.tableName + " WHERE OrganizationFK = '" + 
               OrganizationId + "' ";
		// All the list methods here name the result table NationalOfficialsList, so callers can
		// read any of them the same way.
		return ApplicationConnection.ExecuteQuery(sql, "NationalOfficialsList");
	}

	/// <summary>
	/// Returns an instance of a dataset containing all the columns in the NationalOfficials table that match idValue
	/// </summary>
	/// <param name="idValue">The primary of the table to use in the retrieval</param>	
	/// <returns>A dataset containing all the columns of all rows that match idValue</returns>
	static public DataSet GetQuickList(int idValue)
	{       
        string sql;
        // The columns are the same as in the by-organization list. The filter is on the primary
        // key, for example Id = '42'.
        sql = "Select Id As ID, LastName As LastName, FirstName As FirstName, " +
              "MiddleName As MiddleName, NamePrefix As NamePrefix, NameSuffix As NameSuffix," +
              " LowerCaseNameForDisplay As LowerCaseNameForDisplay, " +
              "UppercaseNameForDisplay As UppercaseNameForDisplay, FullNameForReports As FullNameForReports," +
              " Title As Title, " +
              "OrganizationFK As OrganizationId, StreetAddress1 As StreetAddress1, City As City," +
              " StateFK As StateId, " +
              "Zip As Zip, Telephone As Telephone, DateAppointed As DateAppointed, IsNationalCertifyingOfficial" +
              " As IsNationalCertifyingOfficial, " +
              "Ver As Version, NationalRepORNationalDep As NationalRepORNationalDep FROM  "
              + Welneria.Vtk.DataClasses.NationalOfficialsMsSqlSrv.tableName + " WHERE Id = '" + 
               idValue + "' ";
		return ApplicationConnection.ExecuteQuery(sql, "NationalOfficialsList");
	}

	/// <summary>
	/// Returns an instance of a dataset containing all the shortlist columns in the NationalOfficials table
	/// </summary>
	/// <returns>A dataset containing the shortlist columns of all rows</returns>
	static public DataSet GetQuickList()
	{
        string sql;

        // This shortlist leaves out LowerCaseNameForDisplay, UppercaseNameForDisplay and
        // FullNameForReports. Callers needing those columns must use the by-id or by-organization
        // list.
        sql = "Select Id As ID, LastName As LastName, FirstName As FirstName, MiddleName As MiddleName, " +
              "NamePrefix As NamePrefix, NameSuffix As NameSuffix, " +
              "Title As Title, OrganizationFK As OrganizationId, StreetAddress1 As StreetAddress1, City As City, " +
              "StateFK As StateId, Zip As Zip, Telephone As Telephone, DateAppointed As DateAppointed, " +
              "IsNationalCertifyingOfficial As IsNationalCertifyingOfficial, Ver As Version, " +
              "NationalRepORNationalDep As NationalRepORNationalDep FROM  "
              + Welneria.Vtk.DataClasses.NationalOfficialsMsSqlSrv.tableName ;

		return ApplicationConnection.ExecuteQuery(sql, "NationalOfficialsList");
	}

	/// <summary>
	/// Returns an instance of a dataset containing user type specific data
	/// </summary>
	/// <param name="Qualifier">The qualifier to User Type, i.e. "RD" for National Reps or Deps</param>	
	/// <returns>A dataset containing all the columns according to the user type qualifier</returns>
	static public DataSet GetNationalRepsDepsQuickList(string Qualifier)
	{
        string sql;
        // The columns are the same as in the unfiltered shortlist. Only the WHERE clause added
        // below differs.
        sql = "Select Id As ID, LastName As LastName, FirstName As FirstName, MiddleName As MiddleName, " +
              "NamePrefix As NamePrefix, NameSuffix As NameSuffix, Title As Title, " +
              "OrganizationFK As OrganizationId, StreetAddress1 As StreetAddress1, City As City, " +
              "StateFK As StateId, Zip As Zip, Telephone As Telephone, DateAppointed As DateAppointed, " +
              "IsNationalCertifyingOfficial As IsNationalCertifyingOfficial, Ver As Version, " +
              "NationalRepORNationalDep As NationalRepORNationalDep FROM  " 
              + Welneria.Vtk.DataClasses.NationalOfficialsMsSqlSrv.tableName ;

		StringBuilder b = new StringBuilder(sql);

		// Codes: "R" gives reps, "D" gives deps, "RD" gives either, "C" gives officials whose
		// certifying flag is 1, and "A" gives reps, deps and certifying officials. Matching is
		// case-sensitive. Any other value, including null or "rd", matches no case, so no WHERE
		// clause is added and every row is returned.
		switch (Qualifier)
		{
			case "R":
				b.Append(" Where NationalRepORNationalDep IN ('R')");
				break;
			case "D":
				b.Append(" Where NationalRepORNationalDep IN ('D')");
				break;
			case "RD":
				b.Append(" Where NationalRepORNationalDep IN ('R', 'D')");
				break;
			case "C":
				b.Append(" Where IsNationalCertifyingOfficial = 1");
				break;
			case "A":
				// The OR is not wrapped in parentheses. This holds only while it is the whole
				// WHERE clause; adding another condition means grouping it first.
				b.Append(" Where NationalRepORNationalDep IN ('R', 'D') OR IsNationalCertifyingOfficial = 1");
				break;
		}
		return ApplicationConnection.ExecuteQuery(b.ToString(), "NationalOfficialsList");
	}	

	/// <summary>
	/// Returns an instance of a dataset containing the national officials with the given duty
	/// </summary>
	/// <param name="Duty">The duty code to query for</param>	
	/// <returns>A dataset containing the national officials with the given duty</returns>
	static public DataSet GetNationalOfficialsByDuty(char Duty)
	{
		// The statement names the procedure with no EXEC, which SQL Server accepts only because it
		// is the first statement in the batch. Duty is one character, and a single quote is
		// doubled to stay inside the literal: ' becomes '''' in the text sent.
		string sql = "VtkNationaOfficialsByDutyQuery '" + Duty.ToString().Replace("'", "''") + "'";
		// The result table is named NationalOfficialsByDuty, not NationalOfficialsList, so callers
		// must look it up under that name.
		return ApplicationConnection.ExecuteQuery(sql, "NationalOfficialsByDuty");
	}

	/// <summary>
	/// Because this is internal, only this assembly can overwrite the version held for the record.
	/// </summary>
	internal void SetVersion(int version) { this.version = version; }

}//End of class NationalOfficials
}//End of  namespace 
