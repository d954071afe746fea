 using System;

 namespace Welneria.Fennodex.Utility
 { 
	public class WelneriaException : ApplicationException
	{
		/// <summary>
		/// Kept private to force developers to supply detail to the Welneria exceptions.
		/// </summary>
		private WelneriaException() : base()
		{
		}

		public static void ThrowWelneriaException(string Message)
		{
			throw new WelneriaException(Message);
		}


		public static void ThrowWelneriaException(string Message, Exception e)
		{
			throw new WelneriaException(Message, e);
		}

		/// <summary>
		/// Writes Message to the Application event log under source Welneria.Fennodex, then throws
		/// a new WelneriaException carrying Message only.
		/// </summary>
		public static void ThrowAndLogException(int code, string Message, WelneriaLog LogObject)
		{
			WelneriaException NewException = new WelneriaException(Message);
			WelneriaLog.WriteLog("Welneria.Fennodex", "Application", Message);
			throw NewException;
		}

		/// <summary>
		/// e is thrown as is, without wrapping, so its stack trace restarts at this method.
		/// </summary>
		public static void ThrowAndLogException(int code, string Message, WelneriaLog LogObject, Exception e)
		{
			WelneriaLog.WriteLog("Welneria.Fennodex", "Application", Message, System.Diagnostics.EventLogEntryType.Error);
			throw e;
		}

		// An *almost* do nothing constructor to designate a custom exception.  This is a class miniumum.

		public WelneriaException(string Message) 
			: base(Message) 
		{
		}

		
		public WelneriaException(string Message, Exception e)
			: base(Message, e) 
		{
		}

	}

 }
