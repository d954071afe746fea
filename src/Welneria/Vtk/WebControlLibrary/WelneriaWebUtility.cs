using System.Web.SessionState;

namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// A library of shared utility functions.
	/// </summary>
	public class WelneriaWebUtility
	{
		private const string tidString = "TransactionID_";
		/// <summary>
		/// Reserves a new transaction ID in the current session 
		/// </summary>
		/// <param name="mySession">The current session</param>
		/// <returns>A unique transaction ID for the current transaction</returns>
		public static string GetTransactionId(HttpSessionState mySession)
		{


			// Scans upward from 1 and claims the first free key, e.g. with TransactionID_1 and
			// TransactionID_2 present it stores TransactionID_3 and returns 3.
			int i = 1;
			while(true)
			{
				if (mySession[tidString + i.ToString()] == null)
				{
					mySession.Add(tidString + i.ToString(), i.ToString());
					break;
				}
				i++;
			}
			return i.ToString();
		}
		/// <summary>
		/// Ends a transaction method by removing the transaction string from the session after it is no longer needed
		/// </summary>
		/// <param name="mySession">The HttpSessinState for the current session</param>
		/// <param name="transactionID">The id of the current transaction</param>
		public static void EndTransaction(HttpSessionState mySession, string transactionID)
		{
			// Ids that are unknown or already ended are ignored.
			if (mySession[tidString + transactionID] != null)
				mySession.Remove(tidString + transactionID);
		}
	}
}
