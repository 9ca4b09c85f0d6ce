using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>Unitary import object containing all of the import data from Unitary.exe</summary>
	public class UnitaryProposalImport
	{
		/// <summary>Unique key sent from Unitary</summary>
		private string editLockOn = string.Empty;
		/// <summary>Proposal total sent from Unitary</summary>
		private string proposalTotal = string.Empty;
		/// <summary>Proposal Notes sent from Unitary</summary>
		private string proposalNotes = string.Empty;
		/// <summary>List of grids representing data per group of line items</summary>
		private List<UnitaryProposalGrid> grids = new List<UnitaryProposalGrid>();

		/// <summary>Base contructor</summary>
		public UnitaryProposalImport() { }

		/// <summary>Constructor for known values</summary>
		/// <param name="lockEdit">Unique key</param>
		/// <param name="total">Proposal total</param>
		/// <param name="notes">Proposal notes</param>
		public UnitaryProposalImport(string lockEdit, string total, string notes)
		{
			// Arguments are stored as given, so a null passed here is returned unchanged by the
			// matching property rather than the empty default.
			editLockOn = lockEdit;
			proposalTotal = total;
			proposalNotes = notes;
		}

		/// <summary>The unique key sent from Unitary</summary>
		public string EditLock
		{
			get
			{
				// Every import value stays a string, exactly as received; nothing is parsed here.
				return editLockOn;
			}
		}

		/// <summary>The proposal total sent from Unitary</summary>
		public string Total
		{
			get
			{
				return proposalTotal;
			}
		}

		/// <summary>The proposal notes sent from Unitary</summary>
		public string Notes
		{
			get
			{
				return proposalNotes;
			}
		}

		/// <summary>The number of grids contained within</summary>
		public int GridCount
		{
			get
			{
				// Zero until Add is called; valid indexes for GetGrid run from 0 to GridCount - 1.
				return grids.Count;
			}
		}

		/// <summary>Add a grid to the list of grids</summary>
		/// <param name="grid">Grid to add</param>
		internal void Add(UnitaryProposalGrid grid)
		{
			// Grids are kept in the order added, and a null or duplicate grid is accepted without
			// a check.
			grids.Add(grid);
		}

		/// <summary>The grid at an index</summary>
		/// <param name="gridIndex">Index to the grid</param>
		/// <returns>The grid at the defined index</returns>
		internal UnitaryProposalGrid GetGrid(int gridIndex)
		{
			// Throws ArgumentOutOfRangeException when the index is negative or not less than
			// GridCount.
			return grids[gridIndex];
		}
	}
}
