/*
 * Builds one prompt row per distinct variable token found in the incoming calculations and hands
 * the typed values to the report run. Load rebuilds everything from GlobalConstants.DlgTxt each
 * time the window loads, keeping _variables and _entries in step with one text box per token. OK
 * checks and converts each value in that order, and FormClosing turns any close without OK into a
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using GlobalValues = ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Asks for the values of the variables a report's calculations hold, written "{name[T]}" with
	/// T = D (date), N (number) or S (text). GlobalConstants.DlgTxt brings the calculations in as
	/// tab-separated fields, where the field before a calculation's expression is its
	/// description, used as the prompt. OK leaves the names in GlobalValues.VarLst (comma list) and
	/// the values in GlobalValues.VarDta at the same 1-based position, which is how the report
	/// run reads them; Cancel sets GlobalConstants.DlgRtn to "cancel".
	/// </summary>
	internal class ReportVariables : VbxForm
	{
		private static ReportVariables m_vb6FormDefInstance;
		/// <summary>
		/// Group 1 is the name, any text without braces or brackets, and group 2 is the type
		/// letter: "{From[D]}" gives From and D.
		/// </summary>
		private static readonly Regex VariablePattern = new Regex(@"\{([^{}\[\]]+)\[([DNS])\]\}");

		private Panel pnlVariables;
		private Button cmd_OK;
		private Button cmd_Cancel;

		private readonly List<string> _variables = new List<string>();
		private readonly List<TextBox> _entries = new List<TextBox>();
		private bool _accepted;

		public static ReportVariables DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new ReportVariables();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public ReportVariables()
		{
			InitializeComponent();
		}

		private void ReportVariables_Load(object sender, EventArgs e)
		{
			_variables.Clear();
			_entries.Clear();
			_accepted = false;
			pnlVariables.Controls.Clear();
			GlobalConstants.DlgRtn = string.Empty;

			string[] fields = GlobalConstants.DlgTxt.Split('\t');
			int top = 8;
			for (int index = 0; index < fields.Length; index++)
			{
				foreach (Match match in VariablePattern.Matches(fields[index]))
				{
					// Tokens are compared whole, so the same token found twice gets one row, while
					// "{X[D]}" and "{X[N]}" get two, and VarLst lists the whole tokens.
					if (_variables.Contains(match.Value)) continue;
					_variables.Add(match.Value);

					// The prompt is the field before, trimmed, if it is not blank and holds no
					// variable; otherwise it is the name, so "Start date\t{From[D]}" asks "Start
					// date".
					string prompt = index > 0 && fields[index - 1].Trim().Length > 0 && !VariablePattern.IsMatch(fields[index - 1])
						? fields[index - 1].Trim() : match.Groups[1].Value;
					Label label = new Label();
					label.AutoSize = false;
					label.Location = new Point(8, top + 3);
					label.Size = new Size(220, 20);
					label.Text = prompt;
					TextBox entry = new TextBox();
					entry.Location = new Point(236, top);
					entry.Size = new Size(150, 20);
					entry.Tag = match.Groups[2].Value;
					entry.TabIndex = _entries.Count;
					if (match.Groups[2].Value == "D")
					{
						entry.Text = MBDate.CurDte();
					}
					pnlVariables.Controls.Add(label);
					pnlVariables.Controls.Add(entry);
					_entries.Add(entry);
					top += 26;
				}
			}
			// Rows are 26 pixels apart starting at 8, so three rows give top 86 and a client
			// height of 142; past 420 the height stops growing and the panel scrolls.
			this.ClientSize = new Size(this.ClientSize.Width, Math.Min(top, 420) + 56);
			if (_entries.Count > 0)
			{
				this.ActiveControl = _entries[0];
			}
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			// Holds one slot more than there are variables, leaving index 0 unused so that value n
			// sits at the same 1-based place as the n-th name in VarLst.
			string[] values = new string[_variables.Count + 1];
			for (int index = 0; index < _entries.Count; index++)
			{
				TextBox entry = _entries[index];
				string value = entry.Text.Trim();
				switch ((string)entry.Tag)
				{
					case "D":
						// An empty result from FormatDate rejects the entry; nothing is stored,
						// and the window stays open on that box.
						string date = MBDate.FormatDate(value);
						if (date.Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to continue. Enter a valid date.");
							entry.Focus();
							return;
						}
						value = date;
						break;
					case "N":
						// Numbers are stored in Str_Num_Val's parsed form, while text values stay
						// as typed, trimmed.
						value = MBString.Str_Num_Val(value).ToString();
						break;
				}
				values[index + 1] = value;
			}
			GlobalValues.VarLst = string.Join(",", _variables);
			GlobalValues.VarDta = values;
			GlobalConstants.DlgRtn = string.Empty;
			// Set before Close so that FormClosing does not mark the report cancelled.
			_accepted = true;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void ReportVariables_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window in any way but OK cancels the report.
			if (!_accepted)
			{
				GlobalConstants.DlgRtn = "cancel";
			}
		}

		private void InitializeComponent()
		{
			pnlVariables = new Panel();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			pnlVariables.AutoScroll = true;
			pnlVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlVariables.Location = new Point(4, 4);
			pnlVariables.Name = "pnlVariables";
			pnlVariables.Size = new Size(396, 160);
			cmd_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmd_OK.Location = new Point(244, 172);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new Size(75, 25);
			cmd_OK.TabIndex = 100;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmd_Cancel.Location = new Point(325, 172);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new Size(75, 25);
			cmd_Cancel.TabIndex = 101;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new Size(404, 204);
			this.Controls.Add(pnlVariables);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportVariables";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Report Variables";
			this.Load += new EventHandler(ReportVariables_Load);
			this.FormClosing += new FormClosingEventHandler(ReportVariables_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
