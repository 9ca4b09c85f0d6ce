/*
 * Handles events for the line-type combo boxes and the tab strip on this service form. When the
 * line-type combo changes, its numeric value picks a case that clears some Text1 fields, sets each
 * field's background to show it as editable, read-only or security-flagged, and turns markup and
 * CycleCmb on or off. The priority combo can copy its value into column 4 of every Grid1 row once
 * the user confirms. Key handlers send combo keystrokes through FormManager unless field-history
 * or security display mode takes them over. Changing tabs moves focus to a fixed control for that
 * tab and records the selected index.
 */
#region Assemblies
using AppLogic;
using AppLogic.PurchaseData;
using AppLogic.PurchaseOrder;
using AppWindows.Forms.Inventory;
using AppWindows.Login;
using AppWindows.Setup;
using AppWindows.System;
using AppWindows.UIManagement;
using AppWindows.Util;
using Sage.Entitlement.EntitlementCollector.Interfaces;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessReports;
using ZalriRix.ConfigProcessor;
using ZalriRix.DataStorageUtility;
using ZalriRix.DBMapper;
using ZalriRix.FaxServer;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data.ObjectAccess.BankingCloud;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilderInterfaces;
using ZalriRix.MasterBuilderUtility;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ODBCUtility;
using ZalriRix.PayrollTaxUtility;
using ZalriRix.PayrollTaxUtility.Controller;
using ZalriRix.PayrollTaxUtility.Controller.DownloadManager;
using ZalriRix.PayrollTaxUtility.Controller.UpdateManager;
using ZalriRix.PayrollTaxUtility.Processor;
using ZalriRix.PayrollTaxUtility.Processor.DWO;
using ZalriRix.StringUtilities;
using ZalriRix.TransactionsFactory;
using SMBAccessDatabase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#endregion Assemblies

namespace ZalriRix.MasterBuilder.Forms.Service
{
#pragma warning disable IDE1006, CS1591

	internal partial class Frm11_2 : VbxForm
	{
		/// <summary>
		/// Set to -1 at the start of ServInvComb_Click, before the sender is even identified.
		/// </summary>
		int Changes;
		/// <summary>
		/// Read by the Equipment/Travel and Contractor/Vendor cases to decide whether Text1[41] is
		/// cleared or shown as editable.
		/// </summary>
		private bool hasSavedDepositAmount;
		private VbxComboBox cmbPriority;
		public VbxComboBox CycleCmb;
		public MBGrid Grid1;
		public MBGrid Grid2;
		public MBTabControl SSTab1;
		/// <summary>
		/// Updated only after the tab-change handler has moved focus, so it holds the tab that is
		/// now selected.
		/// </summary>
		private int SSTab1PreviousTab;

