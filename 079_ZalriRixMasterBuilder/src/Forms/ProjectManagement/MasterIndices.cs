namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// Positions in a screen's Text1 array, by the field each box is bound to.
	/// </summary>
	internal static class MasterIndices
	{
		/// <summary>
		/// 6-10 Unit Price Proposals (table untprp, keyed by job number).
		/// </summary>
		internal static class Form6_10
		{
			public const int JobNumber = 0;     // untprp.recnum
			public const int ModifiedDate = 28; // untprp.edtdte
			public const int ModifiedBy = 30;   // untprp.usrnme
		}
	}
}

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// Positions in 6-8-1 Cost to Complete's Text1 array.
	/// </summary>
	internal enum Frm6_8_1_TextBoxControlArray
	{
		TextCstNot = 33 // cstcmp.ntetxt: the notes
	}
}

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1
	{
		/// <summary>
		/// Columns of the Budget and Subcontract Changes grid (Grid2), in the order Dsp_Rcd reads
		/// sbcgln into it (column 0 is the row number).
		/// </summary>
		/// <summary>
		/// Positions in Text1 that 6-8-1 fills when it starts a change order from a cost to
		/// complete (its record number is the job number).
		/// </summary>
		internal enum TextBoxControlArray
		{
			TextChangeOrderNumber = 1,   // prmchg.chgnum
			TextCost2CompleteNumber = 3, // prmchg.jobnum
			TextPhaseNumber = 8          // prmchg.phsnum
		}

		/// <summary>
		/// Position in ChgComb of the change order type list.
		/// </summary>
		internal enum ChangeOrderTypeTextToValueComboBoxArray
		{
			CstCmpTyp = 0 // prmchg.chgtyp
		}

		private enum eGrdChg
		{
			ceBdgPrc = 4,  // sbcgln.bdgprc
			ceSubDsc = 8,  // sbcgln.ctclin: shown as "line - description"
			ceChgSta = 10, // sbcgln.chgsts
			ceCstCde = 12, // sbcgln.cstcde
			ceLinRef = 16  // sbcgln.linref
		}
	}
}
