 namespace Welneria.Fennodex.Utility
 {
	public enum ComponentNameId
	{
		TimeKeeping,
		ServicesDirectory,
		NationalOfficials,
		Games
	} 

	/// <summary>
	/// Values equal the EventLogEntryType members of the same names, so a cast between the two
	/// keeps the meaning.
	/// </summary>
	public enum WelneriaLogType
	{
		/// <summary>
		/// Information event type constant.
		/// </summary>
		Information = 4,
		/// <summary>
		/// Warning event type constant.
		/// </summary>
		Warning = 2,
		/// <summary>
		/// Error event type constant.
		/// </summary>
		Error = 1,
		/// <summary>
		/// Failure Audit event type constant.
		/// </summary>
		FailureAudit = 16,
		/// <summary>
		/// Success Audit event type constant.
		/// </summary>
		SuccessAudit = 8
	}

	public delegate void WriteLogEntry (string sourceName, 
										int  code, 
										WelneriaLogType type, 
                                        string message,
                                        int category);

 }
