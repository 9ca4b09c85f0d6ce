/*
 * Loads one payroll record onto this form and then decides which controls the user may edit and
 * how they are coloured. Dsp_Rcd asks DBFunctions.Dbs_Dsp_Rcd to display the record. That call
 * updates PrvRcd, LstRcd and Changes by reference, and its return code picks one of three
 * branches: the record was shown, nothing was shown, or a fresh entry is started. When a record
 * was shown, the method resets the drop and custom-field managers. It then walks the status value
 * from Combo1[1] and the earning type from Combo1[2], along with the product edition and whether
 * payroll calculation uses the record, to set Enabled and BackColor on the Text1, Check1 and
 * Combo1 arrays. Set_Acts separately blanks and locks Text1[2] through Text1[5].
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using ZalriRix.DataAccess;
using ZalriRix.LicensingHelper;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.IntuitProtect;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common.MessagingFramework.Messages;
using ZalriRix.MasterBuilder.CodePort.Core;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.SCRS;
using PelraRo.Licensing.Proxy.Mediation;
using ZalriRix.MasterBuilder.Forms.Common;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using ZalriRix.UIControls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.UIHostModel;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;

using NorveTor.SQL;

using ZalriRix.MasterBuilder.BP;
using ZalriRix.MasterBuilder.BP.Interfaces;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
            #region Variables

            private int OnlFrm;                     //indicates if form is on screen
            
            private int LstFcs;                     //the last focused text box
            /// <summary>
            /// Dbs_Dsp_Rcd reads and writes this by reference, and the fallback branch of Dsp_Rcd
            /// zeroes it before raising Mnu_New_Click.
            /// </summary>
            private int Changes;                    //indicates whether changes made to form
            
            /// <summary>
            /// Passed by reference into Dbs_Dsp_Rcd together with LstRcd, so the database helper,
            /// not this form, advances it whenever a record is displayed.
            /// </summary>
            private decimal PrvRcd;                 //the previous record displayed at a time
            
            private int NoRmnd;                     //Session remind flag

            /// <summary>
            /// Refreshed from Text1[10] by MBString.Str_Num_Val each time Dsp_Rcd shows a record
            /// whose Text1[0] is not empty.
            /// </summary>
            private decimal ExRte;                  //tax exemption rate (percent rate)
            /// <summary>
            /// Refreshed from Text1[11] at the same point as ExRte, so the two always come from the
            /// same displayed record.
            /// </summary>
            private decimal ExMax;                  //monthly exemption maximum (dollars)

            private int GoodSave;                   //Save operations completion flag
            private int FrmSave;                    //Save behaviour flag
            private bool mblnHasFormDeleteRights;
            

            private bool focusOnImportantNotes;

            //These values will specify the tax rates and maximum amounts
            
            //Common values
            private int taxYear;

            //Medicare
            private decimal employeeMedicareTaxRate;
            private decimal employeeMedicareMaxWage;
            private decimal employeeMedicareMaxDollars;

            private decimal employerMedicareTaxRate;
            private decimal employerMedicareMaxWage;
            private decimal employerMedicareMaxDollars;

            //OASDI
            private decimal employeeSocialSecurityTaxRate;
            private decimal employeeSocialSecurityMaxWage;
            private decimal employeeSocialSecurityMaxDollars;
            
            private decimal priorYearSocialSecurityMaxWage;
            private decimal priorYearSocialSecurityMaxDollars;

            private decimal employerSocialSecurityTaxRate;
            private decimal employerSocialSecurityMaxWage;
            private decimal employerSocialSecurityMaxDollars;

            //Oregon Statewide Transit Tax employee rate
            private decimal oregonStatewideTransitTaxRate;

            //Vermont Child Care Contribution Fund
            private decimal vermontChildCareContribution_EmployeeRate;
            private decimal vermontChildCareContribution_EmployerRate;

            //Canada - CPP Federal Tax Elements
            private decimal employeeCPPTaxRate;
            private decimal employeeCPPMaxWage;
            private decimal priorYearCPPMaxWage;
            private decimal priorYearEIMaxWage;
            private decimal employerCPPTaxRate;
            private decimal employerCPPMaxWage;
            //Canada - EI Federal Tax Elements
            private decimal employeeEITaxRate;
            private decimal employeeEIMaxWage;
            private decimal employerEITaxRate;
            private decimal employerEIMaxWage;

            //Canada - QPP Provincial Tax Elements
            private decimal employeeQPPTaxRate;
            private decimal employeeQPPMaxWage;
            private decimal employerQPPTaxRate;
            private decimal employerQPPMaxWage;

            //Quebec EI Federal Tax Elements
            private decimal employeeQuebecEITaxRate;
            private decimal employeeQuebecEIMaxWage;
            private decimal employerQuebecEITaxRate;
            private decimal employerQuebecEIMaxWage;

            //Canada - PPIP Federal Tax Elements
            private decimal employeePPIPTaxRate;
            private decimal employeePPIPMaxWage;
            private decimal employeePPIPMaxDollars;
            private decimal employerPPIPTaxRate;
            private decimal employerPPIPMaxWage;
            private decimal employerPPIPMaxDollars;

            private decimal secondCPPMaxWage;
            private decimal secondCPPTaxRate;
            private decimal secondQPPMaxWage;
            private decimal secondQPPTaxRate;

            /// <summary>
            /// Dsp_Rcd sets this back to false on every successful display of a record with key
            /// text, so the flag never carries over from one record to the next.
            /// </summary>
            private bool hasShownSpecialAlabamaSITMessage;

            private bool isInitializingComponent = false;
            private bool isDisplayingRecord = false;
            #endregion

        #region DLL Imports
        /// <summary>
        /// Win32 mouse_event from user32, imported with the StdCall convention; the constants below
        /// are the standard Win32 mouse-event flags and window-message codes.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;
        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN = 0x201;
		#endregion

        private bool skipBtnCmd;

		#region Upgrade Support
		private static Frm5_3_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_StdCalcs;
        public ToolStripMenuItem Mnu_UpdateAll;
        public ToolStripMenuItem Mnu_AllEmpoly;
        public ToolStripMenuItem Mnu_UpdateEmployees;
        public ToolStripMenuItem Mnu_Update;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_12;
        private VbxCheckBox _Check1_14;
        private VbxTextBox _Text1_7;
        private VbxCheckBox _Check1_13;
        private VbxPictureBox _Btn_Find_0;
        private VbxComboBox _Combo1_8;
        private VbxTextBox _Text1_9;
        private VbxCheckBox _Check1_12;
        private VbxCheckBox _Check1_11;
        private VbxCheckBox _Check1_10;
        private VbxCheckBox _Check1_9;
        private VbxCheckBox _Check1_8;
        private VbxCheckBox _Check1_7;
        private VbxCheckBox _Check1_6;
        private VbxCheckBox _Check1_5;
        private VbxCheckBox _Check1_4;
        private VbxCheckBox _Check1_3;
        private VbxCheckBox _Check1_2;
        private VbxCheckBox _Check1_1;
        private VbxCheckBox _Check1_0;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_2;
        private VbxComboBox _Combo1_5;
        private VbxComboBox _Combo1_4;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_32;
        private VbxComboBox _Combo1_3;
        private VbxComboBox _Combo1_2;
        private VbxComboBox _Combo1_1;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_1;
        private Button _Btn_Wnd_0;
        private Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        private Label _Label1_3;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private ToolStripMenuItem Mnu_UpdateRateMax;
        private ToolStripMenuItem Mnu_UpdateMaxOnly;
        private ToolStripMenuItem Mnu_UpdateAllMaxOnly;
        private ToolStripMenuItem Mnu_CurrentEmployeeMaxOnly;
        private ToolStripMenuItem Mnu_Attachments;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_18;
        private VbxComboBox _Combo1_7;
        private VbxPanel pnlCanada;
        private VbxCheckBox _Check1_15;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private VbxTextBox _Text1_19;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Mnu_AllowNonStandardExpenseAccounts;
        private VbxCheckBox _Check1_16;
        private VbxPanel pnlStateSickHours;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_21;
        private GroupBox groupBox4;
        private VbxPanel pnlAccounts;
        private VbxTextBox _Text1_23;
        private VbxCheckBox _Check1_17;
        #endregion

		#region System Windows API

		#region Private Methods

		/// <summary>
		/// Shows record RcdNum and configures the screen around it. A return of -1 from Dbs_Dsp_Rcd
		/// means a record was put on screen, and the long first branch then sets control states. A
		/// return of 0 only refreshes custom fields and hides the important notes. Any other value
		/// zeroes Changes and falls through to Mnu_New_Click, which starts a new entry.
		/// </summary>
		private void Dsp_Rcd(RENBEREN.SQL.Connection connection, decimal RcdNum)
		{ 
            int BDAC_Sts = 0;
			string Lbl1 = string.Empty;

			int I = 0;
			int status = 0;
			int addnEarnType = 0;
			
            // Lbl1 is passed empty, and BDAC_Sts starts at 0 and is written back by reference.
            // PrvRcd, LstRcd and Changes are also updated in place by this call.
            var ret = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, 0, ThsFle, RcdNum, this, Lbl1, ref BDAC_Sts);

            if (ret == -1)
			{
                #region -1 Startements
                // Clears the drop manager before re-parenting it to the key in Text1[0], passed
                // twice as a number and once as raw text, so nothing from the previous record
                // stays attached.
                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);      // No need to screen on Not In File. that already occurred.
                // Marks that the parent exists before the bolted custom-field screen may open; the
                // 0 branch sets the same flag to false.
                _udfMan.ParentRecordExists = true;
                // The custom fields screen opens only for a bolted entry screen that actually has
                // custom field data for this record.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

					//If no error, enable cut command.
				if (Text1[0].Text.Length > 0)
				{
					// Menu item and toolbar button are always switched as a pair here, as with
					// Delete and btnCut below, so they never disagree.
					Mnu_Paste.Enabled = false;
					mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
					DisplayImportantNote("");
							
					ExRte = MBString.Str_Num_Val(Text1[10].Text);
					ExMax = MBString.Str_Num_Val(Text1[11].Text);

					// Text1[8] holds a ledger record number. It is looked up in lgrsub with recnum
					// plus ctract from Text1[6], and the field is rewritten for display as "recnum
					// - shtnme". For example, 45 with a short name of Main becomes "45 - Main".
					if (Text1[8].Text.Length > 0)
					{
                        Dictionary<String, String> data2 = new Dictionary<string, string>();
                        decimal code = MBString.Str_Num_Val(Text1[6].Text);
                        decimal recnum = MBString.Str_Num_Val(Text1[8].Text);
                        
                        data2.Add("recnum", recnum.ToString());
                        data2.Add("ctract", code.ToString());

                        string txt = MiddleMan.GetField(connection, "lgrsub", "shtnme", data2);
						Text1[8].Text = recnum.ToString().Trim() + " - " + txt;
					}
						
					// The numeric key is cast to int, which truncates toward zero. While payroll
					// calculation uses the record, deletion is locked in both menu and toolbar.
					bool usedInPayrollCalc = ZalriRix.BusinessLogic.Payroll.IsPayrollCalcUsed(connection, (int)MBString.Str_Num_Val(Text1[0].Text));
						
					if (usedInPayrollCalc)
					{
						Mnu_Delete.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
					}
					else
					{
						Mnu_Delete.Enabled = true;
						mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					}
			
					// Both combo values are parsed as numbers and truncated to int. Every status
					// and earning-type test below depends on these two values.
					status = (int)MBString.Str_Num_Val(Combo1[1].Text);
					addnEarnType = (int)MBString.Str_Num_Val(Combo1[2].Text);

                    // Status 13 gives Text1[7] and Text1[14] the window background instead of the
                    // form colour, enables Label1[3], and lets Check1[16] follow the
                    // elective-deferral local-tax check. Every other status turns all three off.
                    if (status == 13)
                    {
                        // Throughout this method, a control with HasSecurity always keeps the
                        // security colour. Otherwise SystemColors.Window is the normal text-box
                        // background and this.BackColor matches the form.
                        Text1[7].BackColor = Text1[7].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                        Text1[14].BackColor = Text1[14].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                        Label1[3].Enabled = true;

                        Check1[16].Enabled = HasElectiveDeferralCalcSubjectToLocalIncomeTax(connection);
                    }
                    else
                    {
                        Label1[3].Enabled = false;
                        Text1[7].BackColor = Text1[7].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        Text1[14].BackColor = Text1[14].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        Check1[16].Enabled = false;
                    }

					// An existing record cannot change its status or earning type from here. The
					// fallback branch of Dsp_Rcd goes through Mnu_New_Click instead.
					Combo1[1].Enabled = false;
					Combo1[2].Enabled = false;
					// Combo1[7] is usable only when the status is 10 and the edition is Contractor
					// Classic. Check1[11] is usable only for earning type 3 or 5.
					Combo1[7].Enabled = status == 10 && GateKeeper.GetProductEdition() == ProductEdition.ContractorClassic;
					Check1[11].Enabled = addnEarnType == 3 || addnEarnType == 5;
						
					//action fields are set as read only and placed into dropmanager above
					if (MBString.Str_Num_Val(Combo1[2].Text) == decimal.One)
					{
						Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
						Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
						Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
						Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					}

					#region Enable SQL markers

					// Statuses 0 and 19 share one path, and every other status goes to the
					// edition-specific rules in the else branch.
					if (status == 0 || status == 19)
					{
						if (status == 19)
						{
							// For status 19 used in calculation, or in Contractor Classic, all ten
							// checkboxes 0–9 are locked and Text1[9] and Text1[16] get the form
							// colour. Otherwise only checkboxes 0–3 are locked.
							if (usedInPayrollCalc || GateKeeper.GetProductEdition() == ProductEdition.ContractorClassic)
							{
								for (I = 0; I <= 9; I++)
								{
									Check1[I].Enabled = false;
								}
								Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
								Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
							}
							else
							{
								for (I = 0; I <= 3; I++)
								{
									Check1[I].Enabled = false;
								}
							}

							// Status 19 always opens Text1[12] and Text1[13], closes Text1[18] and
							// enables Check1[15].
							Text1[12].Enabled = true;
							Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[13].Enabled = true;
							Text1[13].BackColor = Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[18].Enabled = false;
							Check1[15].Enabled = true;
						}
						else
						{
							//disable if calculated field 
							if (usedInPayrollCalc || addnEarnType == 3)
							{
								// Status 0 locks checkboxes 0–9 when the record is used in
								// calculation or has earning type 3.
								for (I = 0; I <= 9; I++)
								{
									Check1[I].Enabled = false;
								}
							}

							if (usedInPayrollCalc)
							{
								Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
							}

							// Status 0 keeps Text1[12] and Text1[13] open, while Check1[16] stays
							// off regardless of what the status-13 test above decided.
							Text1[12].Enabled = true;
							Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[13].Enabled = true;
							Text1[13].BackColor = Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
								
							Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
							Check1[16].Enabled = false;	
							Text1[18].Enabled = true;
							// Check1[15] follows earning types 2 and 4, and Check1[14] only type
							// 1.
							Check1[15].Enabled = addnEarnType == 2 || addnEarnType == 4;
							Check1[14].Enabled = addnEarnType == 1;
						}
					}
					else
					{
						Combo1[1].Enabled = false;
						// Every status other than 0 and 19 greys Text1[16] and Text1[17] and locks
						// Combo1[8] before the edition rules run.
						Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
						Text1[17].BackColor = Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
						Combo1[8].Enabled = false;

						// In the Contractor edition, Combo1[3] is open only for statuses 20 and
						// 21, and checkboxes 0–10 and 14 are all locked.
						if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
						{
							Combo1[3].Enabled = status == 20 || status == 21;

							for (I = 0; I <= 9; I++)
							{
								Check1[I].Enabled = false;
							}
							Check1[10].Enabled = false;
							Check1[14].Enabled = false;

							// Text1[9] gets the window colour for statuses 7–10 or 20 and above,
							// but only when payroll calculation does not use the record. For
							// example, status 8 unused gets Window, status 8 used gets the form
							// colour, and status 11 gets the form colour here.
							if (((status > 6 && status < 11) || status >= 20) && !usedInPayrollCalc)
							{
								Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							}
							else
							{
								Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
							}

							// This runs after the test above and overrides it: status 11 with an
							// empty Text1[9] still gets the window colour.
							if (status == 11 && Text1[9].Text.Length == 0)
							{
								Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							}

							// Statuses 22–24 show the state sick-hours panel, and all others show
							// the accounts panel. Within 22–24, each status colours a different
							// set of Text1[10], 11, 21, 22 and 23.
							if (status >= 22 && status <= 24)
							{
								ShowStateSickHoursPanel();
								if (status == 22)
								{
									Text1[10].BackColor = Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
									Text1[21].BackColor = Text1[21].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									// Text1[23] takes the window colour only if Check1[17] is
									// already ticked when the record is shown. Statuses 23 and 24
									// lock Check1[17] and grey Text1[23].
									if (Check1[17].Checked)
									{
										Text1[23].BackColor = Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
									}
									else
									{
										Text1[23].BackColor = Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									}
								}
								else if (status == 23)
								{
									Text1[10].BackColor = Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Text1[22].BackColor = Text1[22].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Check1[17].Enabled = false;
									Text1[23].BackColor = Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
								}
								else
								{
									Text1[10].BackColor = Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Text1[11].BackColor = Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Text1[21].BackColor = Text1[21].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Text1[22].BackColor = Text1[22].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Check1[17].Enabled = false;
									Text1[23].BackColor = Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
								}
							}
							else
							{
								ShowAccountsPanel();
							}

							// In Contractor, Text1[12] and Text1[13] are open only for the listed
							// statuses. The default branch closes and greys them for every other
							// status, including 22–24.
							switch (status)
							{
								case 8:
								case 9:
								case 10:
								case 16:
								case 17:
								case 18:
								case 20:
								case 21:
									{
									Text1[12].Enabled = true;
									Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
									Text1[13].Enabled = true;
									Text1[13].BackColor = Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
									break;
									}
								default:
									{
									Text1[12].Enabled = false;
									Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									Text1[13].Enabled = false;
									Text1[13].BackColor = Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
									break;
									}
							}
						}
						else if (GateKeeper.GetProductEdition() == ProductEdition.ContractorClassic)
						{
							//set fields enablement in Contractor Classic
							Combo1[3].Enabled = false;

							if ((status >= 1 && status <= 9) || (status >= 11 && status <= 13) || (status >= 20 && status <= 23))
							{
								Combo1[5].Enabled = false;
							}

							// Status 5 or 7 locks both Text1[10] and Text1[11], 6 locks only
							// Text1[11], and 11 locks only Text1[10]. Every other status enables
							// both.
							if (status == 5 || status == 7)
							{
								Text1[10].Enabled = false;
								Text1[11].Enabled = false;
							}
							else if (status == 6)
							{
								Text1[11].Enabled = false;
							}
							else if (status == 11)
							{
								Text1[10].Enabled = false;
							}
							else
							{
								Text1[10].Enabled = true;
								Text1[11].Enabled = true;
							}

							if (status == 6)
							{
								Text1[8].Enabled = false;
							}

							for (I = 0; I <= 9; I++)
							{
								Check1[I].Enabled = false;
							}

							// Check1[10] is left as it was for status 18 and locked for every
							// other status. Check1[15] below is enabled for status 18 alone.
							if (status != 18)
							{
								Check1[10].Enabled = false;
							}
							Check1[14].Enabled = false;

							// Check1[12] is locked for status 13 or below, for 15, and for 20–23.
							// So in this edition it can stay enabled only for 14, 16–19 and 24 and
							// above.
							if (status <= 13 || status == 15 || (status >= 20 && status <= 23))
							{
								Check1[12].Enabled = false;
							}

							// Text1[9] opens for statuses 2, 4, 7, 12 and 13 when payroll
							// calculation does not use the record, or for status 11 when Text1[9]
							// is empty. Otherwise it is locked.
							if ((status == 2 || status == 4 || status == 7 || status == 12 || status == 13) && !usedInPayrollCalc)
							{
								Text1[9].Enabled = true;
							}
							else if (status == 11 && Text1[9].Text.Length == 0)
							{
								Text1[9].Enabled = true;
							}
							else
							{
								Text1[9].Enabled = false;
							}
							Text1[18].Enabled = false;
							Check1[15].Enabled = status == 18;
						}
					}
					#endregion

					// Field-history markers are redrawn only while field history is being shown.
					// The custom-field screen gets its markers only when it exists and is visible.
					if (IsShowingFieldHistory)
					{
						SetFieldHistoryIndicators();
						if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}
					}
					Mnu_ViewRecordHistory.Enabled = true;
					Mnu_ViewFieldHistory.Enabled = true;
					hasShownSpecialAlabamaSITMessage = false;
				}
				else
				{
					// With no key text, the header history is replaced by an empty list, and the
					// status and checkbox rules above are skipped.
					headerHistories = new List<FieldChange>();
				}
				// These two lines run whether or not Text1[0] had text. With an empty key, status
				// is still 0, so in Contractor Classic Check1[8] ends up enabled; only status 6
				// disables it.
				Combo1[4].Enabled = MBString.Str_Num_Val(Combo1[3].Text) == 7;
                if (GateKeeper.GetProductEdition() == ProductEdition.ContractorClassic)
				{
					Check1[8].Enabled = status != 6;
				}

                // Processes pending window messages so the enablement and colour changes are
                // painted before control returns to the caller.
                System.Windows.Forms.Application.DoEvents();
                #endregion
			}
			else if (ret == 0)
			{
                #region 0 ifs
                // Return 0 refreshes the custom fields, marks the parent as absent and hides the
                // important notes. If the bolted custom-field screen is open, it is re-parented to
                // the current Text1[0] value and shown again.
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                ImportantNotes.Visible = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }
                #endregion
			}
			else
			{
                #region New
                // Changes is cleared before Mnu_New_Click runs, and the call passes "Dsp_Rcd" as
                // the sender, so the new-entry handler starts with no pending edits recorded.
                Changes = 0;
                Mnu_New_Click("Dsp_Rcd", new EventArgs());
                #endregion
            }
		}

		/// <summary>
		/// Empties Text1[2] through Text1[5] and disables them. Each box takes the security colour
		/// if it has security, otherwise the background of the form it sits on, found through
		/// FindForm.
		/// </summary>
		private void Set_Acts()
		{
			Text1[3].Text = "";
			// FindForm is called on each box, so the colour is taken from the form that actually
			// contains it at the moment Set_Acts runs.
			Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[3].FindForm().BackColor;
			Text1[3].Enabled = false;
			Text1[2].Text = "";
                Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[2].FindForm().BackColor;
                Text1[2].Enabled = false;
			Text1[4].Text = "";
			Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[4].FindForm().BackColor;
			Text1[4].Enabled = false;
			Text1[5].Text = "";
			Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[5].FindForm().BackColor;
			Text1[5].Enabled = false;
		}
		#endregion
		#endregion
    }
}
