/*
 * Runs the client entry form's keyboard guards, its menu commands and the horizontally scrolling
 * strip of view buttons. Menu handlers read the client number from Text1[0] and use it to toggle
 * the inactive flag, open custom fields, merge clients, or collect record and distribution
 * histories for display. The button strip scrolls by giving Btn_View entries a negative Left
 * offset. ShowHideButton and FixButtonSpacing then re-pack the buttons and enable or disable the
 * arrows, skipping service-button widths when hasServiceModule is false. The field-history and
 * security viewing modes share the IsShowingFieldHistory and IsShowingSecurity flags;
 * BlockKeyEntry reads them to suppress typing, and _udfMan carries them to the custom fields
 * window.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Normalization;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Audits;
using ZalriRix.BusinessLogic.Common;
using ZalriRix.BusinessLogic.ExternalsManagement;
using ZalriRix.BusinessLogic.Licensing;
using ZalriRix.BusinessLogic.Reporting;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.EntityFramework;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.HelpAbout;
using ZalriRix.MasterBuilder.SageID;
using ZalriRix.MasterBuilder.SageID.Entities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.ORM;
using ZalriRix.ORM.EntityOperations;
using ZalriRix.PayTax;
using ZalriRix.PathUtilities;
using ZalriRix.PrintUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_6 : VbxForm
	{
		/// <summary>
		/// Space goes through the viewing-mode guard silently first. A key that the guard does not
		/// swallow reaches the toolbar hot-key processor, which gets isDisplayingRecord by
		/// reference and may change it.
		/// </summary>
		private void Frm3_6_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
			{
				// The key code passed is Space, which matches neither exempt code in
				// BlockKeyEntry. So in either viewing mode Space is swallowed unless Text1[0] has
				// the focus.
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, showMessage: false);
			}
			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}

		private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
		{
			ShowCustomFieldsScreen(skipCustomFieldsEntryFocus: false, forceRedisplay: true);
		}

		/// <summary>
		/// Custom field data is loaded lazily for the client number in Text1[0]. If it is still
		/// empty after loading, a supervisor gets the field definition screen and any other user
		/// gets a security message. When there is data, the form's view-mode flags and modality are
		/// copied to the manager before a field screen is shown.
		/// </summary>
		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
		{
			_udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}
			// This is tested again after Populate because loading can still leave the list empty;
			// that case leads to the definition screen rather than the entry screen.
			if (_udfMan.UDFData.Count == 0)
			{
				if (Security.IsCurrentUserSupervisor)
				{
					UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
					FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
					// Changes is cleared after the definition dialog so that defining fields is
					// not reported as an unsaved edit by IsRecordChanged.
					_udfMan.Changes = false;
				}
				else
				{
					MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}
			}
			else
			{
				_udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
				_udfMan.IsShowingSecurity = IsShowingSecurity;
				_udfMan.IsParentModal = Modal;
				// A bolted screen is a modeless window owned by this form and held in
				// customFields. Otherwise the shared DefInstance is shown through Frm_Shw_Frm.
				if (_udfMan.IsBoltedEntryScreen)
				{
					// The open window is reused, with only its entries refreshed, when
					// forceRedisplay is false. The menu passes true, so a menu click always closes
					// and rebuilds the window.
					if (customFields != null && customFields.Visible && !forceRedisplay)
					{
						customFields.PopulateEntries();
					}
					else
					{
						if (customFields != null)
						{
							customFields.Close();
						}
						customFields = null;
						customFields = new UserDefinedFields();
						customFields.SetUDFManager(_udfMan);
						customFields.Show(this);
					}
					// Focus comes back to this form after the modeless window is shown or
					// refreshed.
					Focus();
				}
				else
				{
					UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
					FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
				}
			}
		}

		private void Mnu_ServiceQuotes_Click(object sender, EventArgs eventArgs)
		{
			// Reuses the click logic of the view button at index 8.
			Btn_View_Click(Btn_View[8], eventArgs);
		}

		private void Mnu_Inactive_Click(object sender, EventArgs e)
		{
			// The check mark is flipped first, and the new state drives the value written: 1 when
			// checked, 0 otherwise, stored in reccln.inactv for the row whose recnum is Text1[0]'s
			// text.
			Mnu_Inactive.Checked = !Mnu_Inactive.Checked;
			using (Connection connection = global::ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						int num = 0;
						if (Mnu_Inactive.Checked)
						{
							num = 1;
						}
						MiddleMan.IsUpdatedField(transaction, "reccln", "inactv", num.ToString(), Text1[0].Text, "recnum");
						// Text1[64] shows "Inactive" or is cleared only after the commit succeeds.
						// On SQLException the error is logged and shown, but the menu check keeps
						// its flipped state.
						transaction.Commit();
						if (Mnu_Inactive.Checked)
						{
							Text1[64].Text = "Inactive";
						}
						else
						{
							Text1[64].Text = string.Empty;
						}
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		private void Mnu_MergeClients_Click(object sender, EventArgs eventArgs)
		{
			// Both exclusive database access and supervisor rights are required; if either is
			// missing, only the message is shown.
			if (!DatabaseConnection.singleton.ExclusiveAccess || !Security.IsCurrentUserSupervisor)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
			}
			else
			{
				// When Text1[0] is enabled, zero is passed and the description is empty. Otherwise
				// the parsed client number is passed with Text1[2] as its description, e.g. 42 and
				// that client's name; a parsed value of zero or less also blanks the description.
				decimal clientChanges = (Text1[0].Enabled ? decimal.Zero : MBString.Str_Num_Val(Text1[0].Text));
				string clientDescription = ((clientChanges > decimal.Zero) ? Text1[2].Text : string.Empty);
				using (CombineClientsManager combineClientsManager = new CombineClientsManager(clientChanges, clientDescription))
				{
					int num = (int)combineClientsManager.ShowDialog();
				}
			}
		}

		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// focusOnImportantNotes is set in ProcessCmdKey. If the notes panel hides while it
			// held the focus, focus moves to the next tab stop instead of staying on a hidden
			// control.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		private void DisplayImportantNote(string existingNotes = "")
		{
			// An empty Text1[28] hides the panel. So does an empty result from GetImportantNotes
			// combined with existingNotes; otherwise the panel text is replaced.
			if (string.IsNullOrEmpty(Text1[28].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}
			string importantNotes = MBString.GetImportantNotes(Text1[28].Text, existingNotes);
			if (!string.IsNullOrEmpty(importantNotes))
			{
				ImportantNotes.SetText(importantNotes);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		private void btnRight_Click(object sender, EventArgs e)
		{
			// Scrolls one step: every button up to and including the first visible one moves to
			// Left of -100 times dpiFactor, off the strip. The next button starts at
			// buttonSpacing, and each later one at spacing plus width+spacing summed over indexes
			// 1..num-1. Example with first visible 1, spacing 5 and widths 80: button 2 goes to
			// Left 5 and button 3 to 5+80+5=90.
			int firstVisibleButton = GetFirstVisibleButton();
			// Button 10 is made visible before relayout; ShowHideMoreButtons then decides from its
			// new position whether it stays visible.
			Btn_View[10].Visible = true;
			int num = 0;
			int num2 = Btn_View.Length;
			for (int i = 1; i < num2; i++)
			{
				if (i <= firstVisibleButton)
				{
					Btn_View[i].Left = (int)(-100.0 * GlobalConstants.dpiFactor);
				}
				else
				{
					num++;
					if (i == firstVisibleButton + 1)
					{
						Btn_View[i].Left = buttonSpacing;
					}
					else
					{
						int num3 = buttonSpacing;
						int num4 = num - 1;
						for (int j = 1; j <= num4; j++)
						{
							// A service button's width counts toward the offset only when the
							// service module is present, matching whether that button is shown.
							if (ServiceButtonIndexes.Contains(j))
							{
								if (hasServiceModule)
								{
									num3 = num3 + Btn_View[j].Width + buttonSpacing;
								}
							}
							else
							{
								num3 = num3 + Btn_View[j].Width + buttonSpacing;
							}
						}
						Btn_View[i].Left = num3;
					}
				}
			}
			ShowHideMoreButtons();
		}

		private void btnLeft_Click(object sender, EventArgs e)
		{
			// Mirror of btnRight. The button just before the first visible one becomes first at
			// buttonSpacing, and only earlier buttons stay off to the left. Example with first
			// visible 3: button 1 is off, button 2 is at 5, button 3 is at 5+width1+5. With no
			// visible button (0), everything is laid out from index 1.
			int firstVisibleButton = GetFirstVisibleButton();
			Btn_View[10].Visible = true;
			int num = 0;
			int num2 = Btn_View.Length;
			for (int i = 1; i < num2; i++)
			{
				if (i < firstVisibleButton - 1)
				{
					Btn_View[i].Left = (int)(-100.0 * GlobalConstants.dpiFactor);
				}
				else
				{
					num++;
					if (i == firstVisibleButton - 1)
					{
						Btn_View[i].Left = buttonSpacing;
					}
					else
					{
						int num3 = buttonSpacing;
						int num4 = num - 1;
						for (int j = 1; j <= num4; j++)
						{
							if (ServiceButtonIndexes.Contains(j))
							{
								if (hasServiceModule)
								{
									num3 = num3 + Btn_View[j].Width + buttonSpacing;
								}
							}
							else
							{
								num3 = num3 + Btn_View[j].Width + buttonSpacing;
							}
						}
						Btn_View[i].Left = num3;
					}
				}
			}
			ShowHideMoreButtons();
		}

		private int GetFirstVisibleButton()
		{
			// Returns the lowest index from 1 whose Left is positive, so a Left of exactly 0
			// counts as hidden and index 0 is never checked. It returns 0 when no button
			// qualifies.
			int result = 0;
			int num = Btn_View.Length;
			for (int i = 1; i < num; i++)
			{
				if (Btn_View[i].Left > 0)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		private int GetWidthForAllButtons()
		{
			// Starts from button 1's current Left and adds width+spacing for each counted button,
			// then adds the arrow panel width. Example: Left 5, three counted buttons of width 80,
			// spacing 5 and panel 40 give 5+3*85+40=300.
			int left = Btn_View[1].Left;
			int num = Btn_View.Length - 1;
			for (int i = 1; i <= num; i++)
			{
				if (ServiceButtonIndexes.Contains(i))
				{
					if (hasServiceModule)
					{
						left = left + Btn_View[i].Width + buttonSpacing;
					}
				}
				else
				{
					left = left + Btn_View[i].Width + buttonSpacing;
				}
			}
			return left + pnlLeftRight.Width;
		}

		private void ShowHideMoreButtons()
		{
			// Only index 10 is evaluated. The full-layout branch of ShowHideButton applies only
			// when 10 is the last index of Btn_View.
			ShowHideButton(10);
		}

		private void ShowHideButton(int buttonIndex)
		{
			int num = Btn_View.Length - 1;
			bool flag = false;
			// When the frame is wider than widthForAllButtons, every button is laid out from the
			// start, service buttons are hidden without the module, and flag is set so the right
			// arrow disables. Otherwise only buttonIndex is shown or hidden by whether it fits.
			if (buttonIndex == Btn_View.Length - 1 && Frame1[1].Width > widthForAllButtons)
			{
				int num2 = num;
				for (int i = 1; i <= num2; i++)
				{
					if (ServiceButtonIndexes.Contains(i))
					{
						if (hasServiceModule)
						{
							if (i == 1)
							{
								Btn_View[i].Left = buttonSpacing;
							}
							else
							{
								int num3 = buttonSpacing;
								int num4 = i - 1;
								for (int j = 1; j <= num4; j++)
								{
									num3 = num3 + Btn_View[j].Width + buttonSpacing;
								}
								Btn_View[i].Left = num3;
							}
							Btn_View[i].Visible = true;
						}
						else
						{
							Btn_View[i].Visible = false;
						}
					}
					else
					{
						if (i == 1)
						{
							Btn_View[i].Left = buttonSpacing;
						}
						else
						{
							int num5 = buttonSpacing;
							int num6 = i - 1;
							for (int k = 1; k <= num6; k++)
							{
								if (ServiceButtonIndexes.Contains(k))
								{
									if (hasServiceModule)
									{
										num5 = num5 + Btn_View[k].Width + buttonSpacing;
									}
								}
								else
								{
									num5 = num5 + Btn_View[k].Width + buttonSpacing;
								}
							}
							Btn_View[i].Left = num5;
						}
						Btn_View[i].Visible = true;
					}
				}
				flag = true;
			}
			else if (ServiceButtonIndexes.Contains(buttonIndex))
			{
				if (hasServiceModule)
				{
					// The button is shown only if its right edge plus spacing and the arrow panel
					// fits in Frame1[1]. Example: Left 300, width 80, spacing 5 and panel 40 need
					// a frame width of at least 425.
					if (Frame1[1].Width < Btn_View[buttonIndex].Left + Btn_View[buttonIndex].Width + buttonSpacing + pnlLeftRight.Width)
					{
						Btn_View[buttonIndex].Visible = false;
					}
					else
					{
						Btn_View[buttonIndex].Visible = true;
						// When the last button fits but button 1 is scrolled off and the whole run
						// from 1 fits, the strip resets to the start through ShowButton.
						if (buttonIndex == Btn_View.Length - 1 && Btn_View[1].Left < 0 && IsRoomForButton(1, Btn_View.Length - 1))
						{
							ShowButton(1, Btn_View.Length - 1);
						}
					}
				}
				else
				{
					Btn_View[buttonIndex].Visible = false;
				}
			}
			else if (Frame1[1].Width < Btn_View[buttonIndex].Left + Btn_View[buttonIndex].Width + buttonSpacing + pnlLeftRight.Width)
			{
				Btn_View[buttonIndex].Visible = false;
			}
			else
			{
				Btn_View[buttonIndex].Visible = true;
				if (buttonIndex == Btn_View.Length - 1 && Btn_View[1].Left < 0 && IsRoomForButton(1, Btn_View.Length - 1))
				{
					ShowButton(1, Btn_View.Length - 1);
				}
			}
			// The right arrow is disabled after a full layout, or when the last button is visible
			// and lies left of the arrow panel, so there is nothing further to reveal.
			if (flag || (Btn_View[num].Visible && Btn_View[num].Left < pnlLeftRight.Left))
			{
				btnRight.Enabled = false;
			}
			else
			{
				btnRight.Enabled = true;
			}
			// The left arrow is enabled only while button 1 sits at a negative Left.
			btnLeft.Enabled = Btn_View[1].Left < 0;
			if (!flag && buttonIndex == Btn_View.Length - 1)
			{
				// After the single-button path, the buttons still on screen are re-packed against
				// the left edge.
				FixButtonSpacing(Btn_View.Length - 1);
			}
		}

		private void FixButtonSpacing(int numberButtons)
		{
			// num is the first index whose width is summed and advances past every skipped button;
			// num2 counts every index seen. Example with button 1 off screen and spacing 5: button
			// 2 gets 5, since the sum over 2..1 is empty, and button 3 gets 5+width2+5.
			int num = 1;
			int num2 = 0;
			int num3 = numberButtons;
			for (int i = 1; i <= num3; i++)
			{
				// A button is re-packed only if it has positive Left, is visible and sits left of
				// the arrow panel; all others are left where they are.
				if (Btn_View[i].Left > 0 && Btn_View[i].Visible && Btn_View[i].Left < pnlLeftRight.Left)
				{
					num2++;
					if (num2 == 1)
					{
						Btn_View[i].Left = buttonSpacing;
					}
					else
					{
						int num4 = buttonSpacing;
						int num5 = num2 - 1;
						for (int j = num; j <= num5; j++)
						{
							if (ServiceButtonIndexes.Contains(j))
							{
								if (hasServiceModule)
								{
									num4 = num4 + Btn_View[j].Width + buttonSpacing;
								}
							}
							else
							{
								num4 = num4 + Btn_View[j].Width + buttonSpacing;
							}
						}
						Btn_View[i].Left = num4;
					}
				}
				else
				{
					num++;
					num2++;
				}
			}
		}

		private bool IsRoomForButton(int buttonIndex, int numberButtons)
		{
			// Sums spacing plus width+spacing for each button from buttonIndex to numberButtons,
			// with no service-module check. It returns true only when Frame1[1] is strictly wider
			// than that sum plus the arrow panel. Example: three buttons of 80, spacing 5 and
			// panel 40 need a frame wider than 300.
			bool result = false;
			int num = 0;
			int num2 = numberButtons;
			for (int i = buttonIndex; i <= num2; i++)
			{
				if (i == buttonIndex)
				{
					num = buttonSpacing;
				}
				num = num + Btn_View[i].Width + buttonSpacing;
			}
			if (Frame1[1].Width > num + pnlLeftRight.Width)
			{
				result = true;
			}
			return result;
		}

		private void ShowButton(int buttonIndex, int numberButtons)
		{
			// Places each button directly after the previous one's current Left and Width,
			// whatever its visibility, starting at buttonSpacing.
			int num = numberButtons;
			for (int i = buttonIndex; i <= num; i++)
			{
				if (i == buttonIndex)
				{
					Btn_View[i].Left = buttonSpacing;
				}
				else
				{
					Btn_View[i].Left = Btn_View[i - 1].Left + Btn_View[i - 1].Width + buttonSpacing;
				}
			}
		}

		private void Mnu_ViewStatementEmailHistory_Click(object eventSender, EventArgs e)
		{
			// A tagged menu item whose Tag names a restricted action stops the handler before any
			// query runs.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(string.Empty);
				List<ClientDocumentDistribution> list = new List<ClientDocumentDistribution>();
				string query = string.Empty;
				// Invoice distribution rows are read by client number. The loop reads the selected
				// columns from array positions 1 to 8 in select order, with 8 holding the status.
				query = "Select srvhst.recnum,srvhst.lstdte,srvhst.method,srvhst.sntfrm,srvhst.sentto,srvhst.sentcc,srvhst.sntbcc,srvhst.status From  srvhst,srvinv,srvhst Inner Join srvinv on srvhst.recnum = srvinv.recnum Where srvinv.clnnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By srvhst.lstdte DESC";
				string[] array = new string[9];
				RowData rowData = MiddleMan_Extensions.ReadData(connection, query);
				List<string> fieldData = rowData.GetFieldData();
				foreach (string item in fieldData)
				{
					array = MBString.ConvertToStringArray(item);
					int num = (int)MBString.Str_Num_Val(array[8]);
					string invSts = string.Empty;
					// Status values 1 to 10 map to labelled text; any other value leaves
					// InvoiceStatus empty.
					switch (num)
					{
					case 1:
						invSts = "1 - Open";
						break;
					case 2:
						invSts = "2 - Review";
						break;
					case 3:
						invSts = "3 - Dispute";
						break;
					case 4:
						invSts = "4 - Paid";
						break;
					case 5:
						invSts = "5 - Void";
						break;
					case 6:
						invSts = "6 - Quote";
						break;
					case 7:
						invSts = "7 - Work Order";
						break;
					case 8:
						invSts = "8 - Completed";
						break;
					case 9:
						invSts = "9 - Route";
						break;
					case 10:
						invSts = "10 - Contract";
						break;
					}
					string distMthd = string.Empty;
					// Method 1 is shown as Email and 2 as Print; any other value leaves the method
					// empty. The client document loop below applies the same rule.
					if (MBString.Str_Num_Val(array[3]) == decimal.One)
					{
						distMthd = "Email";
					}
					else if (MBString.Str_Num_Val(array[3]) == 2m)
					{
						distMthd = "Print";
					}
					ClientDocumentDistribution item2 = new ClientDocumentDistribution
					{
						DocumentType = "Invoice",
						InvoiceRecord = array[1],
						StatementDate = string.Empty,
						ProcessedDate = MBDate.Parse(array[2]),
						DistributionMethod = distMthd,
						EmailFrom = array[4],
						EmailTo = array[5],
						EmailCC = array[6],
						EmailBCC = array[7],
						InvoiceStatus = invSts
					};
					list.Add(item2);
				}
				// Client document rows for the same client are read, with positions 1 to 8 holding
				// doctyp through sntbcc. Type 1 becomes Reminder and 2 becomes Statement.
				query = "Select clndoc.doctyp,clndoc.stmdte,clndoc.lstdte,clndoc.method,clndoc.sntfrm,clndoc.sentto,clndoc.sentcc,clndoc.sntbcc From clndoc Where clndoc.Recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By clndoc.lstdte DESC";
				array = new string[9];
				rowData = MiddleMan_Extensions.ReadData(connection, query);
				fieldData = rowData.GetFieldData();
				foreach (string item3 in fieldData)
				{
					array = MBString.ConvertToStringArray(item3);
					string docType = string.Empty;
					if (MBString.Str_Num_Val(array[1]) == decimal.One)
					{
						docType = "Reminder";
					}
					else if (MBString.Str_Num_Val(array[1]) == 2m)
					{
						docType = "Statement";
					}
					string distMthd2 = string.Empty;
					if (MBString.Str_Num_Val(array[4]) == decimal.One)
					{
						distMthd2 = "Email";
					}
					else if (MBString.Str_Num_Val(array[4]) == 2m)
					{
						distMthd2 = "Print";
					}
					ClientDocumentDistribution item4 = new ClientDocumentDistribution
					{
						DocumentType = docType,
						InvoiceRecord = string.Empty,
						StatementDate = array[2],
						ProcessedDate = MBDate.Parse(array[3]),
						DistributionMethod = distMthd2,
						EmailFrom = array[5],
						EmailTo = array[6],
						EmailCC = array[7],
						EmailBCC = array[8],
						InvoiceStatus = string.Empty
					};
					list.Add(item4);
				}
				// Merges both sources newest first. OrderByDescending is stable, so rows with
				// equal dates keep their order, invoice rows before document rows.
				list = list.OrderByDescending((ClientDocumentDistribution x) => x.ProcessedDate).ToList();
				foreach (ClientDocumentDistribution item5 in list)
				{
					// Each row has ten tab-separated fields ended by "\r", matching the ten
					// columns named in DlgFmt.
					builder.Append(item5.DocumentType + "\t" + item5.InvoiceRecord + "\t" + item5.StatementDate + "\t" + MBDate.FormatDate(item5.ProcessedDate) + "\t" + item5.DistributionMethod + "\t" + item5.EmailFrom + "\t" + item5.EmailTo + "\t" + item5.EmailCC + "\t" + item5.EmailBCC + "\t" + item5.InvoiceStatus + "\r");
				}
				// The grid form reads its title, data and format from these shared GlobalConstants
				// fields, so all of them are set before Frm_Shw_Frm opens it.
				GlobalConstants.DlgTtl = "Document Distribution History for Client# " + MBString.Str_Num_Val(Text1[0].Text).ToString();
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgDta = builder.ToString();
				GlobalConstants.DlgTag = "clndoc.doctyp,srvhst.recnum,srvhst.lstdte,srvhst.method,srvhst.sntfrm,srvhst.sentto,srvhst.sentcc,srvhst.sntbcc,srvhst.status";
				GlobalConstants.DlgFmt = "Row   |<Document Type|>Invoice Record#|<Statement Date|<Processed Date|<Distribution Method|<Email From|<Email To|<Email CC|<Email BCC|<Invoice Status";
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgSav = 0;
				GlobalConstants.QGrdDrill = 1;
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}

		private void Mnu_CompletedOrders_Click(object sender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[10], eventArgs);
		}

		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			// Collects the audit history of the reccln row and of every child table of reccln for
			// the same record number into one unsorted list. The display receives it as a sortable
			// list.
			decimal parentRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			List<AuditRecord> completeHistoryForRecord = RecordHistory.GetCompleteHistoryForRecord("reccln", parentRecordNumber);
			List<string> childTables = DataDefs.GetChildTables("reccln");
			foreach (string item in childTables)
			{
				completeHistoryForRecord.AddRange(RecordHistory.GetCompleteHistoryForRecord(item, parentRecordNumber));
			}
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(completeHistoryForRecord), "History for Client " + Text1[0].Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			// The branch follows Checked as it stands when the handler runs. Entering the mode
			// first turns off security viewing, then settles unsaved edits or a sorted grid before
			// turning indicators on.
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				if (IsRecordChanged() != 0)
				{
					// Yes saves the record, and if changes remain the mode is abandoned. No
					// reloads the record, dropping the edits. Any other answer unchecks the menu
					// and stops.
					DialogResult dialogResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, 3);
					if (dialogResult == DialogResult.Yes)
					{
						// The record number is read before the save, and that value is reloaded
						// afterwards.
						decimal rcdNum = MBString.Str_Num_Val(Text1[0].Text);
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;
						using (Connection connection = global::ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, rcdNum);
						}
					}
					else if (dialogResult == DialogResult.No)
					{
						using (Connection connection2 = global::ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection2, MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (sortedEditableGridWithLineNum)
				{
					// Yes reloads the record and No unchecks and stops. Any other result continues
					// into the mode without reloading.
					DialogResult dialogResult2 = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, 4);
					if (dialogResult2 == DialogResult.Yes)
					{
						decimal rcdNum2 = MBString.Str_Num_Val(Text1[0].Text);
						using (Connection connection3 = global::ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection3, rcdNum2);
						}
					}
					else if (dialogResult2 == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				IsShowingFieldHistory = true;
				SetHistoryIndicators();
				_udfMan.IsShowingFieldHistory = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			}
			else
			{
				// Leaving the mode clears the flags on the form, the manager and any open bolted
				// window, then reloads the record to drop the indicators.
				IsShowingFieldHistory = false;
				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
				}
				using (Connection connection4 = global::ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection4, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}

		private void SetHistoryIndicators()
		{
			decimal parentRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			DateTime parentCreatedTime = default(DateTime);
			// The header query also returns the record's creation time through the out parameter.
			// That time goes to the custom fields manager and to the clncnt child-row query before
			// the controls and Grid1 are flagged.
			headerHistories = RecordHistory.GetFieldChangesForRecord("reccln", parentRecordNumber, out parentCreatedTime);
			_udfMan.ParentRecordCreationTime = parentCreatedTime;
			gridHistories = RecordHistory.GetFieldChangesForChildRecords("clncnt", parentRecordNumber, parentCreatedTime);
			FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories);
		}

		private void Frm3_6_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			// Keys.None is passed as the key code, so no exempt code matches. In a viewing mode,
			// KeyPress is blocked with the reminder shown.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, showMessage: true);
		}

		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			// Field-history mode is checked before security mode. Each mode blocks the key unless
			// Text1[0] is active or the key code equals that mode's exempt code.
			if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123)
			{
				// Answering Yes clicks the menu item that leaves the mode, but the current key is
				// still reported as blocked.
				if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118)
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		private void RefreshCustomFields()
		{
			// Fields are loaded lazily, and the parent record number is pushed to the manager only
			// when at least one field exists.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}
			if (_udfMan.UDFData.Count > 0)
			{
				_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			}
		}

		private int IsRecordChanged()
		{
			// Returns -1 if the form or the custom fields hold unsaved changes, otherwise 0;
			// callers compare the result with 0.
			if (Changes != 0 || _udfMan.Changes)
			{
				return -1;
			}
			return 0;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Recorded for every command key before anything else, so
			// ImportantNotes_VisibleChanged knows whether the notes had the focus when they were
			// hidden.
			focusOnImportantNotes = ActiveControl == ImportantNotes;
			if (ImportantNotes.Visible)
			{
				// While the notes panel is visible, Return or Escape only hides it and the key is
				// consumed.
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref Message m)
		{
			// While the bolted custom fields window is visible, a left-button parent notification
			// that arrives when another form is active is routed here. The code finds the toolbar
			// button or menu item under the cursor.
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible && m.Msg == WM_PARENTNOTIFY)
			{
				if (m.WParam.ToInt32() == WM_LBUTTONDOWN && ActiveForm != this)
				{
					Point position = Cursor.Position;
					Point point = PointToClient(position);
					Control childAtPoint = GetChildAtPoint(point);
					if (childAtPoint is MBToolBar)
					{
						MBToolBar mBToolBar = childAtPoint as MBToolBar;
						point = mBToolBar.PointToClient(position);
						foreach (object item in mBToolBar.toolStrip_CommandButtons.Items)
						{
							if (item is ToolStripButton)
							{
								ToolStripButton toolStripButton = item as ToolStripButton;
								// Command button bounds are offset by the strip's Left because the
								// point is in toolbar client coordinates. The data-control strip's
								// bounds are used as they are.
								Rectangle rectangle = new Rectangle(toolStripButton.Bounds.X + mBToolBar.toolStrip_CommandButtons.Left, toolStripButton.Bounds.Y, toolStripButton.Bounds.Width, toolStripButton.Bounds.Height);
								if (toolStripButton != null && rectangle.Contains(point))
								{
									// A hit passes the point to mouse_event and returns, skipping
									// base processing and the skipBtnCmd reset below.
									mouse_event(6u, (uint)point.X, (uint)point.Y, 0u, 0u);
									return;
								}
							}
						}
						foreach (object item2 in mBToolBar.toolStrip_DataControl.Items)
						{
							if (item2 is ToolStripButton)
							{
								ToolStripButton toolStripButton2 = item2 as ToolStripButton;
								if (toolStripButton2.Bounds.Contains(point))
								{
									mouse_event(6u, (uint)point.X, (uint)point.Y, 0u, 0u);
									return;
								}
							}
						}
					}
					else if (childAtPoint is MenuStrip)
					{
						MenuStrip menuStrip = childAtPoint as MenuStrip;
						point = menuStrip.PointToClient(position);
						foreach (object item3 in menuStrip.Items)
						{
							if (item3 is ToolStripMenuItem)
							{
								ToolStripMenuItem toolStripMenuItem = item3 as ToolStripMenuItem;
								if (toolStripMenuItem.Bounds.Contains(point))
								{
									// A menu item with a submenu opens its drop-down; a leaf item
									// is clicked directly.
									if (toolStripMenuItem.HasDropDownItems)
									{
										toolStripMenuItem.ShowDropDown();
									}
									else
									{
										toolStripMenuItem.PerformClick();
									}
									return;
								}
							}
						}
					}
				}
			}
			base.WndProc(ref m);
			// skipBtnCmd is reset only after base processing; the early returns above leave it
			// unchanged.
			skipBtnCmd = false;
		}

		/// <summary>
		/// Walks nested menus depth-first. Leaf items with a Tag attach the key handler to their
		/// parent's drop-down once, however many such items it holds.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			int num = menuItem.DropDownItems.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					// A submenu's own Tag is never checked. Only its leaf items can attach the
					// handler, and they attach it to that submenu's drop-down.
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// Unsubscribing before subscribing means repeated walks over the same menu
						// never stack handlers.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}
		}
	}
}
