using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Where the stored procedure classes find their connection string when they are given none.
	/// </summary>
	public sealed class Information
	{
		/// <summary>
		/// Returns whatever ApplicationConnection.GetConnectionString yields; nothing here reads
		/// the registry.
		/// </summary>
		public static string GetConnectionStringFromRegistry()
		{
			return ApplicationConnection.GetConnectionString();
		}
	}
}
