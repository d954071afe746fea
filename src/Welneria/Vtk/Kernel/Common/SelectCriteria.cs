/*
 * Serializable paging state passed to query code: a row window from StartAt to EndAt and a
 * MaxRecords cap, plus the outputs Count and AtEnd, which the paging routines set after copying
 * rows. String filters and the table name travel with it.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;
	using System.Data;

	[Serializable]
	public class SelectCriteria
	{
		private int startAt;
		private int endAt;
		private string tableName;
		private string startsWith;
		private string startNextFetchAt;
		private string crossReference;
		private int count;
		private int maxRecords;
		private bool atEnd;

		public int StartAt
		{
			get
			{
				return startAt;
			}

			set
			{
				startAt = value;
			}
		}

		public int EndAt
		{
			get
			{
				return endAt;
			}

			set
			{
				endAt = value;
			}
		}

		public string TableName
		{
			get
			{
				return tableName;
			}

			set
			{
				tableName = value;
			}
		}

		public string StartsWith
		{
			get
			{
				return startsWith;
			}

			set
			{
				startsWith = value;
			}
		}

		public string StartNextFetchAt
		{
			get
			{
				return startNextFetchAt;
			}

			set
			{
				startNextFetchAt = value;
			}
		}

		public string CrossReference
		{
			get
			{
				return crossReference;
			}

			set
			{
				crossReference = value;
			}
		}

		public int Count
		{
			get
			{
				return count;
			}

			set
			{
				count = value;
			}
		}

		public int MaxRecords
		{
			get
			{
				return maxRecords;
			}

			set
			{
				maxRecords = value;
			}
		}

		public bool AtEnd
		{
			get
			{
				return atEnd;
			}

			set
			{
				atEnd = value;
			}
		}

		public SelectCriteria()
		{
			Clear();
		}

		/// <summary>
		/// The defaults give an 11-row window, rows 0 to 10, with a cap of 9999 that such a window
		/// never reaches.
		/// </summary>
		public void Clear()
		{
			tableName = "Unknown";				// must be initialized for each use
			startsWith = "";
			startNextFetchAt = "";
			crossReference = "";				// possible future use
			count = 0;
			maxRecords = 9999;
			startAt = 0;
			endAt = 10;
			atEnd = false;
		}

		/// <summary>
		/// Fixed order: starts-with text, next-fetch key and cross reference, then MaxRecords,
		/// StartAt and EndAt as strings.
		/// </summary>
		public string[] SelectArray()
		{
			string[] sa = new string[6];
			sa[0] = startsWith;
			sa[1] = startNextFetchAt;
			sa[2] = crossReference;
			sa[3] = maxRecords.ToString();
			sa[4] = startAt.ToString();
			sa[5] = endAt.ToString();
			return sa;
		}

		/// <summary>
		/// Restores state from a DataRow whose columns carry these names. StartAt and EndAt are not
		/// read and keep their values, and AtEnd must be text Convert.ToBoolean accepts, such as
		/// True or False. A missing column or a non-numeric Count throws.
		/// </summary>
		public void SetState(DataRow dr)
		{
			tableName = dr["TableName"].ToString();
			startsWith = dr["StartsWith"].ToString();
			startNextFetchAt  = dr["StartNextFetchAt"].ToString();
			crossReference  = dr["CrossReference"].ToString();
			count = Convert.ToInt32(dr["Count"].ToString());
			maxRecords = Convert.ToInt32(dr["MaxRecords"].ToString());
			atEnd = Convert.ToBoolean(dr["AtEnd"].ToString());
		}
	}
}