		/// <summary>
		/// Static, so one value is shared by every instance of this form; it goes by ref to
		/// ListBoxManager.Lst_Vld_Itm on each line-type change.
		/// </summary>
		static int LstItm_ServInvComb_Click;
		/// <summary>
		/// Click handler for the whole ServInvComb array; the sender's position in the array picks
		/// the branch, and a sender not at index 0 or 1 does nothing beyond setting Changes.
		/// </summary>
		private void ServInvComb_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int LstIdx_Renamed = 0;
			Changes = -1;
			//==========================================================
			int Index = Array.IndexOf(this.ServInvComb, eventSender);
			// Combo 0 only asks for defaults when it holds text; an empty combo 0 leaves the form
			// unchanged.
			switch (Index)
			{
				case 0 :
					//===========================================================
					if (ServInvComb[0].Text.Length > 0)
					{
						Get_Typ_Dft(-1);
					} 
					break;
				case 1 :

					// Lst_Vld_Itm runs before the text is read, so the numeric value below is
					// taken from the combo as that call leaves it.
					ListBoxManager.Lst_Vld_Itm(ServInvComb[1], ref LstItm_ServInvComb_Click);
					LstIdx_Renamed = (int) MBString.Str_Num_Val(ServInvComb[1].Text);
					// Only values 1 to 10 have a case; any other value, 0 included, falls out of
					// the switch without changing a field.
					switch (LstIdx_Renamed)
					{
						case 1 

						: case 2 

						: case 3 :
							//********************************Labor*******************************
							if (Text1[0].Text.Length == 0)
							{
								// These four fields are cleared only while Text1[0] is empty; once
								// Text1[0] has text their contents stay and only markup is turned
								// off.
								Text1[45].Text = "";
								Text1[106].Text = "";
								Text1[41].Text = "";
								Text1[100].Text = "";
								// Throughout the switch a field with HasSecurity always gets the
								// security colour; otherwise SystemColors.Window marks it editable
								// and the form's own BackColor makes it look read-only.
								Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
								Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
								Enable_Markup(true);
							}
							else
							{
								Enable_Markup(false);
							} 
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							// Text1[100] copies Text1[41]'s colour, so the line above must run
							// first; pairs 45/106 and 39/101 work the same way.
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							// Text1[28], 29, 30 and 55 are cleared and greyed in every case except
							// 9, and in case 10 only Text1[28] is.
							Text1[28].Text = "";
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].Text = "";
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].Text = "";
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].Text = "";
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							// In cases 1 to 8 CycleCmb is disabled; only cases 9 and 10 enable it.
							CycleCmb.Enabled = false;
							break;
						case 4 :
							//*************************FlatRate***********************************
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[41].Text = "";
							Text1[100].Text = "";
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].Text = "";
							Text1[101].Text = "";
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].FindForm().BackColor;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].Text = "";
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].Text = "";
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].Text = "";
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].Text = "";
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							Enable_Markup(true);
							break;
						case 5 

						: case 8 :
							//*************************Equipment / Travel---------------------------------------
							Text1[45].Text = "";
							Text1[106].Text = "";
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;

							// Text1[41] is cleared only when it has text and no deposit amount has
							// been saved, so a saved amount survives; Text1[100] keeps its text
							// either way.
							if (Text1[41].Text.Length > 0 && !this.hasSavedDepositAmount)
							{
								Text1[41].Text = "";
							} 
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].Text = "";
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].Text = "";
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].Text = "";
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].Text = "";
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							// Cases 5 and 8 differ only here: value 5 turns markup off and value 8
							// turns it on.
							if (LstIdx_Renamed == 5)
							{
								Enable_Markup(false);
							}
							else
							{
								Enable_Markup(true);
							} 
							break;
						case 6 

						: case 7 :
							//*****************************Contractor/Vendor---------------------------------------
							Text1[45].Text = "";
							Text1[106].Text = "";
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;

							// Text1[41] looks read-only only when Text1[0] has text and a deposit
							// amount is saved; otherwise it is shown editable, and its text is
							// never cleared in this case.
							if (Text1[0].Text.Length > 0 && this.hasSavedDepositAmount)
							{
								Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							}
							else
							{
								Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							} 
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].Text = "";
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].Text = "";
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].Text = "";
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].Text = "";
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							Enable_Markup(true);
							break;
						case 9 :
							//******************rental
							Text1[45].Text = "";
							Text1[106].Text = "";
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							// Unlike the other cases, Text1[28], 29, 30 and 55 keep their text and
							// are shown editable here.
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[41].Text = "";
							Text1[100].Text = "";
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							CycleCmb.Enabled = true;
							Enable_Markup(true);
							break;
						case 10 :
							//******************attachment
							Text1[45].Text = "";
							Text1[106].Text = "";
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].Text = "";
							Text1[100].Text = "";
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].Text = "";
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							CycleCmb.Enabled = true;
							Enable_Markup(true);
							break;
					}
					break;
			}
			
		}

		/// <summary>
		/// Sends selection changes through the click handler so the mouse and keyboard paths run
		/// the same code.
		/// </summary>
		private void ServInvComb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ServInvComb_Click(eventSender, eventArgs);
		}
		
		/// <summary>
		/// Offers to copy the chosen priority into column 4 of every Grid1 row, rows 1 through the
		/// count that GridManager.Fnd_Lst returns.
		/// </summary>
		private void cmbPriority_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns at once while ignorePriorityChange is set, and also when Fnd_Lst reports
			// zero rows.
			if (this.ignorePriorityChange) return;

			var gridRows = GridManager.Fnd_Lst(Grid1);
			if (gridRows == 0) return;

			var allRowsSamePriority = false;

			// compare the values in the grid to the priority selected in the combo
			var comboChar = cmbPriority.Text.Substring(0, 1);
			// Only first characters are compared; the flag is set when any row has an empty column
			// 4 or a different first character, and the loop stops at the first such row.
			for (var row = 1; row <= gridRows; row++)
			{
				var val = Grid1.get_TextMatrix(row, 4);
				if (string.IsNullOrEmpty(val) || Grid1.get_TextMatrix(row, 4).Substring(0, 1) != comboChar)
				{
					allRowsSamePriority = true;
					break;
				}
			}
			// When every row already starts with the combo's first character, no prompt is shown.
			if (!allRowsSamePriority) return;

			// Only a Yes answer writes the trimmed combo text into every row; any other answer
			// leaves the grid unchanged.
			if (MBMessageBox.mbMsgBox("Do you want to change the priority in the dispatch grid to " + cmbPriority.Text.Trim() + "?", 4) == MBMessageBox.mbYes)
			{
				for (var row = 1; row <= gridRows; row++)
				{
					Grid1.set_TextMatrix(row, 4, cmbPriority.Text.Trim());
				}
			}
		}
		/// <summary>
		/// When Text1[0] is empty, combo 3 with a numeric value of 0 is given a default from ClnSrs
		/// before the graphics call, provided ClnSrs is non-empty; every other combo goes straight
		/// to Frm_Cmb_Gfc.
		/// </summary>
		private void ServInvComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Text1[0].Text == "")
			{
				if (Array.IndexOf(this.ServInvComb, eventSender) == 3)
				{
					if (MBString.Str_Num_Val(ServInvComb[Array.IndexOf(this.ServInvComb, eventSender)].Text) == 0 && ClnSrs.Length > 0)
					{
						ListBoxManager.Lst_Dft_Cmb(1, ServInvComb[Array.IndexOf(this.ServInvComb, eventSender)], ClnSrs);
					} 
				} 
			}
			//==================================================================
			FormManager.Frm_Cmb_Gfc(ServInvComb[Array.IndexOf(this.ServInvComb, eventSender)]);
			
		}
		
		/// <summary>
		/// The order of checks matters: field-history mode takes every key first, then security
		/// mode, and only then does normal combo key handling run.
		/// </summary>
		private void ServInvComb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			if (base.IsShowingFieldHistory)
			{
				// In history mode only F12 on a combo with change history opens the history; every
				// key, F12 included, is marked handled and goes no further.
				if (((VbxComboBox)eventSender).HasChangeHistory && (int)eventArgs.KeyCode == (int)Keys.F12)
				{
					var cb = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(this.headerHistories, cb.DataField, Text, Text1[0].Text, this);
				}
				eventArgs.Handled = true;
                return;
			}

			// In security mode every key except F7 is swallowed here, so only F7 reaches
			// Frm_Cmb_Dwn below.
			if (base.IsShowingSecurity && (int)eventArgs.KeyCode != (int)Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(ServInvComb[Array.IndexOf(this.ServInvComb, eventSender)], ref KeyCode);
			// Because of the earlier check, this branch runs only for F7 in security mode,
			// refreshing the combo's indicator after Frm_Cmb_Dwn.
			if (base.IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(ServInvComb[Array.IndexOf(this.ServInvComb, eventSender)]);
			}
		}
		
		private void ServInvComb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// The key goes to Frm_Cmb_Prs by ref as an int; a result of 0 means the key is
			// swallowed, and any other result is written back as the typed character.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			} 
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		/// <summary>
		/// Each tab index from 0 to 4 gets a fixed focus target; any other index only updates
		/// SSTab1PreviousTab.
		/// </summary>
		private void SSTab1_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			//****************************************************************************
			switch (SSTab1.SelectedIndex)
			{
				
				case 0 :
					FormManager.Frm_Set_Fcs(Text1[5]);
					break;
				case 1 :
					// Focus is set on Grid1 and then on Text1[19]; the second call runs last.
					FormManager.Frm_Set_Fcs(this.Grid1);
					FormManager.Frm_Set_Fcs(Text1[19]);
					break;
				case 2 :
					FormManager.Frm_Set_Fcs(Text1[76]);
					break;
				case 3 :
					FormManager.Frm_Set_Fcs(Grid2);
					break;
				case 4 :
					FormManager.Frm_Set_Fcs(Text1[66]);
					break;
				
			}
			//**************************************************************************
			this.SSTab1PreviousTab = SSTab1.SelectedIndex;
		}
	}
#pragma warning restore IDE1006, CS1591
}
