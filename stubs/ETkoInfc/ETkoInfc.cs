// Stand-in for ETkoInfc, the COM interface of the third-party on-screen takeoff program that 9-5
// Takeoffs receives quantities from (drag and drop, WM_COPYDATA); the program is not served here.
// Only the members 9-5 calls. A dropped or sent record is read for real, one record a line:
// external id, name, quantity, unit, tab-separated. Looking a record up by its id needs the
// takeoff program's own store, so LoadFromGuid and MultiDropScan find nothing here.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ETkoInfc
{
	public class ETkoObject
	{
		private readonly List<string[]> records = new List<string[]>();
		private string[] current = new string[0];

		/// <summary>
		/// Reads the records of a stream; the first becomes the current one. Returns the count.
		/// </summary>
		public int LoadFromStrm(ref string stream)
		{
			records.Clear();
			current = new string[0];
			foreach (string line in (stream ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
			{
				if (line.Trim().Length > 0)
				{
					records.Add(line.Split('\t'));
				}
			}
			if (records.Count > 0)
			{
				current = records[0];
			}
			return records.Count;
		}

		/// <summary>
		/// Makes a record found earlier the current one: 1 when found, 0 when not.
		/// </summary>
		public int LoadFromGuid(ref string guid)
		{
			string wanted = guid ?? string.Empty;
			string[] found = records.Find(r => string.Equals(Field(r, 0), wanted, StringComparison.OrdinalIgnoreCase));
			if (found == null)
			{
				return 0;
			}
			current = found;
			return 1;
		}

		/// <summary>
		/// Resolves dropped record ids to records. The count of ids found (1 means a single
		/// record, pasted as one); none are found without the takeoff program's store.
		/// </summary>
		public short MultiDropScan(ref string ids)
		{
			short found = 0;
			foreach (string id in (ids ?? string.Empty).Split(new[] { '\r', '\n', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string key = id.Trim();
				if (LoadFromGuid(ref key) == 1)
				{
					found++;
				}
			}
			return found;
		}

		public int RecordCount()
		{
			return records.Count;
		}

		public void SelectRecord(int index)
		{
			current = index >= 0 && index < records.Count ? records[index] : new string[0];
		}

		public string GuidGet()
		{
			return Field(current, 0);
		}

		public string NameGet()
		{
			return Field(current, 1);
		}

		public double DfltQtyGet()
		{
			double quantity;
			return double.TryParse(Field(current, 2), NumberStyles.Any, CultureInfo.InvariantCulture, out quantity) ? quantity : 0;
		}

		public string UnitGet()
		{
			return Field(current, 3);
		}

		private static string Field(string[] record, int index)
		{
			return record != null && index < record.Length ? record[index].Trim() : string.Empty;
		}
	}
}
