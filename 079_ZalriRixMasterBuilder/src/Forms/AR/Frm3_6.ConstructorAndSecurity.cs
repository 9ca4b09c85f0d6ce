/*
 * Holds an entry form's state and control arrays, keeps one default instance of the form, and
 * switches the form into and out of a security-view mode. The constructor claims the default
 * instance, builds the designer controls, then fills each control array. The security-view menu
 * handler first deals with unsaved changes through a Yes/No/Cancel prompt, then sets or clears
 * security indicators on the main menu, the UDF manager and any visible custom fields. Pressing F7
 * in a drop-down menu applies option security to that menu.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.Database;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VisualBasic;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.AR
{

	internal partial class Frm3_6 : VbxForm
	{
		string LstRcd = string.Empty;
		string ThsFle = string.Empty;
		string CpyTxt = string.Empty;
		string QryFil = string.Empty;

		readonly ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
		private System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();
		Dictionary<string, string> _DisplayedEmailList = new Dictionary<string, string>();
		Dictionary<string, string> _DisplayedFaxList = new Dictionary<string, string>();
		/// <summary>
		/// Built against the shared database connection when the form is constructed, using the
		/// column named in its second argument.
		/// </summary>
		ReservationHost<string> clientRecordReservation = new ReservationHost<string>(DatabaseConnection.singleton.Database, "reccln.recnum");
		string lastReservation = string.Empty;
		string formBasicCaption = string.Empty;
		List<FieldChange> headerHistories = new List<FieldChange>();
		List<FieldChange> gridHistories = new List<FieldChange>();
		UDFManager _udfMan = new UDFManager();
		UDFManager _copyUDMan = new UDFManager();
		UserDefinedFields customFields = new UserDefinedFields();
		List<int> ServiceButtonIndexes = new List<int>();

		#region Reused Control Variables
		/// <summary>
		/// Each array has a fixed size and is filled by the matching Initialize method the
		/// constructor calls after InitializeComponent; the security handler reads the record
		/// number from Text1[0].
		/// </summary>
		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[11];
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public VbxCheckBox[] Check1 = new VbxCheckBox[7];
		public VbxComboBox[] Cln_Cmb = new VbxComboBox[9];
		public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[9];
		public VbxPanel[] Frame1 = new VbxPanel[3];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[2];
		public System.Windows.Forms.Label[] Label3 = new System.Windows.Forms.Label[2];
		public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[4];
		public System.Windows.Forms.RadioButton[] Option2 = new System.Windows.Forms.RadioButton[4];
		public System.Windows.Forms.Label[] Shape3 = new System.Windows.Forms.Label[14];
		public VbxTextBox[] Text1 = new VbxTextBox[77];
		#endregion

		public Frm3_6()
		{
			// A new form becomes the default instance only if none exists and either the
			// DefInstance getter is creating it or this form type declares the program's entry
			// point.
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
							m_vb6FormDefInstance = this;
					}
					catch (Exception ex)
					{
						// A failure in the entry-point check is logged and swallowed, so
						// construction still completes.
						global::Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}
			// isInitializingComponent is true only while InitializeComponent runs and is reset
			// before the control arrays are filled.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// The tab selected after InitializeComponent is stored as the previous tab.
			SSTab1PreviousTab = SSTab1.SelectedIndex;
			InitializeCmb_Lst();
			InitializeBtn_Find();
			InitializeBtn_View();
			InitializeBtn_Gtx();
			InitializeOption1();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeCln_Cmb();
			InitializeBtn_Sht();
			InitializeFrame1();
			InitializeText1();
			InitializeMnu_Pop();
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
		}

		#region Upgrade Support 
		/// <summary>
		/// The getter builds a new form when none exists or the old one is disposed.
		/// m_InitializingDefInstance is raised around the constructor so the new form claims itself
		/// as the default.
		/// </summary>
		public static Frm3_6 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_6();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// The setter stores any value, including null, without checks; the next get
				// rebuilds the form if it is null or disposed.
				m_vb6FormDefInstance = value;
			}
		}
		#endregion 

		#region Event Procedures
		

		/// <summary>
		/// Walks the drop-down items recursively and skips separators. For each tagged leaf item,
		/// it detaches DropDownItem_KeyDown from the drop-down that holds it.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
							RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
						else if (menuItem.DropDownItems[i].Tag != null)
						{
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reacts only to F7. The sender is cast to ToolStripDropDownMenu, so the handler must be
		/// attached only to drop-down menus.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
				return;
			System.Windows.Forms.ToolStripDropDownMenu sndr = (System.Windows.Forms.ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(sndr);
			if (IsShowingSecurity)
				FormManager.UpdateSecurityIndicatorForMenuItem(this, sndr);
		}

		private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)		//user is about to enter security view mode
			{
				// Field history view is switched off first by clicking its menu item, so the two
				// views are never shown together.
				if (IsShowingFieldHistory)
					Mnu_ViewFieldHistory.PerformClick();

				if (IsRecordChanged() != 0)
				{
					// The record number is read from Text1[0] before any save or reset, so the
					// same record can be shown again afterwards.
					decimal modNewRcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					char cBullet = '\u2022';
					string confirmMsg = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   " + cBullet.ToString() + " Click Yes to save your changes.\n   " + cBullet.ToString() + " Click No to discard your changes.\n   " + cBullet.ToString() + " Click Cancel to return to the record without viewing security.";
					DialogResult Response = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(confirmMsg, (int)MsgBoxStyle.YesNoCancel);

					if (Response == System.Windows.Forms.DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						// A save counts as failed when IsRecordChanged is still non-zero; the menu
						// is then unchecked and security view is not entered.
						if (IsRecordChanged() != 0)		//save failed
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(cn, modNewRcd);
						}
					}
					else if (Response == System.Windows.Forms.DialogResult.No)
					{
						using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// When No is chosen, a record that already exists is reloaded, which
							// discards the edits. Otherwise Changes is set to 0 before New is
							// clicked, dropping the unsaved record.
							if (MiddleMan.RecordExists(cn, ThsFle, modNewRcd.ToString(), "recnum"))		//the record has been saved previously
							{
								Dsp_Rcd(cn, modNewRcd);
							}
							else	//the entire record is new and must be removed before entering security view mode
							{
								Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						// Cancel unchecks the menu item and leaves the form in normal mode.
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
				// Entering security view sets the flag, then adds indicators to the menu, the UDF
				// manager and, only on a bolted entry screen with visible custom fields, to those
				// fields.
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			}
			else	//user is about to exit security view mode
			{
				// Leaving security view reverses the same steps in the same order.
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}
				if (Text1[0].Enabled)		//new record hasn't been saved yet; clear it
					Mnu_New.PerformClick();
				else		//open the record that is being edited
				{
					// The edited record is reloaded with its number from Text1[0], using a new
					// connection that is disposed after Dsp_Rcd.
					using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(cn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}
		#endregion
	}
}
