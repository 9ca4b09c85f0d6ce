using System.Collections.Generic;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>Object which is neither a PMPROP row or a summary. It is considered an item which is phased.</summary>
	public class UnitaryProposalGrid
	{
		/// <summary>The phase number</summary>
		private decimal phaseNumber;
		/// <summary>The phase name</summary>
		private string phaseName = string.Empty;
		/// <summary>The grid rows</summary>
		private List<string> rows = new List<string>();
		
		/// <summary>Empty constructor</summary>
		public UnitaryProposalGrid() { }

		/// <summary>The phase number</summary>
		public decimal PhaseNumber
		{
			get
			{
				return phaseNumber;
			}
		}

		/// <summary>The phase name</summary>
		public string PhaseName
		{
			get
			{
				return phaseName;
			}
		}

		/// <summary>Set the phase number and phase name by the string "NUMBER - NAME"</summary>
		/// <param name="numberDashName">String containing the phase number and name</param>
		internal void SetPhase(string numberDashName)
		{
			// The number comes from MBString.Str_Num_Val on the whole string, while the name is
			// taken separately from the text after the first dash.
			phaseNumber = MBString.Str_Num_Val(numberDashName);
			// With no dash, IndexOf returns -1, so the name becomes the whole trimmed string; for
			// "12 - Framing" it becomes "Framing".
			phaseName = numberDashName.Substring(numberDashName.IndexOf("-") + 1).Trim();
		}

		/// <summary>Set the phase number and phase name</summary>
		/// <param name="number">Phase number</param>
		/// <param name="name">Phase name</param>
		internal void SetPhase(decimal number, string name)
		{
			phaseNumber = number;
			phaseName = name;
		}

		/// <summary>Add a row to the grid</summary>
		/// <param name="rowData">Delimited row data</param>
		internal void Add(string rowData)
		{
			rows.Add(rowData);
		}

		/// <summary>The rows in the grid</summary>
		/// <returns>List of set of string arrays which are delimited row data</returns>
		internal List<string> GetRows()
		{
			// Returns the live list, so changes made by a caller show up in this grid.
			return rows;
		}

	}
}
