 /*
  * Writes messages to the Windows event log, registering the source on first use, and flattens an
  * exception chain into readable text for those messages.
  */
 using System;
 using System.Diagnostics;
 using System.Data.SqlClient;

 namespace Welneria.Fennodex.Utility
 {
	public class WelneriaLog
	{
		public WelneriaLog()
		{
		}

		public static void WriteLog(string Source, string Log, string Event)
		{
			// Registering a new source needs administrative rights; once it exists, writes need no
			// such step.
			if (!EventLog.SourceExists(Source))
			{
				EventLog.CreateEventSource(Source, Log);
			}	
			// Each call writes two entries: one with default settings and a second as a Warning
			// with event id 234.
			EventLog.WriteEntry(Source, Event);
			EventLog.WriteEntry(Source, Event, EventLogEntryType.Warning, 234);
		}	
		public static void WriteLog(string Source, string Log, string Event, EventLogEntryType EntryType)
		{
			if (!EventLog.SourceExists(Source))
			{
				EventLog.CreateEventSource(Source, Log);
			}
			EventLog.WriteEntry(Source, Event);
			EventLog.WriteEntry(Source, Event, EntryType, 234);
		}

		public static string BuildExceptionDetails(Exception e)
		{
			string Details = "";
			Details += "Exception Type: " + e.GetType().ToString();
			// SqlException bundles several SqlError records, each listed with a running number
			// starting at 1, e.g. two errors give blocks "Error #1" and "Error #2".
			if (e is SqlException)
			{
				SqlException sqle = (SqlException) e;
				int count = 0;
				Details += string.Format("\r\n Errors.Count = {0}", sqle.Errors.Count);
				foreach (SqlError err in sqle.Errors)
				{
					count++;
					Details += string.Format("\r\n ********** Error #{0} *********", count);
					Details += "\r\n ->Class: " + err.Class;
					Details += "\r\n ->Number: " + err.Number;
					Details += "\r\n ->Server: " + err.Server;
					Details += "\r\n ->Source: " + err.Source;
					Details += "\r\n ->Procedure: " + err.Procedure;
					Details += "\r\n ->LineNumber: " + err.LineNumber;
					Details += "\r\n ->State: " + err.State;
					Details += "\r\n ->Message: " + err.Message;
				}
			}

			Details += "\r\nException Message: " + e.Message;
			Details += "\r\n\r\nSource: " + e.Source;
			Details += "\r\nSite: " + e.TargetSite;
			Details += "\r\nStackTrace: " + e.StackTrace + "\r\n";
			if (e.InnerException != null)
				Details += "\r\n************* Inner Exception **********************\r\n" + WelneriaLog.BuildExceptionDetails(e.InnerException);
			return Details;
		}
	}
 }
