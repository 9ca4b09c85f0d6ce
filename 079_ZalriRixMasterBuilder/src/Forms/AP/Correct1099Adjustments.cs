/*
 * Backs a dialog that re-dates or deletes every vndbal adjustment row with a given date, for all
 * vendors. Text1[1] holds the existing date and Text1[2] the new one; index 0 of Text1 stays
 * empty. The update and delete handlers validate the fields, ask for confirmation, run one query
 * inside a VNDBAL transaction and report how many rows changed. Changes is passed by reference
 * through FormManager's key, focus and load helpers, and the cancel and closing paths consult it
 * to decide whether to close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.DBPort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Correct1099Adjustments : VbxForm
	{

		#region Member Variables

		/// <summary>
		/// Unsaved-edit counter shared with FormManager by reference; the update and delete
		/// handlers reset it to 0 only when they run to the end, so an early validation return
		/// leaves it nonzero.
		/// </summary>
		private int Changes;

		#endregion

		#region ActiveX Component Replacement Variables

		#endregion

		/// <summary>What FormManager.Frm_Ext_Msg answers: Cancel (no action) and Yes.</summary>
		private static class DBConstants { public const int RTN_NOACT = 2, RTN_YES = 6; }

		#region Constructors
		static Correct1099Adjustments m_vb6FormDefInstance;
		static bool m_InitializingDefInstance;
		/// <summary>
		/// Lazily creates the shared instance, and creates a new one once the old form is disposed.
		/// </summary>
		public static Correct1099Adjustments DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag tells the constructor to register the instance being built as the
					// default one.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Correct1099Adjustments();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set { m_vb6FormDefInstance = value; }
		}

		public Correct1099Adjustments()
			: base()
		{
			// Outside DefInstance, a new form becomes the default only when the program's entry
			// point is declared on this type; any exception from that check, such as a null
			// EntryPoint, is swallowed.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it copies the text boxes that call creates
			// into Text1.
			InitializeText1();
		}
		#endregion

		#region Event Handlers


		private void btnCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case DBConstants.RTN_NOACT:
					return;

				case DBConstants.RTN_YES:
					// The update handler resets Changes to 0 only on success; if validation or the
					// confirmation stops it, Changes stays nonzero and the dialog stays open.
					btnUpdate.PerformClick();
					if (Changes != 0)
					{
						return;
					}

					break;
			}

			Close();
		}

		private void Correct1099Adjustments_Load(System.Object eventSender, System.EventArgs eventArgs)
		{

			string strFileName = String.Empty;
			strFileName = "vndbal";

			// Loads against the vndbal table, the table named in both text boxes' DataField.
			FormManager.Frm_Frm_Lod(ref Changes, strFileName, this, false);

            // The Canada edition swaps "1099" for "T5018" in the captions; this comes before the
            // resize, so the width is computed from Label1 after its text changes.
            if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                this.Text = this.Text.Replace("1099", "T5018");
                Label1.Text = Label1.Text.Replace("1099", "T5018");
                lblViewAdjustments.Text = lblViewAdjustments.Text.Replace("1099", "T5018");
            }

            //Now resize the form
			int wVal_origFormWidth = this.Width;
			int wVal_Diff = this.Width - this.ClientSize.Width;  //width of the form borders
			int wVal_newFormWidth = 0;
			int wVal_leftControl = Label1.Left;
			// The width puts Label1's left margin on both sides plus the border width; say Left is
			// 21, Width 351 and borders 16: 21*2+16+351 = 409.
			wVal_newFormWidth = wVal_leftControl * 2 + wVal_Diff + Label1.Width;

			//change the width of the form, and calculate the x-axis left offset
			int wVal_xAxisOffset = wVal_newFormWidth - wVal_origFormWidth;
			this.Width = wVal_newFormWidth;

			for (int i = 1; i < 3; i++)
			{  //Text1
                Text1[i].Left += wVal_xAxisOffset;
			}
			// Right-aligns each caption against its text box with a 4-pixel gap scaled by
			// dpiFactor, so at 1.5 the gap is 6.
			lblText1.Left = Text1[1].Left - lblText1.Width - (int)(4 * GlobalConstants.dpiFactor);
			lblText2.Left = Text1[2].Left - lblText2.Width - (int)(4 * GlobalConstants.dpiFactor);
			btnDelete.Left += wVal_xAxisOffset;
			btnUpdate.Left += wVal_xAxisOffset;
			btnCancel.Left += wVal_xAxisOffset;

		}

		private void btnUpdate_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			if (Text1[1].Text.Length == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing date.");
				FormManager.Frm_Set_Fcs(Text1[1]);
				return;
			}

			if (Text1[2].Text.Length == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing date.");
				FormManager.Frm_Set_Fcs(Text1[2]);
				return;
			}

			DateTime existingDate;
			// Only the existing date is parsed; the new date is checked just for being non-empty.
			if (!DateTime.TryParse(Text1[1].Text, out existingDate))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Invalid date.");
				FormManager.Frm_Set_Fcs(Text1[1]);
				return;
			}

			string message = "All existing adjustments, for all vendors, " +
					"with the date of " + Text1[1].Text + " will be assigned the new date of "
					+ Text1[2].Text + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
					"Are you sure you want to continue?";

			// Button1 makes Yes the default here, while delete defaults to its second button.
			if (AskWithScrollableMessage(message, ScrollableMessage.MsgBoxDefaultButton.Button1) !=
					System.Windows.Forms.DialogResult.Yes)
			{

				return;
			}


			this.Cursor = Cursors.WaitCursor;

			DBFunctions.Dbs_BeginTran("VNDBAL");
			// The typed text goes between # marks as a date literal in the selection query.
			string whereClause = "Select recnum from vndbal where trndte = #" + Text1[1].Text + "#";

			int updatedRecords = DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, whereClause, "trndte", Text1[2].Text);

			DBFunctions.Dbs_CommitTran();

			this.Cursor = Cursors.Default;
			// The row count picks the wording: 0 says none matched, 1 uses the singular, and any
			// other count is shown as a number.
			if (updatedRecords == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("No adjustments updated. There are no existing adjustments with the date of " + Text1[1].Text + ".");
			}
			else if (updatedRecords == 1)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("One adjustment has been updated with the new date.");
			}
			else
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox(updatedRecords + " adjustments have been updated with the new date.");
			}


			Changes = 0;

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (Text1[1].Text.Length == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing date.");
				FormManager.Frm_Set_Fcs(Text1[1]);
				return;
			}

			DateTime existingDate;
			if (!DateTime.TryParse(Text1[1].Text, out existingDate))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Invalid date.");
				FormManager.Frm_Set_Fcs(Text1[1]);
				return;
			}

			string message = "WARNING: All existing adjustments, for all vendors, " +
					"with the date of " + Text1[1].Text + " will be deleted."
					+ GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
					"Are you sure you want to continue?";

			// Button2 is the default, so pressing Enter on this warning answers No.
			if (AskWithScrollableMessage(message, ScrollableMessage.MsgBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}


			this.Cursor = Cursors.WaitCursor;

			DBFunctions.Dbs_BeginTran("VNDBAL");
			string whereClause = "Select recnum from vndbal where trndte = #" + Text1[1].Text + "#";

			int deletedRecords = ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "vndbal", whereClause);

			DBFunctions.Dbs_CommitTran();

			this.Cursor = Cursors.Default;
			if (deletedRecords == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("No adjustments deleted. There are no existing adjustments with the date of " + Text1[1].Text + ".");
			}
			else if (deletedRecords == 1)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("One adjustment has been deleted.");
			}
			else
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox(deletedRecords + " adjustments have been deleted.");
			}


			Changes = 0;
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Gives 1 or 2, the box's slot in Text1.
			int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier flags sit in the high word of KeyData, so Shift gives 1, Control 2 and
			// Alt 4, combined as bits.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);
			// FormManager signals a rejected key by setting KeyAscii to 0, which marks the key as
			// handled.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Lfc(Text1[Index]);
		}

		private void Correct1099Adjustments_FormClosing(object sender, FormClosingEventArgs eventArgs)
		{
			// Only user, shutdown and Task Manager closes prompt about unsaved changes; any other
			// close reason closes without asking.
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(Changes))
					{
						case DBConstants.RTN_NOACT:
							eventArgs.Cancel = true;
							return;

						case DBConstants.RTN_YES:
							btnUpdate.PerformClick();
							// If the update stopped before resetting Changes, the close is
							// cancelled so the edits stay on screen.
							if (Changes != 0)
							{
								eventArgs.Cancel = true;
							}

							break;
					}

					break;
			}


		}

		private void lblViewAdjustments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string title = "1099 Balance Startup/Adjustment Records";
            if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                title = "T5018 Balance Startup/Adjustment Records";
            }
			// The grid form is driven by these globals, so they must be set before Frm_Shw_Frm
			// opens it.
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgTxt = "Select vndbal.vndnum,vndbal.trndte,vndbal.balnce from vndbal order by vndbal.vndnum";
			GlobalConstants.DlgTtl = title;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		private void lblViewAdjustments_MouseEnter(object sender, EventArgs e)
		{
			// Builds a new Font with the same family and size, changing only the style.
			this.lblViewAdjustments.Font = new Font(this.lblViewAdjustments.Font.FontFamily, this.lblViewAdjustments.Font.Size, FontStyle.Bold);
		}

		private void lblViewAdjustments_MouseLeave(object sender, EventArgs e)
		{
			this.lblViewAdjustments.Font = new Font(this.lblViewAdjustments.Font.FontFamily, this.lblViewAdjustments.Font.Size, FontStyle.Regular);
		}

		private void Correct1099Adjustments_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Required when the form has a "Foreach (Control ctlControl in Controls)" statement.
			UIManagement.FormManager.Frm_Unl_Glb(this);
		}
		#endregion

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ZalriRix.MasterBuilder.ProductHelp.ShowHelp(this.HelpContextID);
		}
	
		/// <summary>A Yes/No warning in the scrollable message window, as the payroll screens show theirs.</summary>
		private System.Windows.Forms.DialogResult AskWithScrollableMessage(string message, ScrollableMessage.MsgBoxDefaultButton defaultButton)
		{
			// The using block disposes the message window once Show returns the answer.
			using (ScrollableMessage question = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
			{
				return question.Show(message, ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.YesNo, defaultButton);
			}
		}
	}
}
