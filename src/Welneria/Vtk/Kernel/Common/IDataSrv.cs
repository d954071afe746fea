/*
 * Contract for an entity's data service: loading by id or from a DataRow, locating its record in a
 * DataSet, and insert, update and delete.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System.Data;

	public interface IDataSrv
	{
		void Dispose();
		void GetIdData();
		void Populate();
		void Populate(DataRow dr);
		void SetDataSetInfo(DataSet ds, string tableName, int tableRow);
		int Insert();
		void Update();
		void Delete();
	}
}
