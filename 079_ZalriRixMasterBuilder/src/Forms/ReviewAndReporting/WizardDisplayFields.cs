/*
 * Lets the user pick report columns from a field picker, put them in order, choose up to three
 * group fields among those columns and list sort fields, reading and writing all of it on
 * WizardManager.DefInstance. Load copies the wizard's current choices into the lists. Next and
 * Back first write the choices back through SaveChoices; then Next, Back and Cancel each set
 * wizard.StepResult, mark the step as chosen and close. In group-and-sort-only mode the column
 * list is locked, Back is hidden and Next becomes Finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// The display fields step of the report, query and alert wizard (WizardManager step 4), and
	/// the group and sort editor of 13-3 (IsGroupSortStepOnly). Fields picked from the primary
	/// table and its related tables become the report's columns, in order; up to three of them
	/// group the report, and sort fields order it. The choices go back to the wizard's
	/// DisplayFields, Group1Field to Group3Field and SortFields.
	/// </summary>
	internal class WizardDisplayFields : VbxForm
	{
		private static WizardDisplayFields m_vb6FormDefInstance;

		private FieldPicker fieldPicker1;
		private Label lblDisplay;
		private ListBox lstDisplay;
		private Button btnRemove;
		private Button btnUp;
		private Button btnDown;
		private Label[] lblGroup = new Label[3];
		private ComboBox[] cmbGroup = new ComboBox[3];
		private Label lblSort;
		private ListBox lstSort;
		private Button btnAddSort;
		private Button btnRemoveSort;
		private Button btnBack;
		private Button btnNext;
		private Button btnCancel;

		private WizardManager wizard;
		/// <summary>
		/// Set by the step buttons so FormClosing can tell a chosen result from a title-bar close;
		/// every Load resets it.
		/// </summary>
		private bool _stepChosen;

		public static WizardDisplayFields DefInstance
		{
			get
			{
				// A disposed form is replaced by a new one, so each wizard pass gets a form that
				// can still be shown.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new WizardDisplayFields();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && !m_vb6FormDefInstance.IsDisposed;
		}

		public WizardDisplayFields()
		{
			InitializeComponent();
		}

		private void WizardDisplayFields_Load(object sender, EventArgs e)
		{
			wizard = WizardManager.DefInstance;
			_stepChosen = false;
			btnBack.Visible = !wizard.IsGroupSortStepOnly;
			btnNext.Text = wizard.IsGroupSortStepOnly ? "&Finish" : "&Next >";
			// Only the group and sort fields change when the report is already laid out.
			lstDisplay.Enabled = btnRemove.Enabled = btnUp.Enabled = btnDown.Enabled = !wizard.IsGroupSortStepOnly;

			// The connection is needed only while the picker fills its table list, and it is
			// disposed as soon as that is done.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				fieldPicker1.PopulateTableList(connection, wizard.PrimaryTable, wizard.IsGettingFirstLevelTablesOnly);
			}
			if (wizard.IsListFieldsByNameChecked)
			{
				fieldPicker1.CheckListFieldsByName();
			}
			// The columns are loaded before FillGroupLists so that the group lists offer them.
			foreach (string field in wizard.DisplayFields) lstDisplay.Items.Add(field);
			foreach (string field in wizard.SortFields) lstSort.Items.Add(field);
			FillGroupLists();
			// A saved group field that is no longer a column falls back to the blank first entry.
			SelectGroup(0, wizard.Group1Field);
			SelectGroup(1, wizard.Group2Field);
			SelectGroup(2, wizard.Group3Field);
		}

		// A report groups on its own columns.
		private void FillGroupLists()
		{
			for (int level = 0; level < 3; level++)
			{
				// Each rebuild keeps the current group choice while that field is still a column.
				// For example, removing the column chosen as Group 2 resets Group 2 to blank,
				// which means no group.
				string current = cmbGroup[level].Text;
				cmbGroup[level].Items.Clear();
				cmbGroup[level].Items.Add(string.Empty);
				foreach (object field in lstDisplay.Items) cmbGroup[level].Items.Add(field);
				SelectGroup(level, current);
			}
		}

		private void SelectGroup(int level, string field)
		{
			// Null is matched as the empty string, so it selects the blank entry at index 0.
			int index = cmbGroup[level].Items.IndexOf(field ?? string.Empty);
			cmbGroup[level].SelectedIndex = index >= 0 ? index : 0;
		}

		private void fieldPicker1_FieldSelected(object sender, FieldSelectedEventArgs e)
		{
			// Duplicates are ignored, so each field appears only once as a column.
			if (wizard.IsGroupSortStepOnly || string.IsNullOrEmpty(e.TableDotField)) return;
			if (!lstDisplay.Items.Contains(e.TableDotField))
			{
				lstDisplay.Items.Add(e.TableDotField);
				FillGroupLists();
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (lstDisplay.SelectedIndex < 0) return;
			lstDisplay.Items.RemoveAt(lstDisplay.SelectedIndex);
			FillGroupLists();
		}

		private void MoveSelected(ListBox list, int step)
		{
			int index = list.SelectedIndex;
			// For example, with three items and the last one selected, a step of 1 would reach
			// index 3, which is out of range, so nothing moves.
			if (index < 0 || index + step < 0 || index + step >= list.Items.Count) return;
			object item = list.Items[index];
			list.Items.RemoveAt(index);
			list.Items.Insert(index + step, item);
			list.SelectedIndex = index + step;
		}

		private void btnUp_Click(object sender, EventArgs e) { MoveSelected(lstDisplay, -1); }

		private void btnDown_Click(object sender, EventArgs e) { MoveSelected(lstDisplay, 1); }

		private void btnAddSort_Click(object sender, EventArgs e)
		{
			// Sort fields are taken from the picker's current selection, not from a double-click,
			// and each one is added only once.
			string field = fieldPicker1.SelectedTableDotField;
			if (!string.IsNullOrEmpty(field) && !lstSort.Items.Contains(field))
			{
				lstSort.Items.Add(field);
			}
		}

		private void btnRemoveSort_Click(object sender, EventArgs e)
		{
			if (lstSort.SelectedIndex >= 0) lstSort.Items.RemoveAt(lstSort.SelectedIndex);
		}

		private void SaveChoices()
		{
			if (!wizard.IsGroupSortStepOnly)
			{
				// Widths and alignment belong to the columns as they were; new columns take the defaults.
				List<string> previous = new List<string>(wizard.DisplayFields);
				Dictionary<int, int> widths = new Dictionary<int, int>();
				Dictionary<int, bool> alignedRight = new Dictionary<int, bool>();
				wizard.DisplayFields = new List<string>();
				foreach (object field in lstDisplay.Items)
				{
					wizard.DisplayFields.Add(field.ToString());
					// before is the field's 1-based position in the old column list, or 0 if the
					// field is new. For example, old columns A,B,C reordered to C,A give C's old
					// width key 3 the new key 1, and A's key 1 becomes 2.
					int before = previous.IndexOf(field.ToString()) + 1;
					int now = wizard.DisplayFields.Count;
					int width;
					bool right;
					if (before > 0 && wizard.DisplayFieldsColumnWidth.TryGetValue(before, out width)) widths[now] = width;
					if (before > 0 && wizard.DisplayFieldsAlignedRight.TryGetValue(before, out right)) alignedRight[now] = right;
				}
				wizard.DisplayFieldsColumnWidth = widths;
				wizard.DisplayFieldsAlignedRight = alignedRight;
			}
			// Group and sort fields are saved in both modes; a blank group text means no group.
			wizard.Group1Field = cmbGroup[0].Text;
			wizard.Group2Field = cmbGroup[1].Text;
			wizard.Group3Field = cmbGroup[2].Text;
			wizard.SortFields = new List<string>();
			foreach (object field in lstSort.Items) wizard.SortFields.Add(field.ToString());
			wizard.IsListFieldsByNameChecked = fieldPicker1.IsListFieldsByNameChecked();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			// An empty column list blocks only the full wizard, because in group-and-sort-only
			// mode the columns cannot be edited here.
			if (!wizard.IsGroupSortStepOnly && lstDisplay.Items.Count == 0)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Select at least one field to display.");
				return;
			}
			SaveChoices();
			wizard.StepResult = wizard.IsGroupSortStepOnly ? WizardManager.WizardStepResult.Done : WizardManager.WizardStepResult.ShowNextStep;
			_stepChosen = true;
			Close();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			// Back saves as well, so the choices are still there when the wizard returns to this
			// step.
			SaveChoices();
			wizard.StepResult = WizardManager.WizardStepResult.ShowPreviousStep;
			_stepChosen = true;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// In group-and-sort-only mode Cancel closes without asking.
			if (wizard.IsGroupSortStepOnly || MBMessageBox.mbMsgBox("Do you want to cancel out of the wizard?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
				_stepChosen = true;
				Close();
			}
		}

		private void WizardDisplayFields_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window from its title bar cancels, as the Cancel button does.
			if (wizard != null && !_stepChosen)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
			}
		}

		private static Button NewButton(string text, int left, int top, EventHandler click)
		{
			Button button = new Button();
			button.Location = new Point(left, top);
			button.Size = new Size(75, 25);
			button.Text = text;
			button.Click += click;
			return button;
		}

		private void InitializeComponent()
		{
			fieldPicker1 = new FieldPicker();
			lblDisplay = new Label();
			lstDisplay = new ListBox();
			lblSort = new Label();
			lstSort = new ListBox();
			this.SuspendLayout();
			fieldPicker1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			fieldPicker1.Location = new Point(8, 8);
			fieldPicker1.Name = "fieldPicker1";
			fieldPicker1.Size = new Size(300, 440);
			fieldPicker1.TabIndex = 0;
			fieldPicker1.FieldSelected += new FieldSelectedEventHandler(fieldPicker1_FieldSelected);
			lblDisplay.AutoSize = true;
			lblDisplay.Location = new Point(316, 8);
			lblDisplay.Text = "Fields to display (double-click a field to add it)";
			lstDisplay.IntegralHeight = false;
			lstDisplay.Location = new Point(316, 28);
			lstDisplay.Size = new Size(260, 220);
			lstDisplay.TabIndex = 1;
			btnRemove = NewButton("&Remove", 584, 28, btnRemove_Click);
			btnUp = NewButton("Move &Up", 584, 58, btnUp_Click);
			btnDown = NewButton("Move &Down", 584, 88, btnDown_Click);
			for (int level = 0; level < 3; level++)
			{
				lblGroup[level] = new Label();
				lblGroup[level].AutoSize = true;
				lblGroup[level].Location = new Point(316, 262 + level * 28);
				lblGroup[level].Text = "Group " + (level + 1).ToString();
				cmbGroup[level] = new ComboBox();
				cmbGroup[level].DropDownStyle = ComboBoxStyle.DropDownList;
				cmbGroup[level].Location = new Point(376, 259 + level * 28);
				cmbGroup[level].Size = new Size(200, 21);
				cmbGroup[level].TabIndex = 5 + level;
			}
			lblSort.AutoSize = true;
			lblSort.Location = new Point(316, 350);
			lblSort.Text = "Sort by";
			lstSort.IntegralHeight = false;
			lstSort.Location = new Point(376, 350);
			lstSort.Size = new Size(200, 98);
			lstSort.TabIndex = 8;
			btnAddSort = NewButton("Add &Sort", 584, 350, btnAddSort_Click);
			btnRemoveSort = NewButton("Remo&ve Sort", 584, 380, btnRemoveSort_Click);
			btnBack = NewButton("< &Back", 422, 458, btnBack_Click);
			btnNext = NewButton("&Next >", 503, 458, btnNext_Click);
			btnCancel = NewButton("Cancel", 584, 458, btnCancel_Click);
			this.ClientSize = new Size(668, 491);
			this.Controls.AddRange(new Control[] { fieldPicker1, lblDisplay, lstDisplay, btnRemove, btnUp, btnDown, lblSort, lstSort, btnAddSort, btnRemoveSort, btnBack, btnNext, btnCancel });
			this.Controls.AddRange(lblGroup);
			this.Controls.AddRange(cmbGroup);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardDisplayFields";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Report Wizard - Display Fields";
			this.Load += new EventHandler(WizardDisplayFields_Load);
			this.FormClosing += new FormClosingEventHandler(WizardDisplayFields_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
