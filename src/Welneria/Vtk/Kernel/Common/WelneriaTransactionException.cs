/*
 * Exception for a failed transaction; it carries the class name and transaction type and uses the
 * class name as Source.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;

	public class WelneriaTransactionException : Exception
	{
		#region - Declarations -

		private string className;
		private string transactionType;

		#endregion

		#region - Properties -

		public string ClassName
		{
			get
			{
				return className;
			}
		}

		public string TransactionType
		{
			get
			{
				return transactionType;
			}
		}

		#endregion

		public WelneriaTransactionException(string msg, string className, string transactionType) : base(msg)
		{
			Source = className;
			this.className = className;
			this.transactionType = transactionType;
		}
	}
}
