////////////////////////////////////////////////////////////////////////////////
//				
//  NAME:		Language.cs
//  VERSION:	1.0
//  DATE:		05-14-2004
//					
//  PURPOSE:	Class definition for VTK V.1.0 Language entity. This entity holds
//				information for the different language cultures supported by 
//				the VTK application. 
//
////////////////////////////////////////////////////////////////////////////////
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Class definition for VTK V.1.0 Language entity. This entity holds
	/// information for the language details for a user. 
	/// </summary>
	public class Language : LanguageBase
	{	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'Language' class.
		/// This constructor uses the id primary key value is used to fill the 
		/// object. 
		/// </summary>
		/// <param name="id">Primary key of the Language object</param>
		/// <param name="appCon">Database connection parameters</param>
		public Language(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		#endregion 

		#region Public methods

		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of all 
		/// the languages This list has fewer attributes then the list 
		/// returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of properties</returns>
		public static DataSet GetQuickList()
		{
			// There is no ORDER BY, so rows come back in server order.
			string sql = "Select id ID, LanguageName LanguageName, " + 
							"Culture Culture, " + 
							"CultureIdentifier CultureIdentifier, " + 
							"CountryOrRegion CountryOrRegion, " + 
							"LanguageWithLocale LanguageWithLocale " + 
							" FROM  " + LanguageMsSqlSrv.tableName;

			return ApplicationConnection.ExecuteQuery(sql, "LanguageList");
		}

		/// <summary>
		///  Query the database for the id given the culture
		/// </summary>
		/// <param name="culture">
		/// The string representing the culture for a language.
		/// </param>
		/// <returns></returns>
		public static int GetIdForCulture(string culture)
		{
			object objectReturned;

			string strSQL = "SELECT Id FROM " + LanguageMsSqlSrv.tableName +
				" WHERE Culture = @Culture";

			SqlConnection cnn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand mySqlCommand = new SqlCommand(strSQL, cnn);
			// A null culture is sent as an empty string, because a parameter whose value is null
			// is not sent at all.
			mySqlCommand.Parameters.AddWithValue("@Culture", culture ?? string.Empty);
			mySqlCommand.Connection.Open();
			// ExecuteScalar returns the first column of the first row, so with several matches one
			// Id is taken; with no row it returns null.
			objectReturned = mySqlCommand.ExecuteScalar();		//	 -- this should return 1 value
			mySqlCommand.Connection.Close();

			mySqlCommand.Dispose();
			cnn.Dispose();

			// -1 means no language has this culture. The cast unboxes, so Id must come back as an
			// SQL int; a DBNull Id would make it throw.
			return objectReturned != null ? (int) objectReturned : -1;

		}


		#endregion

	}
}
