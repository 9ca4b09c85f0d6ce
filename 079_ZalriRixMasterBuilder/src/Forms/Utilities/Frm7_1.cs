/*
 * Handles editing events for a company information form: combo box picks, check box toggles, the
 * helper buttons beside text boxes and a trimmed toolbar. Each edit sets the shared Changes field
 * to -1, which marks the form as changed. Key handling first checks two modes, field history and
 * security. In field history mode F12 opens a field's change history and every key is swallowed.
 * Otherwise the key goes to a shared UIManagement.FormManager routine. Control arrays are resolved
 * with Array.IndexOf on the sender, and a button's index selects the Text1 box with the same
 * index, so the arrays must stay aligned.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	internal partial class Frm7_1 : CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Set to -1 when a helper button gets focus or the mouse moves over one, and back to 0
		/// when the mouse leaves a button.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Form-wide change flag that every edit handler below sets to -1; Frm_Sht_Clk and
		/// Frm_Wnd_Clk receive it by ref, so they can set it too.
		/// </summary>
		private int Changes;
		private int FrmSave;
		private bool focusOnImportantNotes;

		#region Upgrade Support 

		private static Frm7_1 m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;

		#endregion

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_StateId;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private CodePort.Controls.VbxCheckBox _Check1_4;
		private CodePort.Controls.VbxTextBox _Text1_16;
		private CodePort.Controls.VbxTextBox _Text1_14;
		private CodePort.Controls.VbxTextBox _Text1_13;
		public CodePort.Controls.VbxComboBox ActTyp;
		private CodePort.Controls.VbxTextBox _Text1_12;
		private CodePort.Controls.VbxTextBox _Text1_11;
		private CodePort.Controls.VbxCheckBox _Check1_1;
		private CodePort.Controls.VbxCheckBox _Check1_2;
		private CodePort.Controls.VbxCheckBox _Check1_3;
		private System.Windows.Forms.Button _Qry_Btn_1;
		private CodePort.Controls.VbxTextBox _Text1_9;
		private CodePort.Controls.VbxTextBox _Text1_0;
		public CodePort.Controls.VbxComboBox Combo1;
		private CodePort.Controls.VbxTextBox _Text1_10;
		private CodePort.Controls.VbxTextBox _Text1_8;
		private CodePort.Controls.VbxTextBox _Text1_6;
		private CodePort.Controls.VbxTextBox _Text1_5;
		private CodePort.Controls.VbxTextBox _Text1_18;
		private CodePort.Controls.VbxTextBox _Text1_7;
		private CodePort.Controls.VbxTextBox _Text1_39;
		private CodePort.Controls.VbxTextBox _Text1_38;
		private CodePort.Controls.VbxTextBox _Text1_37;
		private CodePort.Controls.VbxTextBox _Text1_27;
		private CodePort.Controls.VbxTextBox _Text1_15;
		private CodePort.Controls.VbxTextBox _Text1_2;
		private CodePort.Controls.VbxTextBox _Text1_3;
		private CodePort.Controls.VbxTextBox _Text1_1;
		private CodePort.Controls.VbxTextBox _Text1_4;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private System.Windows.Forms.Button _Btn_Sht_0;
		public System.Windows.Forms.GroupBox Shape5;
		public System.Windows.Forms.GroupBox Shape3;
		public System.Windows.Forms.GroupBox grpboxACHOptions;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.TabControl SSTab1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private CodePort.Controls.VbxTextBox _Text1_21;
		private CodePort.Controls.VbxTextBox _Text1_22;
		public CodePort.Controls.VbxComboBox cmbIdCodeDesignator;
		private System.Windows.Forms.GroupBox grpboxCompanyBankInfo;
		private System.Windows.Forms.RadioButton radioOriginName2;
		private System.Windows.Forms.RadioButton radioOriginName1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private CodePort.Controls.VbxTextBox _Text1_23;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ToolStripMenuItem mnuSetAsCompanyArchive;
		private CodePort.Controls.VbxCheckBox _Check1_5;
		private System.Windows.Forms.Panel pnlOptionButtons;
		public CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.RadioButton radioDestinationRouting2;
		private System.Windows.Forms.RadioButton radioDestinationRouting1;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.RadioButton radioOriginRouting2;
		private System.Windows.Forms.RadioButton radioOriginRouting1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.RadioButton radioDestinationName2;
		private System.Windows.Forms.RadioButton radioDestinationName1;
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private CodePort.Controls.VbxTextBox _Text1_25;
		private CodePort.Controls.VbxTextBox _Text1_24;
		public CodePort.Controls.VbxComboBox ActTypVnd;
		public System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radioDestinationNameVendor2;
		private System.Windows.Forms.RadioButton radioDestinationNameVendor1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton radioOriginRoutingVendor2;
		private System.Windows.Forms.RadioButton radioOriginRoutingVendor1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		public CodePort.Controls.VbxComboBox cmbIdCodeDesignatorVendor;
		private CodePort.Controls.VbxCheckBox _Check1_7;
		private CodePort.Controls.VbxCheckBox _Check1_6;
		private CodePort.Controls.VbxCheckBox _Check1_8;
		private CodePort.Controls.VbxTextBox _Text1_29;
		private CodePort.Controls.VbxTextBox _Text1_28;
		private CodePort.Controls.VbxTextBox _Text1_26;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.RadioButton radioOriginNameVendor2;
		private System.Windows.Forms.RadioButton radioOriginNameVendor1;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.RadioButton radioDestinationRoutingVendor1;
		private System.Windows.Forms.RadioButton radioDestinationRoutingVendor2;
		private CodePort.Controls.VbxTextBox _Text1_30;
		private System.Windows.Forms.TabPage canadaVendorEFT;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.GroupBox groupBox3;
		private CodePort.Controls.VbxTextBox _Text1_43;
		public System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label11;
		private CodePort.Controls.VbxCheckBox _Check1_9;
		private CodePort.Controls.VbxCheckBox _Check1_10;
		private CodePort.Controls.VbxTextBox _Text1_40;
		private CodePort.Controls.VbxTextBox _Text1_44;
		private CodePort.Controls.VbxTextBox _Text1_41;
		private CodePort.Controls.VbxTextBox _Text1_42;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private CodePort.Controls.VbxTextBox _Text1_45;
		private CodePort.Controls.VbxTextBox _Text1_46;
		private CodePort.Controls.VbxTextBox _Text1_47;
		private CodePort.Controls.VbxTextBox _Text1_48;
		private System.Windows.Forms.TabPage canadaPayroll;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.GroupBox groupBox7;
		private CodePort.Controls.VbxTextBox _Text1_50;
		private CodePort.Controls.VbxTextBox _Text1_51;
		public System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox9;
		private CodePort.Controls.VbxTextBox _Text1_55;
		private CodePort.Controls.VbxTextBox _Text1_56;
		private CodePort.Controls.VbxTextBox _Text1_57;
		private System.Windows.Forms.GroupBox groupBox10;
		private CodePort.Controls.VbxTextBox _Text1_52;
		private CodePort.Controls.VbxTextBox _Text1_53;
		private CodePort.Controls.VbxTextBox _Text1_54;
		private System.Windows.Forms.Label label12;
		private CodePort.Controls.VbxCheckBox _Check1_11;
		private CodePort.Controls.VbxCheckBox _Check1_12;
		private System.Windows.Forms.TabPage creditCard;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.GroupBox groupBox11;
		private CodePort.Controls.VbxTextBox _Text1_58;
		private CodePort.Controls.VbxTextBox _Text1_59;
		private System.Windows.Forms.Button btnValidateMerchant;
		private CodePort.Controls.VbxCheckBox _Check1_13;
		private CodePort.Controls.VbxTextBox _Text1_61;
		private System.Windows.Forms.LinkLabel lnkWhatIsVault;
		private System.Windows.Forms.ToolStripMenuItem mnuSecurityEncryption;
		private System.Windows.Forms.ToolStripMenuItem mnuEncryptOn;
		private System.Windows.Forms.ToolStripMenuItem mnuEncryptOff;
		private System.Windows.Forms.ToolStripMenuItem Mnu_UseAlternateDateFormat;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private CodePort.Controls.VbxTextBox _Text1_62;
		private CodePort.Controls.VbxTextBox _Text1_63;
		private CodePort.Controls.VbxComboBox cmbPolicyOriginCode;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private CodePort.Controls.VbxTextBox _Text1_64;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		private CodePort.Controls.VbxTextBox _Text1_66;
		private CodePort.Controls.VbxTextBox _Text1_65;
		private CodePort.Controls.VbxTextBox _Text1_67;
		public CodePort.Controls.AlertNotes ImportantNotes;
		private CodePort.Controls.VbxTextBox _Text1_68;
		private CodePort.Controls.VbxTextBox _Text1_69;
		private System.Windows.Forms.RadioButton radioOriginRoutingVendor3;
		private System.Windows.Forms.RadioButton radioOriginRouting3;
		public System.Windows.Forms.GroupBox grpTwilio;
		private CodePort.Controls.VbxTextBox _Text1_73;
		private CodePort.Controls.VbxTextBox _Text1_72;
		private CodePort.Controls.VbxTextBox _Text1_71;
		private CodePort.Controls.VbxTextBox _Text1_70;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel panel16;
		private System.Windows.Forms.RadioButton radioStandardEntryClassCode1;
		private System.Windows.Forms.RadioButton radioStandardEntryClassCode2;
		private System.Windows.Forms.Label lblTwilioOnServer;
		private CodePort.Controls.VbxCheckBox _Check1_14;
		private CodePort.Controls.VbxTextBox _Text1_74;
		private System.Windows.Forms.RadioButton radioOriginRouting4;
		private CodePort.Controls.VbxTextBox _Text1_75;
		private CodePort.Controls.VbxTextBox _Text1_77;
		private CodePort.Controls.VbxTextBox _Text1_76;
		private System.Windows.Forms.RadioButton radioOriginRoutingVendor4;
		private CodePort.Controls.VbxTextBox _Text1_78;
		private CodePort.Controls.VbxTextBox _Text1_79;

		private void ActTyp_Click(Object eventSender, EventArgs eventArgs)
		{
			// Any pick in ActTyp marks the form as changed, whatever item is chosen.
			Changes = -1;
		}

		private void ActTyp_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			// Forwards to the Click handler so that a selection change made by keyboard as well as
			// by mouse marks the form as changed.
			ActTyp_Click(eventSender, eventArgs);
		}

		private void ActTyp_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Passes ActTyp to the same focus routine that Combo1 and each Check1 box use when
			// they get focus.
			UIManagement.FormManager.Frm_Cmb_Gfc(ActTyp);
		}

		private void ActTyp_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			// Copied to an int because Frm_Cmb_Dwn takes the key by ref; any change it makes to
			// this copy is not written back to eventArgs.
			int KeyCode = (int)eventArgs.KeyCode;

			// In field history mode no key edits the combo. F12 on a combo with recorded changes
			// opens that field's history under the "Company Information" title, and every key, F12
			// included, is marked handled.
			if (IsShowingFieldHistory)
			{
				if ((eventSender as CodePort.Controls.VbxComboBox).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					CodePort.Controls.VbxComboBox cboEvent = (CodePort.Controls.VbxComboBox)eventSender;

					UIManagement.RecordHistory.ShowFieldHistory(headerHistories, cboEvent.DataField, "Company Information", string.Empty, this);
				}

				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				// In security mode every key except F7 is swallowed here, so only F7 reaches the
				// normal key handling below.
				eventArgs.Handled = true;
				return;
			}

			// Reached in normal mode, or with F7 in security mode.
			UIManagement.FormManager.Frm_Cmb_Dwn(ActTyp, ref KeyCode);

			if (IsShowingSecurity)
			{
				// Only reached with F7 in security mode; refreshes ActTyp's indicator after the
				// key has been processed.
				UIManagement.FormManager.UpdateSecurityIndicator(ActTyp);
			}
		}

		private void ActTyp_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs may rewrite the character; a result of 0 means the key must be dropped.
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				// For example, when Frm_Cmb_Prs sets KeyAscii to 0, the event is marked handled
				// and KeyChar becomes '\0', so nothing is typed.
				eventArgs.Handled = true;
			}
			// Written back even when the value is nonzero, so a replacement character from
			// Frm_Cmb_Prs is what the control receives.
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Removes the buttons in the toolbar that Frm7_1 does not use.
		/// </summary>
		private void ConfigureToolBar()
		{
			// The kept names must match the cases in Btn_Cmd_Click, or a kept button will do
			// nothing when clicked.
			mbToolBar1.RemoveAllCommandButtonsExcept("btnSave", "btnSaveSeparator", "btnNotes");
            foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// The kept separator is a ToolStripSeparator, not a ToolStripButton, so it gets no
				// Click handler and only the Save and Notes buttons are wired.
				if (item is System.Windows.Forms.ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}
			}
		}

		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			// The cast relies on ConfigureToolBar attaching this handler only to ToolStripButton
			// items.
			string name = ((System.Windows.Forms.ToolStripButton)eventSender).Name;

			// Routes each toolbar button to its menu handler, passing the menu item as the sender,
			// so the toolbar and the menu run the same code; any other name does nothing.
			switch (name)
			{
				case "btnNotes":
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnSave":
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
			}

		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// The button's position in Btn_Sht picks the Text1 box with the same index; a sender
			// not found in the array gives -1.
			var index = Array.IndexOf(Btn_Sht, eventSender);
			UIManagement.FormManager.Frm_Sht_Clk(Text1[index], ref Changes);
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			var index = Array.IndexOf(Btn_Wnd, eventSender);

			// Two indices have their own actions: 64 opens the company colour picker and 67 opens
			// a file picker; every other index goes to Frm_Wnd_Clk.
			if (index == 64)
			{
				PickCompanyBackcolor();
			}
            else if (index == 67)
			{
				// The trimmed current path seeds the dialog, so an entry made only of spaces
				// counts as empty.
				var filename = Text1[67].Text.Trim();

                using (var dialog = new System.Windows.Forms.OpenFileDialog())
                {

					dialog.Title = "Assign Picture";
					dialog.Filter = "Picture files (*.bmp,*.gif,*.jpg)|*.bmp;*.gif;*.jpg";
					dialog.FilterIndex = 2;

					// A stored path opens the dialog in its folder with the file already selected;
					// for example "C:\img\logo.jpg" gives InitialDirectory "C:\img" and FileName
					// "logo.jpg".
					if (filename.Length > 0)
                    {
						dialog.InitialDirectory = System.IO.Path.GetDirectoryName(filename);
						dialog.FileName = System.IO.Path.GetFileName(filename);
                    }
                    else
                    {
						// With no stored path, RestoreDirectory makes the dialog put the current
						// directory back after it closes.
						dialog.RestoreDirectory = true;
                    }

					// Only OK stores the chosen path and marks the form as changed; Cancel leaves
					// both the text and Changes as they were.
					if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						Text1[67].Text = dialog.FileName;
						Changes = -1;
					}
				}

			}
			else
			{
				// Frm_Wnd_Clk works on the Text1 box that matches the button and may set Changes
				// through the ref.
				UIManagement.FormManager.Frm_Wnd_Clk(Text1[index], ref Changes);
			}
		}

		private void Btn_Wnd_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Focus on any Btn_Wnd button sets LstFcs to -1, the same value a mouse entering a
			// helper button sets.
			LstFcs = -1;
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// Mouse entry on a Btn_Sht button sets LstFcs to -1, as Btn_Wnd buttons do.
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			// The mouse leaving sets LstFcs back to 0; the same pair of values is used for Btn_Wnd
			// below.
			LstFcs = 0;
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(Check1, eventSender);
			// DataChanged records that this particular check box was edited, while Changes marks
			// the whole form.
			Check1[index].DataChanged = true;
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// Forwards to the Click handler so that a state change made by keyboard as well as by
			// mouse marks the box and the form as changed.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
			var index = Array.IndexOf(Check1, eventSender);
			// The check box gets the same focus routine as the combo boxes.
			UIManagement.FormManager.Frm_Cmb_Gfc(Check1[index]);
		}

		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

			// Field history mode works as it does for ActTyp: F12 on a box with recorded changes
			// shows its history, and every key is swallowed.
			if (IsShowingFieldHistory)
			{
				if ((eventSender as CodePort.Controls.VbxCheckBox).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					CodePort.Controls.VbxCheckBox chkEvent = (CodePort.Controls.VbxCheckBox)eventSender;

					UIManagement.RecordHistory.ShowFieldHistory(headerHistories, chkEvent.DataField, "Company Information", string.Empty, this);
				}

				eventArgs.Handled = true;
				return;
			}

			// Unlike ActTyp, there is no key filter for security mode here, so in that mode every
			// key still reaches Frm_Chk_Dwn, and KeyCode is passed by value.
			int index = Array.IndexOf(Check1, eventSender);
			UIManagement.FormManager.Frm_Chk_Dwn(Check1[index], KeyCode);

			if (IsShowingSecurity)
			{
				// In security mode the indicator is refreshed after every key, not only after F7.
				UIManagement.FormManager.UpdateSecurityIndicator(Check1[index]);
			}
		}

		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Uses the same character filter as the combo boxes: a result of 0 drops the key, and
			// any other result replaces the typed character.
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void combo1_Click(Object eventSender, EventArgs eventArgs)
		{
			// Any pick in Combo1 marks the form as changed.
			Changes = -1;
		}

		private void combo1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			// Forwards to the Click handler so that a selection change made by keyboard also marks
			// the form as changed.
			combo1_Click(eventSender, eventArgs);
		}

		private void Combo1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Combo1 gets the same focus routine as ActTyp.
			UIManagement.FormManager.Frm_Cmb_Gfc(Combo1);
		}

		private void Combo1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Same character filtering as ActTyp: a result of 0 marks the key handled and writes
			// '\0', and any other value replaces the typed character.
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
	}
}
