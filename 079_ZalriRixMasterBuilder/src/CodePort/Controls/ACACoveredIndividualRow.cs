/*
 * One editable row for a covered individual: a name box, a relation drop-down, SSN and birth-date
 * boxes, twelve monthly coverage check boxes and a delete button. Both constructors run
 * CommonInitializer, which builds the designer controls, fills the 1-based Text1 and CoverageMonth
 * arrays, rescales for DPI and records the row's width. Focus and key handlers go through
 * FormManager helpers and then report edits, scrolling or deletion to the hosting form, which is
 * cast to Frm5_2_1. The isLoadingValues flag stops the loading constructor's assignments from
 * marking changes or cascading months, and the owner calls ResizeRow to fit the row to its panel.
 */
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public partial class ACACoveredIndividualRow : UserControl
	{
		/// <summary>
		/// True only while the loading constructor assigns values, so the SelectedIndexChanged and
		/// CheckedChanged handlers skip their change marking and month cascade.
		/// </summary>
		private bool isLoadingValues;
		public string EmployeeSSN { get; set; }
		public string EmployeeDOB { get; set; }
		public int CoverageYear { get; set; }
		public int RowNumber { get; set; }
		public string RecordId { get; set; }
		/// <summary>
		/// These getters read the live controls each time, with text trimmed, so they always
		/// reflect the current screen contents.
		/// </summary>
		public string IndividualName { get => Text1[1].Text.Trim(); }
		public int RelationIndex { get => cmbCoveredIndividual_Relation.SelectedIndex; }
		public string SSN { get => Text1[2].Text.Trim(); }
		public string DOB { get => Text1[3].Text.Trim(); }
		public bool CoveredJanuary { get => CoverageMonth[1].Checked; }
		public bool CoveredFebruary { get => CoverageMonth[2].Checked; }
		public bool CoveredMarch { get => CoverageMonth[3].Checked; }
		public bool CoveredApril { get => CoverageMonth[4].Checked; }
		public bool CoveredMay { get => CoverageMonth[5].Checked; }
		public bool CoveredJune { get => CoverageMonth[6].Checked; }
		public bool CoveredJuly { get => CoverageMonth[7].Checked; }
		public bool CoveredAugust { get => CoverageMonth[8].Checked; }
		public bool CoveredSeptember { get => CoverageMonth[9].Checked; }
		public bool CoveredOctober { get => CoverageMonth[10].Checked; }
		public bool CoveredNovember { get => CoverageMonth[11].Checked; }
		public bool CoveredDecember { get => CoverageMonth[12].Checked; }
		/// <summary>
		/// Both arrays are 1-based with slot 0 left null, so Array.IndexOf on a sender gives 1–3
		/// for text boxes and 1–12 (January–December) for months.
		/// </summary>
		private VbxTextBox[] Text1 = new VbxTextBox[4];
		private VbxCheckBox[] CoverageMonth = new VbxCheckBox[13];
		/// <summary>
		/// Passed by reference into the FormManager helpers, which may update it.
		/// </summary>
		public int Changes;
		private int RowDesignWidth;
		private int VisibleScrollBarWidth;

		public ACACoveredIndividualRow(int coverageYear, int rowNumber)
		{
			CommonInitializer();

			CoverageYear = coverageYear;
			RowNumber = rowNumber;
			RecordId = string.Empty;
		}

		public ACACoveredIndividualRow(
			int coverageYear,
			int rowNumber,
			string name,
			int relation,
			string ssn,
			string dob,
			bool isCoveredJan,
			bool isCoveredFeb,
			bool isCoveredMar,
			bool isCoveredApr,
			bool isCoveredMay,
			bool isCoveredJun,
			bool isCoveredJul,
			bool isCoveredAug,
			bool isCoveredSep,
			bool isCoveredOct,
			bool isCoveredNov,
			bool isCoveredDec,
			string recordId)
		{
			CommonInitializer();

			// Set before any control is touched, because each assignment below raises the same
			// events a user edit would.
			isLoadingValues = true;
			Text1[1].Text = name;
			cmbCoveredIndividual_Relation.SelectedIndex = relation;
			Text1[2].Text = ssn;
			Text1[3].Text = dob;
			CoverageMonth[1].Checked = isCoveredJan;
			CoverageMonth[2].Checked = isCoveredFeb;
			CoverageMonth[3].Checked = isCoveredMar;
			CoverageMonth[4].Checked = isCoveredApr;
			CoverageMonth[5].Checked = isCoveredMay;
			CoverageMonth[6].Checked = isCoveredJun;
			CoverageMonth[7].Checked = isCoveredJul;
			CoverageMonth[8].Checked = isCoveredAug;
			CoverageMonth[9].Checked = isCoveredSep;
			CoverageMonth[10].Checked = isCoveredOct;
			CoverageMonth[11].Checked = isCoveredNov;
			CoverageMonth[12].Checked = isCoveredDec;
			isLoadingValues = false;

			CoverageYear = coverageYear;
			RowNumber = rowNumber;
			RecordId = recordId;
		}

		private void CommonInitializer()
		{
			InitializeComponent();

			InitializeText();
			InitializeCoverageMonth();

			// Must follow InitializeComponent and the array setup, since it reads and moves the
			// designer-placed controls through those arrays.
			FormLoadLite();

			// Read after DPI scaling, so this is the scaled width that ResizeRow restores.
			RowDesignWidth = Width;
			// A throwaway scroll bar is created only to learn the default vertical scroll bar
			// width, then disposed.
			var dummy = new VScrollBar();
			VisibleScrollBarWidth = dummy.Width;
			dummy.Dispose();
		}

		private void FormLoadLite()
		{
			this.Font = GlobalConstants.FormFont;

			if (GlobalConstants.dpiFactor != 1d)
			{
				// Captured before the resize because these controls are right-anchored, so growing
				// the row shifts their Left values.
				var savedcmbCoveredIndividual_RelationLeft = cmbCoveredIndividual_Relation.Left;
				var savedText1_2Left = Text1[2].Left;
				var savedText1_3Left = Text1[3].Left;

				// Example at dpiFactor 1.5: 499 + 18 - 12 = 505, so January lands at 757, and with
				// the 26 step each later month is 39 pixels further right.
				var initialLeft = CoverageMonth[1].Left + (int)(GlobalConstants.dpiFactor * 12d) - 12;

				this.Size = new Size((int)(Width * GlobalConstants.dpiFactor), (int)(Height * GlobalConstants.dpiFactor));
				foreach (Control control in Controls)
				{
					control.Width = (int)(control.Width * GlobalConstants.dpiFactor);
					control.Height = (int)(control.Height * GlobalConstants.dpiFactor);
				}

				cmbCoveredIndividual_Relation.Left = (int)(savedcmbCoveredIndividual_RelationLeft * GlobalConstants.dpiFactor);
				Text1[2].Left = (int)(savedText1_2Left * GlobalConstants.dpiFactor);
				Text1[3].Left = (int)(savedText1_3Left * GlobalConstants.dpiFactor);
				for (int i = 1; i <= 12; i++)
				{
					CoverageMonth[i].Left = (int)(initialLeft * GlobalConstants.dpiFactor);
					initialLeft += 26;
				}

				// Pins the delete button to the right edge with a margin of 4 scaled pixels.
				btnDelete.Left = Width - btnDelete.Width - (int)(4d * GlobalConstants.dpiFactor);
				// Stretches the name box to end just left of the relation combo.
				Text1[1].Width = cmbCoveredIndividual_Relation.Left - (int)(4d * GlobalConstants.dpiFactor) - 1;
			}
		}

		/// <summary>
		/// Adds the offset to each child's designer index (0–16), so an offset of 20 yields 20–36
		/// and keeps this row's tab order after the rows before it.
		/// </summary>
		public void SetTabIndexes(int startingTabIndex)
		{
			foreach (Control control in Controls)
				control.TabIndex += startingTabIndex;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// FindForm returns null while the row is not yet on a form; otherwise the host is
			// assumed to be Frm5_2_1.
			Form form = FindForm();

			if (form != null)
			{
				((Frm5_2_1)form).Changes = 1;
				((Frm5_2_1)form).DeleteCoveredIndividualRow(this);
			}
		}

		private void Text1_Enter(object eventSender, EventArgs e)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);

			// Index 2 is SSN and 3 is birth date; when relation index 0 ("Self") is chosen, an
			// empty box is filled from the employee's own values on entry.
			if (Array.IndexOf(Text1, eventSender) == 2 && cmbCoveredIndividual_Relation.SelectedIndex == 0 && Text1[2].Text.Length == 0)
				Text1[2].Text = EmployeeSSN;

			if (Array.IndexOf(Text1, eventSender) == 3 && cmbCoveredIndividual_Relation.SelectedIndex == 0 && Text1[3].Text.Length == 0)
				Text1[3].Text = EmployeeDOB;

			Form form = FindForm();

			if (form != null)
				((Frm5_2_1)form).ACACoveredIndividualsScroll((Control)eventSender);
		}

		private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Keys.Shift, Control and Alt are 0x10000, 0x20000 and 0x40000, so this division
			// yields the modifier bits as 1, 2 and 4.
			int Shift = (int)eventArgs.KeyData / 0x10000;

			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

			Form form = FindForm();
			if (form != null)
				((Frm5_2_1)form).Changes = 1;
		}

		private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			// A zero from the helper means the character is rejected, so the key press is
			// swallowed.
			if (KeyAscii == 0)
				eventArgs.Handled = true;
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
		}

		private void cmbCoveredIndividual_Relation_Enter(object eventSender, EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc((VbxComboBox)eventSender);

			Form form = FindForm();

			if (form != null)
				((Frm5_2_1)form).ACACoveredIndividualsScroll((Control)eventSender);
		}

		private void cmbCoveredIndividual_Relation_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

			FormManager.Frm_Cmb_Dwn(cmbCoveredIndividual_Relation, ref KeyCode);
		}

		private void cmbCoveredIndividual_Relation_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
				eventArgs.Handled = true;
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void cmbCoveredIndividual_Relation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isLoadingValues)
			{
				Form form = FindForm();

				if (form != null)
					((Frm5_2_1)form).Changes = 1;
			}
		}

		private void Checkbox_Enter(object eventSender, EventArgs e)
		{
			// The month check box gets focus through the same helper as the combo box.
			FormManager.Frm_Cmb_Gfc(CoverageMonth[Array.IndexOf(CoverageMonth, eventSender)]);

			Form form = FindForm();

			if (form != null)
				((Frm5_2_1)form).ACACoveredIndividualsScroll((Control)eventSender);
		}

		private void CoverageMonth_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoadingValues)
			{
				int Index = Array.IndexOf(CoverageMonth, sender);
				// Cascades the new state forward: unchecking March (index 3) unchecks April
				// through December, and checking December affects only itself.
				for (int i = Index + 1; i <= 12; i++)
					CoverageMonth[i].Checked = CoverageMonth[Index].Checked;

				Form form = FindForm();

				if (form != null)
					((Frm5_2_1)form).Changes = 1;
			}
		}

		/// <summary>
		/// Example: design width 840, panel 800 with a visible 17-pixel scroll bar gives 840 &gt;
		/// 783, so Width becomes 783 and 57 is returned; otherwise 0 is returned.
		/// </summary>
		public int ResizeRow(Panel ownerControl)
		{
			int visibleScrollBarWidth = 0;

			if (ownerControl.VerticalScroll.Visible)
				visibleScrollBarWidth = VisibleScrollBarWidth;

			if (RowDesignWidth > ownerControl.Width - visibleScrollBarWidth)
				Width = ownerControl.Width - visibleScrollBarWidth;
			else
				Width = RowDesignWidth;
			return RowDesignWidth - Width;
		}

		/// <summary>
		/// Checks only direct child controls; it returns false when nothing in the row has focus.
		/// </summary>
		public bool RowHasFocus()
		{
			foreach (Control control in Controls)
				if (control.Focused)
					return true;

			return false;
		}
	}
}
