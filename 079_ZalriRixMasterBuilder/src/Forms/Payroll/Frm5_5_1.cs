/*
 * Runs a daily payroll entry window: a toolbar date control picks a work date, and the grid shows
 * that day's payroll lines, which menus and toolbar buttons save, clear, find or print. Load reads
 * several settings from MscTbl into menu check marks, shows today's record and loads the custom
 * pay types. The Changes counter is passed by reference to FormManager and GridManager. Starting a
 * new record, moving to another date and closing each ask Frm_Ext_Msg about it first, and each
 * stops if a requested save leaves Changes nonzero. Chg_PyTyp and Chg_PyGrp walk the selected rows
 * after a pay type or pay group edit. For each row they offer to replace the pay or piece rate
 * with the matching rate from the pay group or the employee.
 */
using ZalriRix.DataAccess;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_5_1
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Unsaved-change count shared by reference with FormManager and GridManager. After
		/// Mnu_Save_Click runs, a nonzero value means the save did not finish, so callers stay on
		/// the current record.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Holds the previous pay type and is reset to 0 in New_Rcd. Inside Chg_PyTyp a parameter
		/// of the same name hides it.
		/// </summary>
		private int OldPayTyp;
		private decimal LstJob;
		/// <summary>
		/// Copied from GlobalConstants.PmSave when the form loads.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Set only when the M5M2M2EmpLocaleDefault setting reads exactly "ResidenceLocale". Any
		/// other value, including empty, leaves it false.
		/// </summary>
		private bool useEmpResLocale;
		/// <summary>
		/// Copied from GlobalConstants.PmPrd when the form loads.
		/// </summary>
		private int FrmPrd;
		private bool TextPop;
		/// <summary>
		/// Cleared by New_Rcd when the form is emptied for a new entry.
		/// </summary>
		private bool isDisplayingRecord;
		private static Frm5_5_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_TimeCards;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpEmp;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpEqp;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpDlyFld;
		public System.Windows.Forms.ToolStripSeparator mnu_sep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_VerifyCostCode;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EqpDefault;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UseHighRate;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EmpDay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_JobDay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_RepairDay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EuipDay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Day;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_RcpPrd_1;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_RcpPrd_2;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_RcpPrd_3;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_RcpPrd_4;
		public System.Windows.Forms.ToolStripMenuItem Mnu_RcapPeriod;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recap;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private System.Windows.Forms.Button _Btn_View_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame2;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		private System.Windows.Forms.ToolStripMenuItem Mnu_AutofillPayRates;

		/// <summary>
		/// Clears the form for a new entry after giving the user a chance to keep pending edits.
		/// Cancel aborts. Yes saves and aborts if Changes is still nonzero afterwards. No has no
		/// case here, so it falls through to the clearing steps and the edits are dropped.
		/// </summary>
		private void New_Rcd()
		{
			switch( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes) )
			{
				case (int)DialogResult.Cancel: 
					return;
				case (int)DialogResult.Yes: 
					Mnu_Save_Click(Mnu_Save, new System.EventArgs()); 
					if( Changes != 0 )
					{
						return;
					} 
					break;
			}
			// Grid drawing is turned off while the form and grid are cleared, and turned back on
			// after both are done.
			Grid1.Redraw = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			// Resets the per-record working values so that nothing from the previous day's record
			// carries into the new one.
			LstJob = default(decimal);
			JobLcl = "";
			JobDpt = "";
			JobCert = "";
			WrkDte = "";
			EmpNumbr = "";
			OldPayTyp = 0;
			OldPayGrp = "";
			// Empties both cached lists of the lines that were displayed for the previous record.
			orginalDisplayedDailyPayrollLineIDs.Clear();
			orginalDisplayedDailyPayrollLines.Clear();
			// History viewing stays off until a record is displayed again.
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			// Text2 is disabled and the date box Text1[0] is enabled and focused, so entry
			// restarts at the work date.
			Text2.Enabled = false;
			Text1[0].Enabled = true;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
			Mnu_Template.Enabled = true;
			isDisplayingRecord = false;
		}

		/// <summary>
		/// Handles every ToolStripButton in the toolbar's data control (wired in ConfigureToolBar)
		/// and moves the work date by the button's name. Pending edits are handled first: Cancel
		/// aborts, Yes saves and aborts if Changes stays nonzero, and No zeroes Changes and runs
		/// the New menu handler. The record for the resulting date is then displayed.
		/// </summary>
		private void Btn_Dta_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			switch( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes) )
			{
				case (int)DialogResult.Cancel: 
					return;
				case (int)DialogResult.Yes: 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if( Changes != 0 )
					{
						return;
					} 
					break;
				case (int)DialogResult.No: 
					Changes = 0; 
					Mnu_New_Click(Mnu_New, eventArgs); 
					break;
			}
			// Date arithmetic is done only when WrkDte already holds a valid date. Otherwise the
			// date falls back to today, whichever button was pressed.
			if( MBDate.MbIsDate(WrkDte) == true )
			{				
				// A button whose name matches no case leaves WrkDte as it is, so the same date is
				// simply redisplayed.
				switch( ((System.Windows.Forms.ToolStripButton)eventSender).Name )
				{
					case "btnLookup" :
						ZalriRix.MasterBuilder.Forms.Common.CalendarPopUp.DefInstance.Title = "Select Work Date";						
						// The calendar opens on the date typed in Text1[0] only when that text is
						// a valid date.
						if( MBDate.MbIsDate(Text1[0].Text) == true )
						{
							ZalriRix.MasterBuilder.Forms.Common.CalendarPopUp.DefInstance.DefaultDate = Text1[0].Text;							
						}
						Point screenLocation = Text1[0].PointToScreen( Point.Empty );
						// Places the calendar just right of the date box: the box's screen
						// position plus its width plus 4 pixels scaled by dpiFactor. For example,
						// a box at screen X 300 with width 100 and dpiFactor 1.5 puts the calendar
						// at X 406, level with the box.
						ZalriRix.MasterBuilder.Forms.Common.CalendarPopUp.DefInstance.Location = new Point(screenLocation.X + Text1[0].Width + (int)(4 * GlobalConstants.dpiFactor), screenLocation.Y);
						ZalriRix.MasterBuilder.Forms.Common.CalendarPopUp.DefInstance.ShowDialog(this); 
						// The calendar returns its choice through GlobalConstants.DlgTxt. Empty
						// text, as when nothing is picked, keeps the current work date.
						if( GlobalConstants.DlgTxt.Length > 0 )
						{
							WrkDte = GlobalConstants.DlgTxt;
						}							
						break;
					case "btnPreviousPage" :
						//Previous Page
						WrkDte = MBDate.AddMonths(WrkDte, -1);
						break;
					case "btnPrevious" :
						WrkDte = MBDate.AddDays(WrkDte, -1);
						break;
					case "btnNext" :
						WrkDte = MBDate.AddDays(WrkDte, 1);
						break;
					case "btnNextPage" :
						WrkDte = MBDate.AddMonths(WrkDte, 1);
						break;
					case "btnToday" :
						WrkDte = MBDate.CurDte();
						break;
				}
			}
			else
			{
				WrkDte = MBDate.CurDte();
			}
			// Field history display is switched off before another day's lines are shown.
			Mnu_ViewFieldHistory.Checked = false;
			IsShowingFieldHistory = false;
			// The connection lives only for this one Dsp_Rcd call and is disposed when the using
			// statement ends.
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection()) Dsp_Rcd(connection, WrkDte);
		}

		/// <summary>
		/// Dispatches the toolbar command buttons by name. The names match those that
		/// ConfigureToolBar keeps, and any other name does nothing. FormManager.Frm_Nxt_Tab is
		/// always called first, before the command runs.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			switch( ((System.Windows.Forms.ToolStripButton)eventSender).Name )
			{
				case "btnSave" :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew" :
					New_Rcd();
					break;
				case "btnFind" :
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnPrint" :
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Sets up the toolbar and wires its buttons. Text1[0] becomes the first tab stop and is
		/// handed to the daily payroll data control. Only the Save, New, Find and Print commands
		/// and their separators stay on the toolbar.
		/// </summary>
		private void ConfigureToolBar()
        {
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDailyPayrollDataControl(Text1[0]);
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnSaveSeparator", "btnNew", "btnFind", "btnFindSeparator", "btnPrint" });
			// Only ToolStripButton items get a Click handler, so separators and any other item
			// types in either strip are never wired.
			foreach (var item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is System.Windows.Forms.ToolStripButton)
				{
					((System.Windows.Forms.ToolStripButton)item).Click += new System.EventHandler(this.Btn_Dta_Click);
				}
			}
			foreach (var item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is System.Windows.Forms.ToolStripButton)
				{
					((System.Windows.Forms.ToolStripButton)item).Click += new System.EventHandler(this.Btn_Cmd_Click);
				}
			}
		}

        /// <summary>
        /// Opens a lookup window for the current grid cell. The button index comes from its
        /// position in the Btn_Gtx array, and only index 1 is handled.
        /// </summary>
        private void Btn_Gtx_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			int Index = System.Array.IndexOf( Btn_Gtx, eventSender );
			switch( Index )
			{
				case 1 :
					// For column 8, the lookup is limited to the job in column 4 of the same row.
					// If that cell holds 1024, WndSql becomes "recnum = 1024" and WndSrc becomes
					// 1.
					if( Grid1.Col == 8 )
					{
						if( Grid1.get_TextMatrix(Grid1.Row, 4) != "" )
						{
							GlobalConstants.WndSql = "recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)).ToString();
							GlobalConstants.WndSrc = 1;
						}
						else
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("No job entered on this line!");
							ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1); 
							return;
						}
					}
					// Column 3 sets WndSrc to 1 without setting WndSql, so whatever WndSql already
					// holds is used.
					if( Grid1.Col == 3 )
					{
						GlobalConstants.WndSrc = 1;
					}
					// Shows the lookup for the grid's current cell. Changes is passed by reference
					// so a picked value counts as an edit.
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes); 
					break;
			}
		}

		/// <summary>
		/// Routes View button 1 to the time cards handler. Afterwards the clicked button is
		/// disabled and then enabled again, so it ends up enabled.
		/// </summary>
		private void Btn_View_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			int Index = System.Array.IndexOf( Btn_View, eventSender );
			switch( Index )
			{
				case 1 :
					Mnu_TimeCards_Click(Mnu_TimeCards, eventArgs);
					break;
			}
			Btn_View[Index].Enabled = false;
			Btn_View[Index].Enabled = true; 
		}
		
		/// <summary>
		/// A SkipActivate value of -1 is used up here by resetting it to 0. Nothing else happens on
		/// activation.
		/// </summary>
		private void Frm5_5_1_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			if( GlobalConstants.SkipActivate == -1 )
			{
				GlobalConstants.SkipActivate = 0;				
				return;
			}
		}
		
		
		//*********************************************** Change Pay Type Sub *************************************************************
		//******************************************************************************************************************************
		private void Chg_PyTyp( RENBEREN.SQL.Connection connection, ZalriRix.MasterBuilder.UIManagement.MBGrid GridX, int OldPayTyp, int NewPayTyp, int EmNumCol, int PyGrpCol, int PyRteCol, int PcRteCol, string EmpRte1, string EmpRte2, string EmpRte3)
		{
			decimal tBlankDbl = default(decimal);
			string GridRte = string.Empty;
			string LdgGrdRt = string.Empty;
			int Tmp_PayTyp = 0;
			string Grd_PayGrp = string.Empty;
			string ChgMsg = string.Empty;
			int Z = 0;
			int StRw = 0;
			int EndRw = 0;
			// Nothing is done when only one row is selected and the type did not change. A change
			// on several rows is always processed.
			if( GridX.RowSel == GridX.Row && NewPayTyp == OldPayTyp )
			{
				return;
			}
			//If we're head>tailin', do so, else don't be a jerk and reverse em
			if( GridX.RowSel >= GridX.Row )
			{
				StRw = GridX.Row;
				EndRw = GridX.RowSel;				
			}
			else
			{
				StRw = GridX.RowSel;
				EndRw = GridX.Row;
			}
			// FirstOrDefault yields 0 when no custom pay type has this record number, and the test
			// below then skips every row.
			Tmp_PayTyp = _payTypes.Where(x => x.RecordNumber == NewPayTyp).Select(x => x.SystemPayType).FirstOrDefault();
			if( Tmp_PayTyp > 0 )
			{
				int _fromVar5 = StRw;
				int _toVar6 = EndRw;
				for (int Z_loopForVar = _fromVar5; Z_loopForVar <= _toVar6; Z_loopForVar++)
				{
					Z = Z_loopForVar;
					GridRte = "";
					Grd_PayGrp = "";
					ChgMsg = "";
					// LdgGrdRt is the row's pay rate and GridRte its piece rate. A row with an
					// empty pay rate gets no pay rate offer, and a row with an empty piece rate
					// gets no piece rate offer.
					LdgGrdRt = GridX.get_TextMatrix(Z, PyRteCol).Trim();
					GridRte = GridX.get_TextMatrix(Z, PcRteCol).Trim();
					// The pay group is read from each row in the range.
					tBlankDbl = Convert.ToDecimal( ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, PyGrpCol)) );
					if( Tmp_PayTyp < 7 && LdgGrdRt != "")
					{
						switch( Tmp_PayTyp )
						{
							//Payroll
							case (int)1.0 : 
							case (int)4.0 : 
							case (int)5.0 : 
							case (int)6.0 : 
								// A pay group above 0 on the row supplies the rate from the paygrp
								// table. Otherwise the employee's rate is used: the EmpRte
								// argument when EmNumCol is 0, or a lookup in the employ table by
								// the row's employee number.
								if( tBlankDbl > 0 )
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt1", tBlankDbl.ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "Paygroup# " + tBlankDbl.ToString() + "'s Regular";
									}
								}
								else
								{
									if( EmNumCol == 0 )
									{
										Grd_PayGrp = EmpRte1;
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Regular";
										}
									}
									else
									{
										Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt1", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Regular";
										}
									}
								} 
								break;
								//Overtime
							case (int)2.0 : 
								if( tBlankDbl > 0 )
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt2", tBlankDbl.ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "Paygroup# " + tBlankDbl.ToString() + "'s Overtime";
									}
								}
								else
								{
									if( EmNumCol == 0 )
									{
										Grd_PayGrp = EmpRte2;
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Overtime";
										}
									}
									else
									{
										Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt2", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Overtime";
										}
									}
								} 
								break;
								//Premium
							case (int)3.0 : 
								if( tBlankDbl > 0 )
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt3", tBlankDbl.ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "Paygroup# " + tBlankDbl.ToString() + "'s Premium";
									}
								}
								else
								{
									if( EmNumCol == 0 )
									{
										Grd_PayGrp = EmpRte3;
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Premium";
										}
									}
									else
									{
										Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt3", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
										if( Grd_PayGrp != LdgGrdRt )
										{
											ChgMsg = "the Employee's Premium";
										}
									}
								} 
								break;
						}
						// A blank source rate is offered as "0.0000". The rate itself appears in
						// the question only when the pay rate column is visible, that is, when its
						// width is above 0.
						if( ChgMsg != "")
						{
							if( Grd_PayGrp == "")
							{
								Grd_PayGrp = "0.0000";
							}
							if( GridX.get_ColWidth(PyRteCol) > 0 )
							{
								if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate of " + Grd_PayGrp + "?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
								{
									GridX.set_TextMatrix(Z, PyRteCol, Grd_PayGrp);
								}
							}
							else
							{
								if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
								{
									GridX.set_TextMatrix(Z, PyRteCol, Grd_PayGrp);
								}
							}
						}
					}
					// Piece rates come only from a pay group. With no pay group on the row, ChgMsg
					// stays empty and no piece rate question is asked.
					if( Tmp_PayTyp == 7 && GridRte != "")
					{
						if( tBlankDbl > 0 )
						{
							Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "pcerte", tBlankDbl.ToString(), "recnum");
							// The comparison is made before a blank result is turned into
							// "0.0000". A blank lookup against a non-blank piece rate therefore
							// always prompts, offering 0.0000.
							if( Grd_PayGrp != GridRte )
							{
								ChgMsg = "Paygroup# " + tBlankDbl.ToString() + "'s Piece";
							}
						}
						if( ChgMsg != "")
						{
							if( Grd_PayGrp == "")
							{
								Grd_PayGrp = "0.0000";
							}
							if( GridX.get_ColWidth(PcRteCol) > 0 )
							{
								if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate of " + Grd_PayGrp + "?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
								{
									GridX.set_TextMatrix(Z, PcRteCol, Grd_PayGrp);
								}
							}
							else
							{
								if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
								{
									GridX.set_TextMatrix(Z, PcRteCol, Grd_PayGrp);
								}
							}
						}
					}
				}				
			}
		}
		
		//*********************************************** Change Pay Group Sub *************************************************************
		//******************************************************************************************************************************
		private void Chg_PyGrp( RENBEREN.SQL.Connection connection, ZalriRix.MasterBuilder.UIManagement.MBGrid GridX, string OldPayGrp, string NewPayGrp, int EmNumCol, int PyTypCol, int PyRteCol, int PcRteCol, string EmpRte1, string EmpRte2, string EmpRte3)
		{
			string LdgGrdRt = string.Empty;
			string GridRte = string.Empty;
			int Tmp_PayTyp = 0;
			decimal Tmp_PayGrp = 0;
			string Grd_PayGrp = String.Empty;
			string ChgMsg = String.Empty;
			int Z = 0;
			int StRw = 0;
			int EndRw = 0;
			// A change on one row that leaves the group the same is ignored. With several rows
			// selected, every row is rechecked even if the group did not change.
			if( GridX.RowSel == GridX.Row && OldPayGrp == NewPayGrp )
			{
				return;
			}
			//If we're head>tailin', do so, else don't be a jerk and reverse em
			if( GridX.RowSel >= GridX.Row )
			{
				StRw = GridX.Row;
				EndRw = GridX.RowSel;				
			}
			else
			{
				StRw = GridX.RowSel;
				EndRw = GridX.Row;
			}
			int _fromVar4 = StRw;
			int _toVar5 = EndRw;
			for (int Z_loopForVar = _fromVar4; Z_loopForVar <= _toVar5; Z_loopForVar++)
			{
				Z = Z_loopForVar;
				Grd_PayGrp = "";
				ChgMsg = "";
				// The new group is parsed numerically for each row. Zero, or text that parses to
				// 0, sends regular, overtime and premium rows to the employee's own rate instead.
				Tmp_PayGrp = Convert.ToDecimal( ZalriRix.StringUtilities.MBString.Str_Num_Val(NewPayGrp) );
				Tmp_PayTyp = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, PyTypCol));
				LdgGrdRt = GridX.get_TextMatrix(Z, PyRteCol).Trim();
				GridRte = GridX.get_TextMatrix(Z, PcRteCol).Trim();
				if( Tmp_PayTyp < 7 && LdgGrdRt != "")
				{
					switch( Tmp_PayTyp )
					{
						//Payroll
						case (int)1.0 : 
						case (int)4.0 : 
						case (int)5.0 : 
						case (int)6.0 : 
							// The source rate is chosen as in Chg_PyTyp: a group above 0 reads
							// paygrp. Otherwise the rate comes from the EmpRte argument when
							// EmNumCol is 0, or from the employ row of the line's employee.
							if( Tmp_PayGrp > 0 )
							{
								Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt1", Tmp_PayGrp.ToString(), "recnum");
								if( Grd_PayGrp != LdgGrdRt )
								{
									ChgMsg = "Paygroup# " + Tmp_PayGrp.ToString() + "'s Regular";
								}
							}
							else
							{
								if( EmNumCol == 0 )
								{
									Grd_PayGrp = EmpRte1;
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Regular";
									}
								}
								else
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt1", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Regular";
									}
								}
							} 
							break;
							//Overtime
						case (int)2.0 : 
							if( Tmp_PayGrp > 0 )
							{
								Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt2", Tmp_PayGrp.ToString(), "recnum");
								if( Grd_PayGrp != LdgGrdRt )
								{
									ChgMsg = "Paygroup# " + Tmp_PayGrp.ToString() + "'s Overtime";
								}
							}
							else
							{
								if( EmNumCol == 0 )
								{
									Grd_PayGrp = EmpRte2;
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Overtime";
									}
								}
								else
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt2", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Overtime";
									}
								}
							} 
							break;
							//Premium
						case (int)3.0 : 
							if( Tmp_PayGrp > 0 )
							{
								Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "payrt3", Tmp_PayGrp.ToString(), "recnum");
								if( Grd_PayGrp != LdgGrdRt )
								{
									ChgMsg = "Paygroup# " + Tmp_PayGrp.ToString() + "'s Premium";
								}
							}
							else
							{
								if( EmNumCol == 0 )
								{
									Grd_PayGrp = EmpRte3;
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Premium";
									}
								}
								else
								{
									Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "payrt3", ZalriRix.StringUtilities.MBString.Str_Num_Val(GridX.get_TextMatrix(Z, EmNumCol)).ToString(), "recnum");
									if( Grd_PayGrp != LdgGrdRt )
									{
										ChgMsg = "the employee's Premium";
									}
								}
							} 
							break;
					}
					// A blank source rate is offered as "0.0000", and the rate appears in the
					// question only when the pay rate column has a nonzero width.
					if( ChgMsg != "")
					{
						if( Grd_PayGrp == "")
						{
							Grd_PayGrp = "0.0000";
						}
						if( GridX.get_ColWidth(PyRteCol) > 0 )
						{
							if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate of " + Grd_PayGrp + "?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
							{
								GridX.set_TextMatrix(Z, PyRteCol, Grd_PayGrp);
							}
						}
						else
						{
							if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line# " + Z.ToString() + " to " + ChgMsg + " rate?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
							{
								GridX.set_TextMatrix(Z, PyRteCol, Grd_PayGrp);
							}
						}
					}
				}
				// Piece rows are rechecked only when a real group (above 0) was entered. Here a
				// blank lookup becomes "0.0000" before it is compared, so a stored 0.0000 raises
				// no question.
				if( (Tmp_PayTyp == 7 && GridRte != "") && Tmp_PayGrp > 0 )
				{
					Grd_PayGrp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "pcerte", Tmp_PayGrp.ToString(), "recnum");
					if( Grd_PayGrp == "")
					{
						Grd_PayGrp = "0.0000";
					}
					if( Grd_PayGrp != GridRte )
					{
						if( GridX.get_ColWidth(PcRteCol) > 0 )
						{
							if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line# " + Z.ToString() + " to Paygroup# " + Tmp_PayGrp.ToString() + "'s Piece rate of " + Grd_PayGrp + "?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
							{
								GridX.set_TextMatrix(Z, PcRteCol, Grd_PayGrp);
							}
						}
						else
						{
							if( ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line# " + Z.ToString() + " to Paygroup# " + Tmp_PayGrp.ToString() + "'s Piece rate?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.Yes )
							{
								GridX.set_TextMatrix(Z, PcRteCol, Grd_PayGrp);
							}
						}
					}
				}
			}
		}

		//*********************************************** Frm Load Sub *********************************************************************
		//**********************************************************************************************************************************
		private void Frm5_5_1_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			string Tmp_Chr = string.Empty;
			string Mrg_Chr = string.Empty;

			Grid1.Redraw = false;
			ThsFle = "dlypyr";
			formBasicCaption = Text;
			ConfigureToolBar();

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			FrmSave = GlobalConstants.PmSave;
			FrmPrd = GlobalConstants.PmPrd;

			Tmp_Chr = "VerifyCostCodes";
			// Setting names are padded to 150 characters and uppercased before the lookup, because
			// MscTbl rows are matched on dtanme in that form.
			Tmp_Chr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tmp_Chr, 150, false).ToUpper();

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            { 

                Mrg_Chr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", Tmp_Chr, "dtanme");
                if (Mrg_Chr == "")
                {
                    Mrg_Chr = "False";
                }
                // An empty setting counts as false. "true" in any case counts as true. Any other
                // text must parse as a number, and any value other than 0 checks the item, so "1"
                // or "-1" check it and "0" clears it. Text that is neither a boolean word nor a
                // number makes Double.Parse throw.
                Mnu_VerifyCostCode.Checked = (Mrg_Chr.ToLower() == "true") || (Mrg_Chr.ToLower() != "false" && Convert.ToBoolean(Double.Parse(Mrg_Chr)));
                // Only supervisors may change the cost code check. For everyone else the menu item
                // shows its state but is disabled.
                if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    Mnu_VerifyCostCode.Enabled = false;
                }

                Tmp_Chr = "M5M2M2UseHigh";
                Tmp_Chr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tmp_Chr, 150, false).ToUpper();
                Mrg_Chr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", Tmp_Chr, "dtanme");
                if (Mrg_Chr == "")
                {
                    Mrg_Chr = "False";
                }
                Mnu_UseHighRate.Checked = (Mrg_Chr.ToLower() == "true") || (Mrg_Chr.ToLower() != "false" && Convert.ToBoolean(Double.Parse(Mrg_Chr)));

                Tmp_Chr = "M5M5M1EqpDft";
                Tmp_Chr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tmp_Chr, 150, false).ToUpper();
                Mrg_Chr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", Tmp_Chr, "dtanme");
                if (Mrg_Chr == "")
                {
                    Mrg_Chr = "False";
                }
                Mnu_EqpDefault.Checked = (Mrg_Chr.ToLower() == "true") || (Mrg_Chr.ToLower() != "false" && Convert.ToBoolean(Double.Parse(Mrg_Chr)));

                Tmp_Chr = "M5M2M2EmpLocaleDefault";
                Tmp_Chr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tmp_Chr, 150, false).ToUpper();
                Mrg_Chr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", Tmp_Chr, "dtanme");
                if (Mrg_Chr == "ResidenceLocale")
                {
                    useEmpResLocale = true;
                }

                Tmp_Chr = "DailyPayrollAutofillPayRates";
                Tmp_Chr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tmp_Chr, 150, false).ToUpper();
                Mrg_Chr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", Tmp_Chr, "dtanme");
                if (Mrg_Chr == "")
                {
                    Mrg_Chr = "False";
                }
                Mnu_AutofillPayRates.Checked = (Mrg_Chr.ToLower() == "true") || (Mrg_Chr.ToLower() != "false" && Convert.ToBoolean(Double.Parse(Mrg_Chr)));

                // Supervisors get the autofill item enabled here. For other users it keeps
                // whatever Enabled state the designer gave it.
                if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    Mnu_AutofillPayRates.Enabled = true;
                }

                // Column 30 is hidden by setting its width to 0 unless the QA flag asks for hidden
                // columns. The view string from Grd_View_Upd is kept in UserTag1.
                if (!GlobalConstants.gblnQAShowHiddenColumns)
                {
                    Grid1.set_ColWidth(30, 0);
                    Grid1.UserTag1 = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, "30", "-1");
                }
                Grid1.Redraw = true;

                // Supervisors keep the View menu with its history items disabled until a record is
                // displayed. For all other users the whole View menu is removed from the menu bar.
                if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    Mnu_ViewRecordHistory.Enabled = false;
                    Mnu_ViewFieldHistory.Enabled = false;
                }
                else
                {
                    MainMenu1.Items.RemoveByKey("Mnu_View");
                }



                WrkDte = MBDate.CurDte();
                // Today's record is displayed before the special grid columns are reset and before
                // _payTypes, which Chg_PyTyp searches, is loaded.
                Dsp_Rcd(connection, WrkDte);
                ResetSpecialGridColumns();

                _payTypes = ZalriRix.BusinessLogic.Payroll.GetCustomPayTypes(connection);

                StatusBar1.Items[1].Text = string.Empty;

                // Each top-level menu gets its handlers here. The Closed handler removes them
                // through the same menu loop.
                foreach (ToolStripMenuItem item in MainMenu1.Items)
                {
                    AddMenuItemHandlers(item);
                }
            }

			WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}
		
		/// <summary>
		/// Only Windows shutdown, Task Manager and user closes prompt about unsaved edits, and any
		/// other close reason goes ahead without asking. Cancel keeps the form open. Yes saves and
		/// keeps it open if Changes stays nonzero. No lets the close proceed and discards the
		/// edits.
		/// </summary>
		private void Frm5_5_1_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			switch( eventArgs.CloseReason )
			{
				case System.Windows.Forms.CloseReason.WindowsShutDown :
				case System.Windows.Forms.CloseReason.TaskManagerClosing :
				case System.Windows.Forms.CloseReason.UserClosing :
					switch( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes) )
					{
						case (int)DialogResult.Cancel : 
							eventArgs.Cancel = true; 
							return;
						case (int)DialogResult.Yes : 
							Mnu_Save_Click(Mnu_Save, eventArgs); 
							if( Changes != 0 )
							{
								eventArgs.Cancel = true; 
								return;
							} 
							break;
					}
					break;
			}
		}
		/// <summary>
		/// Detaches the menu handlers added at load and disposes popup. It then resets the shared
		/// WndSql and WndSrc globals, which Btn_Gtx_Click sets, to empty and 0.
		/// </summary>
		private void Frm5_5_1_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(item);
			}
			popup.Dispose();
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
		}

        /// <summary>
        /// After a column resize, Grd_Col_Sze re-lays out the lookup button and Text2 against the
        /// grid's new column widths.
        /// </summary>
        private void Grid1_ColResize( System.Object eventSender, System.EventArgs eventArgs )
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		
		/// <summary>
		/// Sorts the grid when a column header is double-clicked, passing X in as false by
		/// reference. Any multi-row selection is then cleared and the current row and header cells
		/// are repainted.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool X = false;
			X = false;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Srt(Grid1, false, ref X);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

    }
}
