using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Games
{
	/// <summary>
	/// Represents a ShirtSize.
	/// </summary>
	public class ShirtSize : ShirtSizeBase
	{
		/// <summary>
		/// Id constructor:  Creates a new instance of the ShirtSize class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the ShirtSize to be instantiated.</param>
		/// <param name="appCon">An open database connection object associated with this object..</param>
		public ShirtSize(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Null constructor:  Default constructor for the ShirtSize class.
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		private ShirtSize(ApplicationConnection appCon) : base(appCon)
		{
		}


		/// <summary>
		/// Creates a new blank record with defaults..
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		/// <returns>An instance of ShirtSize loaded with a new record with defaults.</returns>
		public static ShirtSize AddRecord(ApplicationConnection appCon)
		{
			// The null constructor is private, so this factory is the only way to get a new
			// record. FillDataNew loads the defaults first.
			ShirtSize instance = new ShirtSize(appCon);
			instance.FillDataNew();
			return instance;
		}


		/// <summary>
		/// Validate data in the current instance.
		/// </summary>
		/// <returns>ReturnStatus object indicating success or failure with messages if applicable.</returns>
		public override ReturnStatus Validate()
		{
			// Clearing first keeps an earlier failure from carrying over. SizeName is the only
			// field checked.
			this.returnStatus.Clear();
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateSizeName(this.SizeName);
			return this.returnStatus;
		}
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateSizeName(string value)
		{
			ReturnStatus localStatus = ShirtSizeBase.ValidateSizeName(value);
			return localStatus;
		}			

		//----------------Query List Methods--------------------
		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <param name="idValue">optional WHERE parameter for querying by ID.</param>
		/// <returns>A dataset containing ShirtSize records.</returns>
		public static DataSet GetQuickList(int idValue)
		{
			// Here the id always goes to the stored procedure as its argument, including zero. For
			// example, 3 gives "spS_GamesShirtSizes 3". What zero returns is decided by the
			// procedure, not here.
			return ApplicationConnection.ExecuteQuery("spS_GamesShirtSizes " + idValue, "ShirtSizeList");
		}


		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <returns>A dataset containing ShirtSize records.</returns>
		public static DataSet GetQuickList()
		{
			// This calls the procedure with no argument instead of calling GetQuickList(0). The
			// two overloads are not assumed to return the same rows.
			return ApplicationConnection.ExecuteQuery("spS_GamesShirtSizes", "ShirtSizeList");
		}

		/// <summary>
		/// Sets the version, if that is needed when returning from a SP.
		/// </summary>
		/// <param name="version">The current version.</param>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
