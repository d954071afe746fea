/*
 * Counts nested begin calls on an ApplicationConnection, so only the outermost begin opens a real
 * transaction and only the matching last commit commits it, while any rollback ends the whole
 * transaction at once.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System.Data;

	public class MsSqlTransaction
	{
		internal static void DoBeginTransaction(ApplicationConnection appCon)
		{
			if (appCon.TransactionLevel == 0) 
			{
				appCon.Transaction = null;

				if (appCon.TransactionConnection.State != System.Data.ConnectionState.Open)
					appCon.TransactionConnection.Open();
				
				appCon.Transaction = appCon.TransactionConnection.BeginTransaction();
				appCon.TransactionLevel = 1;
			}
			else
				appCon.TransactionLevel = appCon.TransactionLevel + 1;		// nested
		}

		/// <summary>
		/// A commit at level 0 does nothing.
		/// </summary>
		internal  static void DoCommitTransaction(ApplicationConnection appCon)
		{
			if (appCon.TransactionLevel == 1)
			{
				appCon.Transaction.Commit();
				appCon.TransactionConnection.Close();
				appCon.TransactionLevel = 0;
			}	
			else if (appCon.TransactionLevel > 1)
				appCon.TransactionLevel = appCon.TransactionLevel - 1;		// nested
		}

		/// <summary>
		/// Resets the depth to 0 from any level: after begin, begin, rollback, the outer commit
		/// finds level 0 and does nothing.
		/// </summary>
		internal  static void DoRollbackTransaction(ApplicationConnection appCon)
		{
			if (appCon.TransactionLevel != 0)
			{
				appCon.Transaction.Rollback();
				appCon.TransactionConnection.Close();
				appCon.TransactionLevel = 0;
			}	
		}
	}
}
