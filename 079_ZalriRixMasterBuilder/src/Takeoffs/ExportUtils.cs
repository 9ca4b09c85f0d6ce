using System;
using System.Windows.Forms;

using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using System.Collections.Generic;
using ZalriRix.DataAccess.ORM;

namespace ZalriRix.MasterBuilder.Takeoffs
{
	//Utility class for Export windows
	internal class ExportUtils
	{
		#region Class Variables
		private int mintExportMode;
		#endregion

		#region Friend Methods
		public int intExportMode
		{
			set { mintExportMode = value; }
		}

		/// <summary>
		/// "-1" for the bid item or phase means that filter is not applied. Returns true at the
		/// first row with a nonblank element 1, and false when no rows come back.
		/// </summary>
		public bool NotesExist(string strJobNumber, string strThisBidItem, string strThisPhase)
		{
			string[] strReferences = new string[2];
			for (int i = 0; i < strReferences.Length; i++)
				strReferences[i] = string.Empty;

			string strFields = "expnte";

			string query = "select " + strFields + " from tkflin where recnum = " + MBString.Str_Num_Val(strJobNumber).ToString();
			if (strThisBidItem != "-1")
				query += " and itmnum = " + MBString.Str_Num_Val(strThisBidItem).ToString();
			if (strThisPhase != "-1")
				query += " and phsnum = " + MBString.Str_Num_Val(strThisPhase).ToString();

			bool blnNotesExist = false;
			RowData rowData = DatabaseConnection.singleton.Database.ReadData(query);
			var fieldsData = rowData.GetFieldData();
			foreach (string item in fieldsData)
			{
				strReferences = MBString.ConvertToStringArray(item);
				if (strReferences[1].Trim().Length > 0)
				{
					blnNotesExist = true;
					break;
				}
			}

			return blnNotesExist;
		}

		/// <summary>
		/// By phase, the list text begins with "phase;". For example, "3;12-…" yields "3". In total
		/// mode this returns empty.
		/// </summary>
		public string GetPhaseItemOrTask(string strListText)
		{
			//Get the Phase/Item/Task number from the List's hidden text

            string strPhase = string.Empty;
            
            if (mintExportMode > (int)enumExportMode.eByJob)
                strPhase = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strListText, ";")).ToString();

            return strPhase;
		}

		/// <summary>
		/// Skips any "phase;" prefix, then takes the numeric text before "-". For example, "3;12-…"
		/// yields "12".
		/// </summary>
		public string GetVendor(string strListText)
		{
			//Get the Vendor number from the List's hidden text

            if (mintExportMode > (int)enumExportMode.eByJob)
                MBString.Str_Nxt_Str(1, ref strListText, ";");

            return MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strListText, "-")).ToString();
		}

		/// <summary>
		/// Insert required summary items even if not included in the export
		/// This is done to make sure AP creates the proper GL distributions
		/// </summary>
		/// <param name="strLineCodes"></param>
		/// <param name="strSummaryCodes"></param>
		/// <returns></returns>
		public string InsertSummaryCodes(string strLineCodes, string[] strSummaryCodes)
		{
			// Reads only elements 1 to 3 of strSummaryCodes, so the array needs at least four
			// elements. Codes that are zero or non-numeric are ignored.
			int i = 0;
			string lstrSummary = string.Empty;

			// First insert any summary codes that aren't included
			for (i = 1; i <= 3; i++)
			{
				lstrSummary = strSummaryCodes[i];
				if (MBString.Str_Num_Val(lstrSummary) > 0)
				{
					// Wrapping in tabs keeps code 1 from matching inside 10.
					if ((("\t" + strLineCodes + "\t").LastIndexOf("\t" + lstrSummary + "\t") + 1) == 0)
					{
						if (strLineCodes.Length > 0 && !strLineCodes.EndsWith("\t"))
							strLineCodes += "\t";
						strLineCodes += lstrSummary + "\t";
					}
				}
			}

			// Remove the last delimiter
			if (strLineCodes.Substring(strLineCodes.Length - Math.Min(strLineCodes.Length, 1)) == "\t")
				strLineCodes = strLineCodes.Substring(0, strLineCodes.Length - 1);

			// Now order them
			string[] astrCostCodes = strLineCodes.Split("\t"[0]);
			i = 1;
			// Swaps out-of-order neighbours and steps back after each swap, ordering numerically.
			// For example, "30\t10" plus summary code 20 becomes "10\t20\t30".
			while (i < astrCostCodes.GetUpperBound(0) + 1)
			{
				if (MBString.Str_Num_Val(astrCostCodes[i]) < MBString.Str_Num_Val(astrCostCodes[i - 1]))
				{
					MBString.Str_Swp_Str(ref astrCostCodes[i], ref astrCostCodes[i - 1]);
					if (i > 1)
						i--;
				}
				else
					i++;
			}

			return string.Join("\t", astrCostCodes);
		}

		#endregion
	}
}
