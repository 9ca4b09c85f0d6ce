/*
 * Field-level event handlers for the part entry form. Entering a Text1 box switches the tab
 * control to the page that holds that box. Leaving box 0 loads the record whose number was typed.
 * Leaving box 29 or 31 after a change can offer to recompute box 30 from them. The shared LstFcs
 * flag links the handlers: button mouse-enter and focus events set it to -1, and the next
 * Text1_Leave then skips its processing once. Entry, key and drop handlers set Changes to -1 to
 * mark unsaved edits. The Shown handler acts on the drill-down request left in
 * GlobalConstants.DlgDrl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.RdlcReporting;
using ZalriRix.MasterBuilder.Core.OtherShared.BusinessObjects;
using ZalriRix.MasterBuilder.Forms.Bratalin9;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Popups;
using ZalriRix.MasterBuilder.Forms.Utilities.UserCodeManagement;
using ZalriRix.MasterBuilder.Integration.Installed;
using ZalriRix.MasterBuilder.Pipelines;
using ZalriRix.MasterBuilder.Pipelines.ComplexPipelines;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities.PrintServices;
using ZalriRix.Messaging;
using ZalriRix.MiscUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.UpdateUtilities;
using ZalriRix.ValidationUtilities;
using ZalriRix.MasterBuilder.Core.Contexts;
using ZalriRix.MasterBuilder.Core.OtherShared.SageID;
using ZalriRix.BusinessObjects.Shared;
using ZalriRix.MasterBuilder.Forms.Inventory;
using ZalriRix.MasterBuilder.Integration.Partners.POSDataLink;
using ZalriRix.MasterBuilder.Integration.Partners.POSDataLink.Models;
using ZalriRix.MasterBuilder.Integration.Partners.POSDataLink.Parameters;
using ZalriRix.MasterBuilder.UIManagement.ScreenCaptureMode;
using ZalriRix.MasterBuilder.Utilities.HistoryManagement;
using ZalriRix.MasterBuilder.Core.Description.User;

namespace ZalriRix.MasterBuilder.Forms.Estimating {
	internal partial class Frm9_2 : MasterBuilder.CodePort.Controls.VbxForm {

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Index is the sender's position in the Text1 control array, or -1 if it isn't in it;
			// -1 falls to the default branch.
			int Index = Array.IndexOf(Text1, eventSender);
			switch (Index)
			{
				case 2:
					// Box 2 has no fixed page: it goes to tabPage3 when the inventory gate reports
					// available, otherwise to tabPage1.
					if (AppInit.GateKeeper.Is_Inventory_Available())
					{
						if (tabControl1.SelectedTab.Name != "tabPage3")
						{
							tabControl1.SelectedTab = tabControl1.TabPages["tabPage3"];
						}
					}
					else
					{
						if (tabControl1.SelectedTab.Name != "tabPage1")
						{
							tabControl1.SelectedTab = tabControl1.TabPages["tabPage1"];
						}
					}

					break;
				case 4 :
				case 5 :
				case 6 :
				case 8 :
				case 9 :
				case 10 :
				case 11 :
				case 17 :
				case 26 :
					// Each branch changes the tab only when needed, because setting SelectedTab
					// raises tabControl1_SelectedIndexChanged, which moves focus to that page's
					// first field.
					if (tabControl1.SelectedTab.Name != "tabPage0")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage0"];
					}
					break;
				case 13 :
				case 14 :
				case 24 :
				case 28 :
				case 29 :
				case 30 :
				case 31 :
				case 32 :
					if (tabControl1.SelectedTab.Name != "tabPage1")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage1"];
					}
					break;
				case 16 :
				case 20 :
				case 33 :
					if (tabControl1.SelectedTab.Name != "tabPage2")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage2"];
					}
					break;
				case 12 :
				case 15 :
				case 25 :
				case 35 :
					if (tabControl1.SelectedTab.Name != "tabPage3")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage3"];
					}
					break;
				case 34 :
					if (tabControl1.SelectedTab.Name != "tabPage4")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage4"];
					}
					break;
				// Boxes 0, 1, 3 and 7 never switch tabs, so entering them keeps whatever page is
				// showing.
				case 0 :
				case 1 :
				case 3 :
				case 7 :
					break;
				default :
					if (tabControl1.SelectedTab.Name != "tabPage0")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage0"];
						
						// An unlisted box forces tabPage0, and the tab change handler moves focus
						// to Text1[26]. Focus is then set back on the box the user actually
						// entered.
						FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
					}
					break;
			}
			
			switch (Array.IndexOf(Text1, eventSender))
			{
				case 27 :
					// Box 27 is never kept: focus is sent to box 0, and the normal got-focus
					// handling (Frm_Txt_Gfc) is skipped.
					FormManager.Frm_Set_Fcs(Text1[0]);
					 return;
				case 29 :
				case 31 :
					// The value on entry is saved so Text1_Leave can tell whether boxes 29 or 31
					// really changed. For example, if 40 is entered, retyped as 40 and left, no
					// prompt appears.
					mdblGotFocusValue[Array.IndexOf(Text1, eventSender)] = (double) MBString.Str_Num_Val(Text1[Array.IndexOf(Text1, eventSender)].Text);
					LstFcs = 0;
					FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
					 return;
				case 30 :
					// Box 30 is filled only when it is empty and both 29 and 31 have text, its
					// back colour is the normal window colour, and Frm_Lst_Rcd_Ext(Text1[0]) is
					// false. The result is 29 plus 31 percent of 29; for example, 40 and 25 give
					// 40 + 40*25/100 = 50.
					if ((Text1[30].Text.Length == 0) && (Text1[29].Text.Length > 0) && (Text1[31].Text.Length > 0))
					{
						if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
						{
							if (!FormManager.Frm_Lst_Rcd_Ext(Text1[0]))
							{
								Text1[30].Text = (MBString.Str_Num_Val(Text1[29].Text) + (MBString.Str_Num_Val(Text1[29].Text) * MBString.Str_Num_Val(Text1[31].Text) / 100)).ToString();
								// SelectionLength is set so the computed value is selected and the
								// next keystroke overwrites it.
								Text1[30].SelectionLength = Text1[30].Text.Length;
							}
						}
					}
					else
					{
						LstFcs = 0;
						FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
					}
					 return;
				default :
					LstFcs = 0;
					FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
					 break;
			}
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// KeyData keeps the modifier flags in its high word (Shift 0x10000, Control 0x20000,
			// Alt 0x40000). Dividing by 65536 therefore yields 1, 2 or 4, or a sum of them, for
			// the held modifiers.
			int Index = (int) eventArgs.KeyData / 65536;

			// While field history mode is on, every key is consumed. Only F12 on a control with
			// change history opens its history, keyed by the record number in box 0.
			if (IsShowingFieldHistory) {
				VbxTextBox txtControl = (VbxTextBox) eventSender;
				if (txtControl.HasChangeHistory) {
					if (eventArgs.KeyCode == Keys.F12) {
						RecordHistory.ShowFieldHistory(headerHistories, txtControl.DataField, "Part", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}

			if (Array.IndexOf(Text1, eventSender) == 16)
			{
				// For box 16, key codes 115 and 116 (Keys.F4 and F5) set DlgOpt to 2 before the
				// shared key handling runs.
				if (KeyCode == 115 || KeyCode == 116)
				{
					GlobalConstants.DlgOpt = 2;
				}
			}
			
			LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Index, ref Changes);
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may rewrite KeyAscii by reference. A result of 0 marks the key as
			// handled so the character is dropped.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			string str1 = string.Empty;
			string str2 = string.Empty;
			string str3 = string.Empty;

			switch(Array.IndexOf(Text1, eventSender))
			{
				case 0 :
					// Box 0 loads a record only when this form is the active one (compared by
					// caption), the value is above zero and the box is enabled. Dsp_Rcd receives a
					// connection that is disposed once the call returns.
					if (Form.ActiveForm != null)
					{
						if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
						{
							if ((MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled))
							{
								using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
								{
									Dsp_Rcd(conn, (MBString.Str_Num_Val(Text1[0].Text)));
								}
							}
						}
					}
					break;
				default :
					// A nonzero LstFcs means the pointer or focus was on a command button. The
					// flag is cleared and this one leave event is skipped.
					if (LstFcs != 0) {
						LstFcs = 0;
						return;
					}
					// The complement test passes only when Frm_Txt_Lfc returns -1, because ~(-1)
					// is 0. Any other return value skips the recompute prompt.
					if (~FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]) == 0)
					{
                    if (!dataButtonClicked)
                    {
						if ((Array.IndexOf(Text1, eventSender) == 29) || (Array.IndexOf(Text1, eventSender) == 31))
						{
							// The prompt requires a real change since entry, box 30 in the normal
							// window colour, and Frm_Lst_Rcd_Ext true. That last condition is the
							// opposite of the auto-fill case in Text1_Enter, so a box 30 with a
							// value gets a question instead of being overwritten.
							if (MBString.Str_Num_Val(Text1[Array.IndexOf(Text1, eventSender)].Text) != (decimal) mdblGotFocusValue[Array.IndexOf(Text1, eventSender)])
							{
								if (Text1[30].BackColor.Equals(SystemColors.Window))
								{
									if (FormManager.Frm_Lst_Rcd_Ext(Text1[0]))
									{
										// The prompt also needs a positive box 29 with a nonzero
										// box 31, or an existing positive box 30.
										if ((MBString.Str_Num_Val(Text1[29].Text) > 0 && MBString.Str_Num_Val(Text1[31].Text) != 0) || MBString.Str_Num_Val(Text1[30].Text) > 0)
										{
											str1 = FormManager.Frm_Get_Field_Description(Text1[Array.IndexOf(Text1, eventSender)].DataField);
											str2 = FormManager.Frm_Get_Field_Description(Text1[30].DataField);
											str3 = MBString.Str_Fmt_Prc(MBString.Str_Num_Val(Text1[29].Text) + MBString.Str_Num_Val(Text1[29].Text) * ((MBString.Str_Num_Val(Text1[31].Text)) / 100));
											
											// If Str_Fmt_Prc returns an empty string, "0.000000"
											// is shown in the message and would be written
											// instead.
											if (str3 == "")
											{
												str3 = "0.000000";
											}
											if (MBMessageBox.mbMsgBox("You have changed the " + str1 + ".\n\nDo you want the " + str2 + " updated to " + str3 + "?", 4)==MBMessageBox.mbYes)
											{
												Text1[30].Text = str3;
											}
										}

									}

								}

							}
						}
                    }
					}

					break;
			}
		}

		/// <summary>
		/// These button handlers only toggle LstFcs: -1 while the pointer is over or focus enters a
		/// button (Btn_Sht also sets -1 on leave), and 0 on mouse leave. This lets the pending
		/// Text1_Leave skip its processing.
		/// </summary>
		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = 0;
		}

		private void Btn_Sht_Leave(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = -1;
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = 0;
		}

		private void Btn_Wnd_Enter(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = -1;
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			 LstFcs = 0;
		}
		private void Frm9_2_Shown(Object sender, EventArgs e)
		{
			// The title is recomputed here because it depends on the form's final width and font.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			
			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
			if(_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}
			
			 FormManager.Frm_Tmp_Mnu(this, "M9M2");
			 FormManager.Frm_Set_Fcs(Text1[0]);
			
			 // DlgDrl is a string. "-2" and "-9.5" are handled as exact text; any other nonzero
			 // number is a record request. Only positive values load a record, but every value in
			 // this branch is cleared afterwards.
			 if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) != 0 && GlobalConstants.DlgDrl != "-2" && GlobalConstants.DlgDrl != "-9.5")
			 {
				 
				 if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
				 {
					 
					 using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
						 Dsp_Rcd(conn, (MBString.Str_Num_Val(GlobalConstants.DlgDrl)));
					 }
				 }
				
				 GlobalConstants.DlgDrl = "";
				 OnlFrm = -1;
				 // The window is offset 20 pixels right and down only when not maximized, and only
				 // while its centre stays on the primary screen. For example, Left 100 and Width
				 // 800 give 100+20+400 = 520, which fits a 1920-wide screen, so the window moves.
				 if (WindowState < FormWindowState.Maximized)
				 {
                     if (Left + 20 + (0.5 * Width) < Screen.PrimaryScreen.Bounds.Width)
                     {
                         if (Top + 20 + (0.5 * Height) < Screen.PrimaryScreen.Bounds.Height)
                         {
                             SetBounds(Convert.ToInt32(Left + 20), Convert.ToInt32(Top + 20), 0, 0, BoundsSpecified.Location);
                         }
                     }
				 }
				
			 }
			 else if (GlobalConstants.DlgDrl == "-2")
			 {
				 OnlFrm = -1;
			 }
			
			 else if (GlobalConstants.DlgDrl == "-9.5")
			 {
				 using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
					 // "-9.5" loads the record number held in invalidData.Record, then clears the
					 // request like the numeric case.
					 Dsp_Rcd(conn, (MBString.Str_Num_Val(invalidData.Record)));
				 }
				GlobalConstants.DlgDrl = "";
				OnlFrm = -1;
			 }
			
			// The attachment manager is populated after any record load above, so it receives the
			// record number then in box 0.
			_dropMan.Populate("tkfprt", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "Part");
		}

		private void Frm9_2_DragDrop(Object sender, DragEventArgs e)
		{
			// The form is marked changed and the attachment button is refreshed only when
			// StoreFiles accepts the dropped files.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Frm9_2_DragEnter(Object sender, DragEventArgs e)
		{
			 _dropMan.SetEffect(ref e);
		}

		private void Mnu_Attachments_Click(Object sender, EventArgs e)
		{
			bool HaveAttachments = false;
			
			// The owner is updated to the current record number before the attachments form is
			// shown, so files attach to that record.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
			// After the attachments form call returns, its change flag and any remaining undeleted
			// items decide the unsaved state and the button look.
			if (_dropMan.Changes == true)
			{
				Changes = -1;
			}
			
			if (_dropMan.HasUndeletedItems())
			{
				HaveAttachments = true;
			}
			
			FormManager.Frm_Load_Attachment_Button(HaveAttachments, this);
		}

		private void Mnu_RecentPurchaseHistory_Click(Object sender, EventArgs eventArgs)
		{
			// The menu item reuses the handler of view button 4 rather than calling
			// ShowRecentPurchaseHistory itself.
			Btn_View_Click(Btn_View[4], eventArgs);
		}
		
		private void ShowRecentPurchaseHistory()
        {
            Cursor.Current = Cursors.WaitCursor;
			StringBuilder builder = new StringBuilder();
			string strfield = "acpinv.vndnum,acpinv.invdte,apivln.linqty,apivln.linprc,acpinv.recnum";
			// The part number comes from box 0 and is formatted with the invariant culture, so the
			// SQL always uses a period as the decimal separator.
			string sql = "Select " + strfield + " From acpinv,apivln,acpinv left join apivln on acpinv.recnum = apivln.recnum Where apivln.prtnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString(CultureInfo.InvariantCulture) + " And acpinv.status < 5 Order By acpinv.vndnum, acpinv.invdte";
			string[] data = new string[] { "", "", "", "", "", "" };
			RowData rows = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sql);
			List<string> dataList = rows.GetFieldData();
            List<PayableInvoice> invoices = new List<PayableInvoice>();
            PayableInvoice invoice;

            foreach (string resultRow in dataList)
            {
				// Only elements 1 to 5 of each row array are read, mapping in order to the five
				// selected fields. Rows whose element 2 (the invoice date) is not a valid date are
				// dropped.
				data = MBString.ConvertToStringArray(resultRow);
				if (MBDate.MbIsDate(data[2]))
                {
                    // Each result row becomes its own invoice with exactly one line, so the loops
                    // below emit one output row per query row.
                    invoice = new PayableInvoice();
                    invoice.RecordNumber = MBString.Str_Num_Val(data[5]);
                    invoice.Vendor = MBString.Str_Num_Val(data[1]);
                    invoice.InvoiceDate = data[2];
                    invoice.InvoiceLines = new List<PayableInvoice.InvoiceLine>();
                    PayableInvoice.InvoiceLine line = new PayableInvoice.InvoiceLine();
                    line.RecordNumber = MBString.Str_Num_Val(data[5]);
                    line.Quantity = MBString.Str_Num_Val(data[3]);
                    line.Price = MBString.Str_Num_Val(data[4]);
                    invoice.InvoiceLines.Add(line);
                    invoices.Add(invoice);
				}
            }
			
            if (invoices.Count > 0)
			{
                // Rows are grouped by vendor ascending, newest invoice date first within each
                // vendor. The subtotal logic below relies on this order.
                invoices = invoices.OrderBy(x => x.Vendor).ThenByDescending(n => MBDate.Date2Num(n.InvoiceDate)).ToList();
                decimal prevvnd = invoices[0].Vendor; // current Vendor
                decimal origvnd = prevvnd; // vendor to use for 1st line (ensure it is correct)
                decimal vendqty = 0;
                decimal totqty = 0;
				bool firstInvoice = false;
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
					foreach (PayableInvoice inv in invoices)
                    {
						// The vendor name is looked up once per invoice row, including repeated
						// rows for the same vendor.
						string vndnme = MiddleMan.GetField(conn, "actpay", "vndnme", inv.Vendor.ToString(), "recnum");
                        // On a vendor change, the previous vendor's quantity subtotal and a blank
                        // row are written before the new vendor's header. For example, vendor 10
                        // with quantities 3 and 2, then vendor 12 with 5, gives rows 3, 2,
                        // subtotal 5, blank, then 12's row, its subtotal 5, and a grand total of
                        // 10.
                        if (inv.Vendor != prevvnd)
						{
							builder.Append("\t\t" + ZalriRix.StringUtilities.MBString.Str_Fmt_Qty(vendqty) + "\t\t" + "\r");
							builder.Append("\r");
							builder.Append(inv.Vendor.ToString() + " - " + vndnme + "\t");
                            vendqty = 0;
							prevvnd = inv.Vendor;
						}
                        else if (inv.Vendor == origvnd && !firstInvoice)
                        {
							// The very first invoice always matches origvnd, so firstInvoice makes
							// only that row write the vendor number and name. Later rows for that
							// vendor start with an empty vendor column.
							firstInvoice = true;
							builder.Append(origvnd.ToString() + " - " + vndnme + "\t");
						}
                        else
                        {
							builder.Append("\t");
						}
                        foreach (PayableInvoice.InvoiceLine line in inv.InvoiceLines)
                        {
							// Columns are tab-separated and rows end with a carriage return,
							// matching the layout given in DlgFmt below.
							builder.Append((inv.InvoiceDate) + "\t");
							builder.Append((ZalriRix.StringUtilities.MBString.Str_Fmt_Qty(line.Quantity)) + "\t");
							builder.Append((ZalriRix.StringUtilities.MBString.Str_Fmt_Prc(line.Price)) + "\t");
							builder.Append((inv.RecordNumber.ToString()) + "\r");
                            vendqty += line.Quantity;
                            totqty += line.Quantity;
						}
					}
				}
                // write final vendor qty total
                builder.Append("\t\t" + ZalriRix.StringUtilities.MBString.Str_Fmt_Qty(vendqty) + "\t\t" + "\r");
				builder.Append("\r");
                // write final total
                builder.Append("\r");
                builder.Append("\t\t" + ZalriRix.StringUtilities.MBString.Str_Fmt_Qty(totqty) + "\t\t" + "\r");
			}
			
			// The grid form reads its input from these GlobalConstants, so they must all be set
			// before Frm_Shw_Frm is called. Sorting is disabled because the subtotal rows depend
			// on the built row order.
			GlobalConstants.DlgTag = strfield;
			GlobalConstants.DlgFmt = "Row    |<Vendor        |<Invoice Date |>Quantity     |>Price      |>Invoice Record#";
			GlobalConstants.DlgTtl = "Purchase History~Part " + Text1[0].Text + " - " + Text1[1].Text;
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgSav = 0;
			GlobalConstants.DlgTxt = "";
			GlobalConstants.QGrdDrill = 1;
			GlobalConstants.DlgDta = builder.ToString();
            GlobalConstants.gblnQGrdDisableSort = true;

            Cursor.Current = Cursors.Default;
            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		private void tabControl1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			string tabName = tabControl1.SelectedTab.Name;
			// Each tab focuses a field that Text1_Enter maps to that same tab, so setting focus
			// does not switch the tab again.
			switch (tabName)
			{
				case "tabPage0":
					FormManager.Frm_Set_Fcs(Text1[26]);
					break;
				case "tabPage1":
					FormManager.Frm_Set_Fcs(Text1[29]);
					break;
				case "tabPage2":
					FormManager.Frm_Set_Fcs(Text1[16]);
					break;
				case "tabPage3":
					// On tabPage3, focus falls back to box 25 when Check1[0] is disabled.
					if (Check1[0].Enabled)
					{
						FormManager.Frm_Set_Fcs(Check1[0]);
					}
					else
					{
						FormManager.Frm_Set_Fcs(Text1[25]);
					}
					break;
				case "tabPage4":
					FormManager.Frm_Set_Fcs(Check2);
					break;
			}
		}

		private void Check2_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Changes = -1;
		}

		private void Check2_Enter(System.Object sender, System.EventArgs e)
		{
			// Like the Text1 boxes, Check2 brings its own page (tabPage4) forward when entered.
			if (tabControl1.SelectedTab.Name != "tabPage4")
			{
				tabControl1.SelectedTab = tabControl1.TabPages["tabPage4"];
			}

			FormManager.Frm_Cmb_Gfc(Check2);
		}

		private void Check2_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			int KeyAscii = e.KeyChar;

            // The key handling follows the Text1 pattern: Frm_Cmb_Prs may zero KeyAscii, which
            // suppresses the key.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				e.Handled = true;
			}

			e.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Check2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			// In field history mode, all keys are consumed and only F12 shows this check box's
			// history.
			if (IsShowingFieldHistory) {
				VbxCheckBox txtControl = (VbxCheckBox) eventSender;
				if (txtControl.HasChangeHistory) {
					if (eventArgs.KeyCode == Keys.F12) {
						RecordHistory.ShowFieldHistory(headerHistories, txtControl.DataField, "Part", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(Check2, KeyCode);
		}

		private void chkSubjectToPST_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Changes = -1;
		}

		private void chkSubjectToPST_Enter(System.Object sender, System.EventArgs e)
		{
			// Unlike Check2, this check box does not switch tabs on entry.
			FormManager.Frm_Cmb_Gfc(chkSubjectToPST);
		}

		private void chkSubjectToPST_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			int KeyAscii = e.KeyChar;

			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				e.Handled = true;
			}

			e.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void chkSubjectToPST_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			if (IsShowingFieldHistory) {
				VbxCheckBox txtControl = (VbxCheckBox) eventSender;
				if (txtControl.HasChangeHistory) {
					if (eventArgs.KeyCode == Keys.F12) {
						RecordHistory.ShowFieldHistory(headerHistories, txtControl.DataField, "Part", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(chkSubjectToPST, KeyCode);
		}

		private void Frm9_2_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space) {
				// The Space key is passed to BlockKeyEntry first. If it reports the key as
				// handled, the toolbar hotkey processing is skipped.
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
			if (!eventArgs.Handled) 
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref this.isDisplayingRecord);
			}
		}
		
		private void Mnu_UserDefinedFields_Click(System.Object sender, System.EventArgs e)
		{
			ShowCustomFieldsScreen(false, true);
		}

		private void Mnu_Inactive_Click(System.Object sender, System.EventArgs e)
		{
			// The check state is flipped first, and the new state sets the stored value: checked
			// writes 1 to tkfprt.inactv for the record in box 0, unchecked writes 0.
			Mnu_Inactive.Checked = !(Mnu_Inactive.Checked);
			
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
				try {
					using (Transaction trans = conn.BeginTransaction()) {
						int val = 0;
						if (Mnu_Inactive.Checked) { val = 1; }
						MiddleMan.IsUpdatedField(trans, "tkfprt", "inactv", val.ToString(), Text1[0].Text, "recnum");
						trans.Commit();
						// The status text in box 40 is updated only after a successful commit. A
						// SQLException skips it and shows the error message.
						if (Mnu_Inactive.Checked) {
							Text1[40].Text = "Inactive";
						} else {
							Text1[40].Text = string.Empty;
						}
					}
				} catch (SQLException ex) {
					UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
	}
}
