/*
 * Fills five option rows and five check box rows from a report's tab-separated text, and turns the
 * rows back into that text. SetCheckAndOptionValues runs on the built controls before the window
 * is shown. The Get methods read the rows after it closes, and IsOK tells whether OK closed it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// Edits the check boxes and options a custom report offers on the report printing screen
	/// (13-3 Edit > Check Boxes/Options): up to five of each, with its caption and whether it
	/// starts ticked. The values are kept as the report file keeps them and report printing
	/// reads them: options as "true"/"false" and caption pairs, check boxes as 0/1 and caption
	/// pairs, each value tab-ended. Only lines with a caption are kept.
	/// </summary>
	internal class CheckBoxesAndOptions : VbxForm
	{
		private const int Count = 5;
		private readonly RadioButton[] optDefault = new RadioButton[Count];
		private readonly TextBox[] txtOption = new TextBox[Count];
		private readonly CheckBox[] chkDefault = new CheckBox[Count];
		private readonly TextBox[] txtCheck = new TextBox[Count];
		private Label lblOptions;
		private Label lblChecks;
		private Button cmdOK;
		private Button cmdCancel;

		public bool IsOK { get; private set; }

		public CheckBoxesAndOptions()
		{
			InitializeComponent();
		}

		public void SetCheckAndOptionValues(string checkboxes, string options)
		{
			// Each pass takes two fields off the front of the string: the default flag and then
			// the caption. The loop stops after five rows or when the string runs out. For
			// example, "\"true\"\tDetail\t\"false\"\tSummary\t" selects row 1 with Detail and
			// fills row 2 with Summary.
			for (int index = 0; index < Count && options.Length > 0; index++)
			{
				// All five option buttons sit on the form, so checking one unchecks the others; if
				// several are stored as "true", the last one wins.
				optDefault[index].Checked = MBString.Str_Nxt_Str(1, ref options, "\t").Replace("\"", "").ToLower() == "true";
				txtOption[index].Text = MBString.Str_Nxt_Str(1, ref options, "\t");
			}
			for (int index = 0; index < Count && checkboxes.Length > 0; index++)
			{
				// Any nonzero number ticks the box.
				chkDefault[index].Checked = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref checkboxes, "\t")) != 0;
				txtCheck[index].Text = MBString.Str_Nxt_Str(1, ref checkboxes, "\t");
			}
		}

		public string GetOptionValues()
		{
			StringBuilder values = new StringBuilder();
			for (int index = 0; index < Count; index++)
			{
				// Blank rows are skipped, so later rows move up the next time the text is loaded.
				if (txtOption[index].Text.Trim().Length == 0) continue;
				values.Append("\"" + (optDefault[index].Checked ? "true" : "false") + "\"\t" + txtOption[index].Text.Trim() + "\t");
			}
			return values.ToString();
		}

		public string GetCheckboxValues()
		{
			StringBuilder values = new StringBuilder();
			for (int index = 0; index < Count; index++)
			{
				if (txtCheck[index].Text.Trim().Length == 0) continue;
				// For example, a ticked "Show totals" row gives "1\tShow totals\t".
				values.Append((chkDefault[index].Checked ? "1" : "0") + "\t" + txtCheck[index].Text.Trim() + "\t");
			}
			return values.ToString();
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// IsOK stays false when the window closes any other way.
			IsOK = true;
			Close();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			lblOptions = new Label();
			lblOptions.AutoSize = true;
			lblOptions.Location = new Point(12, 12);
			lblOptions.Text = "Options (the selected one is the default)";
			lblChecks = new Label();
			lblChecks.AutoSize = true;
			lblChecks.Location = new Point(12, 160);
			lblChecks.Text = "Check boxes (ticked ones start ticked)";
			this.Controls.Add(lblOptions);
			this.Controls.Add(lblChecks);
			for (int index = 0; index < Count; index++)
			{
				optDefault[index] = new RadioButton();
				optDefault[index].Location = new Point(12, 34 + index * 24);
				optDefault[index].Size = new Size(20, 20);
				txtOption[index] = new TextBox();
				txtOption[index].Location = new Point(36, 34 + index * 24);
				txtOption[index].Size = new Size(300, 20);
				chkDefault[index] = new CheckBox();
				chkDefault[index].Location = new Point(12, 182 + index * 24);
				chkDefault[index].Size = new Size(20, 20);
				txtCheck[index] = new TextBox();
				txtCheck[index].Location = new Point(36, 182 + index * 24);
				txtCheck[index].Size = new Size(300, 20);
				this.Controls.AddRange(new Control[] { optDefault[index], txtOption[index], chkDefault[index], txtCheck[index] });
			}
			cmdOK = new Button();
			cmdOK.Location = new Point(180, 312);
			cmdOK.Size = new Size(75, 25);
			cmdOK.Text = "OK";
			cmdOK.Click += new EventHandler(cmdOK_Click);
			cmdCancel = new Button();
			cmdCancel.Location = new Point(261, 312);
			cmdCancel.Size = new Size(75, 25);
			cmdCancel.Text = "Cancel";
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			this.Controls.Add(cmdOK);
			this.Controls.Add(cmdCancel);
			this.AcceptButton = cmdOK;
			this.CancelButton = cmdCancel;
			this.ClientSize = new Size(350, 349);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckBoxesAndOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Check Boxes and Options";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
