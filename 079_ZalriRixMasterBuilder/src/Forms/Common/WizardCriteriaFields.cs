/*
 * On load, fills the field picker for the wizard's primary table and adds a CriteriaRow for each
 * stored SelectFields index, splitting its criteria string into the row's six parts. Picking a
 * field adds a blank row. _rows holds the row order, and ArrangeRows renumbers and restacks the
 * rows after every add, delete or move. SaveRows rewrites both wizard dictionaries from _rows, so
 * the saved indexes always run 1 to n with no gaps. Every exit sets StepResult before closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The selection criteria step of the report, query and alert wizard (WizardManager step 5),
	/// and the criteria editor of 13-3. Fields picked from the primary table and its related
	/// tables become criteria rows; on Next or Finish the rows go back to the wizard as
	/// SelectFields (table.field) and CriteriaByIndex (six tab-ended values: and/or, open
	/// bracket, comparison, first value, second value, close bracket), paired by index from 1.
	/// </summary>
	internal class WizardCriteriaFields : VbxForm
	{
		/// <summary>
		/// The shared window; the DefInstance getter makes a new one when this is null or disposed.
		/// </summary>
		private static WizardCriteriaFields m_vb6FormDefInstance;

		private FieldPicker fieldPicker1;
		private Label lblCriteria;
		private Panel pnlCriteria;
		private Button btnBack;
		private Button btnNext;
		private Button btnCancel;

		/// <summary>
		/// Row order: a row's position + 1 becomes its number and its key when saved.
		/// </summary>
		private readonly List<CriteriaRow> _rows = new List<CriteriaRow>();
		private WizardManager wizard;
		private bool _stepChosen;

		public static WizardCriteriaFields DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new WizardCriteriaFields();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// True when a shared window exists and is not disposed.
		/// </summary>
		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && !m_vb6FormDefInstance.IsDisposed;
		}

		public WizardCriteriaFields()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Called when the window that started the wizard closes: the wizard is dropped with it.
		/// </summary>
		public void ResetVariablesOnParentClose()
		{
			// wizard is null when the window never loaded; in that case the window is only closed.
			if (wizard != null)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
			}
			Close();
		}

		/// <summary>
		/// Finish ends the wizard when only criteria are being edited or the wizard is not an alert
		/// wizard.
		/// </summary>
		private bool IsLastStep
		{
			get { return wizard.IsCriteriaStepOnly || wizard.Type != WizardManager.WizardType.Alert; }
		}

		private void WizardCriteriaFields_Load(object sender, EventArgs e)
		{
			wizard = WizardManager.DefInstance;
			_stepChosen = false;
			// Finishing here ends the wizard; only an alert goes on to its settings.
			btnNext.Text = IsLastStep ? "&Finish" : "&Next >";
			// Back is hidden in criteria-only mode, which has no earlier step.
			btnBack.Visible = !wizard.IsCriteriaStepOnly;

			// One connection serves the picker and all stored rows, and it is disposed when the
			// using block ends.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				fieldPicker1.PopulateTableList(connection, wizard.PrimaryTable, wizard.IsGettingFirstLevelTablesOnly);
				// Walks keys 1 to Count and skips any index not present. A field with no criteria
				// gets an empty string and so a blank row.
				for (int index = 1; index <= wizard.SelectFields.Count; index++)
				{
					string field;
					if (!wizard.SelectFields.TryGetValue(index, out field)) continue;
					string criteria;
					wizard.CriteriaByIndex.TryGetValue(index, out criteria);
					AddRow(connection, field, criteria ?? string.Empty);
				}
			}
			ArrangeRows();
		}

		private void fieldPicker1_FieldSelected(object sender, FieldSelectedEventArgs e)
		{
			// An empty selection adds nothing.
			if (string.IsNullOrEmpty(e.TableDotField)) return;
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				AddRow(connection, e.TableDotField, string.Empty);
			}
			ArrangeRows();
		}

		private void AddRow(NorveTor.SQL.Connection connection, string tableDotField, string criteria)
		{
			CriteriaRow row = new CriteriaRow(connection, tableDotField, true, wizard.Type);
			// Empty criteria leave the row at its defaults.
			if (criteria.Length > 0)
			{
				// Each call takes the text up to the next tab and removes it from criteria. The
				// six reads must follow the order SaveRows writes in.
				row.AndOrValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
				row.OpenParenValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
				row.ComparisonValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
				row.ColumnOneValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
				row.ColumnTwoValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
				row.CloseParenValue = MBString.Str_Nxt_Stx(ref criteria, "\t");
			}
			_rows.Add(row);
			pnlCriteria.Controls.Add(row);
		}

		// Rows are numbered from 1 in their order and stacked down the panel.
		private void ArrangeRows()
		{
			// Starts from the panel's scroll offset, which is zero or negative, so rows stack
			// correctly when the panel is scrolled down.
			int top = pnlCriteria.AutoScrollPosition.Y;
			// The and/or choice is shown only when the wizard asks for it and OR logic is allowed.
			bool showAndOr = wizard.ShowAndOrCriteria && !wizard.IsDisallowingOrLogic;
			for (int index = 0; index < _rows.Count; index++)
			{
				CriteriaRow row = _rows[index];
				row.rowNumber = index + 1;
				row.Location = new Point(0, top);
				row.SetMyButtons(_rows.Count);
				row.EnableOrLogic(showAndOr, _rows.Count);
				top += row.Height;
			}
		}

		public void DeleteCriteria(CriteriaRow row)
		{
			_rows.Remove(row);
			pnlCriteria.Controls.Remove(row);
			// A deleted row is disposed, so it cannot be added back.
			row.Dispose();
			ArrangeRows();
		}

		public void MoveRowUp(CriteriaRow row)
		{
			int index = _rows.IndexOf(row);
			// The first row, or a row not in the list (index -1), stays where it is.
			if (index <= 0) return;
			_rows.RemoveAt(index);
			_rows.Insert(index - 1, row);
			ArrangeRows();
		}

		public void MoveRowDown(CriteriaRow row)
		{
			int index = _rows.IndexOf(row);
			// The last row, or a row not in the list, stays where it is.
			if (index < 0 || index >= _rows.Count - 1) return;
			_rows.RemoveAt(index);
			_rows.Insert(index + 1, row);
			ArrangeRows();
		}

		private void SaveRows()
		{
			// Both dictionaries are cleared first so deleted rows leave no stale keys behind.
			wizard.SelectFields.Clear();
			wizard.CriteriaByIndex.Clear();
			for (int index = 0; index < _rows.Count; index++)
			{
				CriteriaRow row = _rows[index];
				wizard.SelectFields.Add(index + 1, row.tableDotField);
				// Every part ends with a tab, including the last, so each of AddRow's six reads
				// finds its tab; parts a, b, c, d, e, f are saved as "a\tb\tc\td\te\tf\t".
				wizard.CriteriaByIndex.Add(index + 1, row.AndOrValue + "\t" + row.OpenParenValue + "\t" + row.ComparisonValue + "\t"
					+ row.ColumnOneValue + "\t" + row.ColumnTwoValue + "\t" + row.CloseParenValue + "\t");
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			SaveRows();
			wizard.StepResult = IsLastStep ? WizardManager.WizardStepResult.Done : WizardManager.WizardStepResult.ShowNextStep;
			_stepChosen = true;
			Close();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			SaveRows();
			wizard.StepResult = WizardManager.WizardStepResult.ShowPreviousStep;
			_stepChosen = true;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// In criteria-only mode Cancel closes without asking.
			if (wizard.IsCriteriaStepOnly || MBMessageBox.mbMsgBox("Do you want to cancel out of the wizard?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
				_stepChosen = true;
				Close();
			}
		}

		private void WizardCriteriaFields_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window from its title bar cancels, as the Cancel button does.
			if (wizard != null && !_stepChosen)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
			}
		}

		private void InitializeComponent()
		{
			fieldPicker1 = new FieldPicker();
			lblCriteria = new Label();
			pnlCriteria = new Panel();
			btnBack = new Button();
			btnNext = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			fieldPicker1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			fieldPicker1.Location = new Point(8, 8);
			fieldPicker1.Name = "fieldPicker1";
			fieldPicker1.Size = new Size(300, 440);
			fieldPicker1.TabIndex = 0;
			fieldPicker1.FieldSelected += new FieldSelectedEventHandler(fieldPicker1_FieldSelected);
			lblCriteria.AutoSize = true;
			lblCriteria.Location = new Point(316, 8);
			lblCriteria.Text = "Selection criteria (double-click a field to add it)";
			pnlCriteria.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlCriteria.AutoScroll = true;
			pnlCriteria.BorderStyle = BorderStyle.FixedSingle;
			pnlCriteria.Location = new Point(316, 28);
			pnlCriteria.Name = "pnlCriteria";
			pnlCriteria.Size = new Size(660, 420);
			pnlCriteria.TabIndex = 1;
			btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnBack.Location = new Point(739, 458);
			btnBack.Size = new Size(75, 25);
			btnBack.TabIndex = 2;
			btnBack.Text = "< &Back";
			btnBack.Click += new EventHandler(btnBack_Click);
			btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnNext.Location = new Point(820, 458);
			btnNext.Size = new Size(75, 25);
			btnNext.TabIndex = 3;
			btnNext.Text = "&Next >";
			btnNext.Click += new EventHandler(btnNext_Click);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location = new Point(901, 458);
			btnCancel.Size = new Size(75, 25);
			btnCancel.TabIndex = 4;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.ClientSize = new Size(984, 491);
			this.Controls.AddRange(new Control[] { fieldPicker1, lblCriteria, pnlCriteria, btnBack, btnNext, btnCancel });
			this.MinimizeBox = false;
			this.Name = "WizardCriteriaFields";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Report Wizard - Selection Criteria";
			this.Load += new EventHandler(WizardCriteriaFields_Load);
			this.FormClosing += new FormClosingEventHandler(WizardCriteriaFields_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
