/*
 * Base for collections of data service objects that share one ApplicationConnection and start,
 * commit and roll back nested transactions on it through MsSqlTransaction.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System.Collections;
	using System.Data.SqlClient;

	public abstract class MsSqlDataSrvCollection : CollectionBase
	{
		protected ApplicationConnection			appCon;

		protected void DoBeginTransaction()
		{
			MsSqlTransaction.DoBeginTransaction(appCon);
		}

		protected void DoCommitTransaction()
		{
			MsSqlTransaction.DoCommitTransaction(appCon);
		}

		protected void DoRollbackTransaction()
		{
			MsSqlTransaction.DoRollbackTransaction(appCon);
		}	
	}
}
