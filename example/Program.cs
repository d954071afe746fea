using System;
using System.Data;
using Welneria.Vtk.Donations;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Example
{
	/// <summary>
	/// Adds two donation types, saves them, loads one back by its id and lists all donation types.
	/// The database is the one named by FennodexConfiguration/DBConnection in App.config.
	/// </summary>
	class Program
	{
		static void Main()
		{
			ApplicationConnection appCon = new ApplicationConnection();

			DonationType cash = DonationType.AddRecord(appCon);
			cash.DonationType = "Cash";
			cash.Save();

			DonationType goods = DonationType.AddRecord(appCon);
			goods.DonationType = "Goods";
			goods.Save();
			Console.WriteLine("Saved donation types " + cash.ID + " and " + goods.ID);

			DonationType loaded = new DonationType(cash.ID, appCon);
			Console.WriteLine("Loaded donation type " + loaded.ID + ": " + loaded.DonationType + " (version " + loaded.Version + ")");

			Console.WriteLine("All donation types:");
			foreach (DataRow row in DonationType.GetQuickList().Tables["DonationTypeList"].Rows)
				Console.WriteLine("  " + row["ID"] + "  " + row["DonationType"]);
		}
	}
}
