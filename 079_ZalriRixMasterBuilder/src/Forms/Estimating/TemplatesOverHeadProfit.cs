/*
 * Dialog for editing overhead and profit percentages across nine cost types, one text box per type
 * in each of two panels. The owning code fills the boxes through SetRates, and after the dialog
 * closes it reads them back through GetRates; both map a box to an array slot by the digit at the
 * end of its name. Load labels the types 6 to 9 from the database. The key and focus handlers pass
 * the shared changes counter by reference to FormManager helpers.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using NorveTor.SQL;
	using ZalriRix.DataAccess;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.UIManagement;

	public partial class TemplatesOverHeadProfit : VbxForm
	{
		/// <summary>
		/// Passed by reference to the FormManager key and focus helpers, which keep it updated;
		/// this class never reads it directly.
		/// </summary>
		private int changes;
		private int updateOption;
		private string formBasicCaption = String.Empty;

		public TemplatesOverHeadProfit(int option)
		{
			InitializeComponent();

			updateOption = option;
		}

		private void TemplatesOverHeadProfit_Load(object sender, EventArgs e)
		{
			// Save the basic caption of the form
			formBasicCaption = base.Text;
			FormManager.Frm_Frm_Lod_Lite(this, true, false);

			// Fill in the user defined names
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
				// Types 1 to 5 keep their fixed designer captions; only 6 to 9 take the typnme of
				// the csttyp row whose recnum matches.
				this.lblType6.Text = MiddleMan.GetField(connection, "csttyp", "typnme", "6", "recnum");
				this.lblType7.Text = MiddleMan.GetField(connection, "csttyp", "typnme", "7", "recnum");
				this.lblType8.Text = MiddleMan.GetField(connection, "csttyp", "typnme", "8", "recnum");
				this.lblType9.Text = MiddleMan.GetField(connection, "csttyp", "typnme", "9", "recnum");
			}
		}

		private void onTextbox_Enter(object sender, EventArgs e)
		{
			VbxTextBox thisTextbox = (VbxTextBox)sender;

			// If empty, copy the value from the matching text box
			if (string.IsNullOrEmpty(thisTextbox.Text)) {
				// The type is the last character of the box name, for example "txtOver3" gives
				// "3".
				string type = int.Parse(thisTextbox.Name.Substring(thisTextbox.Name.Length - 1)).ToString();

				foreach (Control c in thisTextbox.Parent.Controls) {
					if (c.Name.EndsWith(type)) {
						VbxTextBox copyTextBox = (VbxTextBox)c;
						thisTextbox.Text = copyTextBox.Text;
						break;
					}
				}
			}

			FormManager.Frm_Txt_Gfc(ref this.changes, thisTextbox);
		}

		private void onTextbox_Leave(object sender, EventArgs e)
		{
			FormManager.Frm_Txt_Lfc((Control)sender);
		}

		private void onText_KeyDown(object sender, KeyEventArgs e)
		{
			// Dividing by 65536 moves the modifier bits down, so Shift gives 1, Control 2 and Alt
			// 4.
			FormManager.Frm_Key_Dwn((VbxTextBox)sender, (int)e.KeyCode, (int)e.KeyData / 65536, ref this.changes);
		}

		private void onText_KeyPress(object sender, KeyPressEventArgs e)
		{
			int KeyAscii = e.KeyChar;
			FormManager.Frm_Txt_Lng(ref this.changes, ref KeyAscii, (VbxTextBox)sender);
			// If the helper sets KeyAscii to zero, the keystroke is swallowed.
			e.Handled = KeyAscii == 0;
			e.KeyChar = Convert.ToChar(KeyAscii);
		}

		internal void SetRates(string[] overheadRates, string[] profitRates)
		{
			// Overhead panel
			foreach (Control c in this.pnlOverhead.Controls) {
				VbxTextBox item = (VbxTextBox)c;
				// The slot is the box's name digit, for example txtOver9 fills overheadRates[9],
				// so each array needs at least ten elements and slot 0 is never read.
				item.Text = overheadRates[int.Parse(item.Name.Substring(item.Name.Length - 1))];
			}

			// Profit panel
			foreach (Control c in this.pnlProfit.Controls) {
				VbxTextBox item = (VbxTextBox)c;
				item.Text = profitRates[int.Parse(item.Name.Substring(item.Name.Length - 1))];
			}
		}

		internal void GetRates(ref string[] overheadRates, ref string[] profitRates)
		{
			// Overhead panel
			foreach (Control c in this.pnlOverhead.Controls) {
				VbxTextBox item = (VbxTextBox)c;
				// This uses the same digit-to-slot mapping as SetRates, and only the array
				// elements are written.
				overheadRates[int.Parse(item.Name.Substring(item.Name.Length - 1))] = item.Text;
			}

			// Profit panel
			foreach (Control c in this.pnlProfit.Controls) {
				VbxTextBox item = (VbxTextBox)c;
				profitRates[int.Parse(item.Name.Substring(item.Name.Length - 1))] = item.Text;
			}
		}

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void Btn_Update_Click(object sender, System.EventArgs e)
		{
			string whichTakeoff;

			if (updateOption == 1) {
				whichTakeoff = "current grid in the";
			} else {
				whichTakeoff = "entire";
			}

			// The dialog closes with OK only on a Yes reply; otherwise it stays open for more
			// edits.
			if (Messaging.MBMessageBox.mbMsgBox("Reminder: This will update the " + whichTakeoff + " takeoff.\n\nDo you want to continue?", 4) == MBMessageBox.mbYes) {
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void TemplatesOverHeadProfit_Shown(object sender, System.EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			// Focusing the first overhead box runs onTextbox_Enter for it.
			this.txtOver1.Focus();
		}
	}
}
