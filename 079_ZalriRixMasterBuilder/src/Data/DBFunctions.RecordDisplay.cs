/*
 * Menu-access checks, list-box loading and record lookup and display routines for the data-entry
 * forms, most of which filter rows through the job, payroll and general ledger source security
 * checks. Dbs_Dsp_Rcd is the central path: it builds record keys, runs the security checks in a
 * fixed order, reads only the columns that the form's bound controls name (via
 * GenerateFieldListFromFormControls), hands each control to DisplayField, and updates the caller's
 * history string, change flag and previous-record number. The Dbs_Fnd_Nme, Dbs_Fnd_Prt and
 * Dbs_Fst_Rcd finders each return a record value that a form can then pass to Dbs_Dsp_Rcd, and
 * Dbs_Set_Edt sets a control's enabled state, read-only state and colour from its field
 * properties. Shared state is read from GlobalConstants, the security classes and UserPreferences,
 * while the record history and change count belong to the caller and are passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Misc;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.OutsidePriceExtCost;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using SQL = NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        /// <summary>
        /// Decides whether the menu item at levels Mnu1/Mnu2/Mnu3 may be shown to the current user,
        /// checking level 1 first and then level 2 and level 3 only when they are non-zero. A level
        /// with no rows in menuLevelSecurityGroups places no restriction. A supervisor passes every
        /// group check but not the GateKeeper check.
        /// </summary>
        public static bool UserHasAccessToMenu(List<MenuLevelSecurityGroup> menuLevelSecurityGroups, int Mnu1, int Mnu2, int Mnu3)
        { 
            
            bool bMnu_Shw = true;
            string GrpStr = string.Empty;
            string TmpGrp = string.Empty;
            string TmpChr = string.Empty;
            bool noAccess = false;
            string PasKey = string.Empty;
            string PasAdr = string.Empty;
            int UsrGrp = 0;

            // The GateKeeper check runs before any group logic, keyed as "Mnu1-Mnu2-Mnu3" (for
            // example 4-2-0). A false result denies access even for supervisors.
            if (!AppInit.GateKeeper.GK_Lod_Obj(1, Mnu1.ToString() + "-" + Mnu2.ToString() + "-" + Mnu3.ToString(), 0, false.ToString(), true)) {
                return false;
            }

            List<int> usrGroups = new List<int>();
            // Level 1 rows are only those with MenuLevel2 and MenuLevel3 both 0, so groups
            // attached to deeper items do not restrict the top-level menu.
            var menuLevel1Groups = menuLevelSecurityGroups.Where(menuGroup => menuGroup.MenuLevel1 == Mnu1 && menuGroup.MenuLevel2 == 0 && menuGroup.MenuLevel3 == 0);
            foreach (MenuLevelSecurityGroup group in menuLevel1Groups)
            {
                usrGroups.Add(group.SecurityGroup);
            }
            if (usrGroups.Count > 0)
            {
                // Supervisors skip the group matching entirely, so bMnu_Shw is set true for them.
                if (!Security.IsCurrentUserSupervisor)
                {
                    foreach(int securityGroup in usrGroups)
                    {
                        // Compares the required group against each of the user's five group slots,
                        // Group[1] to Group[5]. A match clears noAccess and stops the scan, and
                        // every mismatch sets noAccess to true. After the loops, noAccess is
                        // therefore false as soon as any required group matches any slot, and true
                        // only if no pairing matched.
                        for (int grpSts = 1; grpSts <= 5; grpSts++)
                        {
                            TmpGrp = GlobalConstants.Group[grpSts];
                            // Each slot string is split on "|" by Str_Nxt_Str and converted to a
                            // number by Str_Num_Val. TmpGrp is a fresh copy taken from the slot
                            // each time, so the ref call never changes GlobalConstants.Group
                            // itself.
                            UsrGrp =(int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1,ref TmpGrp,"|"));
                            if (UsrGrp == securityGroup) { noAccess = false; break; }
                            noAccess = true;
                        }
                        if (noAccess == false) break;
                    }
                    // No required group matched any user slot, so the whole item is hidden and the
                    // deeper levels are not checked.
                    if (noAccess == true)
                    {
                        bMnu_Shw = false;
                        return false;
                    }
                }
                bMnu_Shw = true;
            }
            else
            {
                bMnu_Shw = true;
            }

            // Level 2 rows must match Mnu1 and Mnu2 with MenuLevel3 of 0. The same rule applies:
            // an empty set allows access, and otherwise at least one group must match.
            if (Mnu2 != 0)
            {
                List<int> usrGroupsForMenuLvl2 = new List<int>();
                var menuLevel2Groups = menuLevelSecurityGroups.Where(menuGroup => menuGroup.MenuLevel1 == Mnu1 && menuGroup.MenuLevel2 == Mnu2 && menuGroup.MenuLevel3 == 0);
                foreach (MenuLevelSecurityGroup group in menuLevel2Groups)
                {
                    usrGroupsForMenuLvl2.Add(group.SecurityGroup);
                }
                // Reset so that a denial carried over from the level 1 loop cannot leak into level
                // 2. The same reset is repeated before level 3.
                noAccess = false;
                if (usrGroupsForMenuLvl2.Count > 0)
                {
                    if (!Security.IsCurrentUserSupervisor)
                    {
                        foreach (int securityGroup in usrGroupsForMenuLvl2)
                        {
                            for (int grpSts = 1; grpSts <= 5; grpSts++)
                            {
                                TmpGrp = GlobalConstants.Group[grpSts];
                                UsrGrp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpGrp, "|"));
                                if (UsrGrp == securityGroup) { noAccess = false; break; }
                                noAccess = true;
                            }
                            if (noAccess == false) break;
                        }

                        if (noAccess == true)
                        {
                            bMnu_Shw = false;
                            return false;
                        }
                    }

                    bMnu_Shw = true;
                }
                else
                {
                    bMnu_Shw = true;
                }
            }

            // Level 3 follows the same matching rule, but it records the outcome in bMnu_Shw
            // instead of returning early. The final result therefore reflects this level when Mnu3
            // is non-zero.
            if (Mnu3 != 0)
            {
                List<int> usrGroupsForMenuLvl3 = new List<int>();
                var menuLevel3Groups = menuLevelSecurityGroups.Where(menuGroup => menuGroup.MenuLevel1 == Mnu1 && menuGroup.MenuLevel2 == Mnu2 && menuGroup.MenuLevel3 == Mnu3);
                foreach (MenuLevelSecurityGroup group in menuLevel3Groups)
                {
                    usrGroupsForMenuLvl3.Add(group.SecurityGroup);
                }
                noAccess = false;
                
                if (usrGroupsForMenuLvl3.Count > 0)
                {
                    if(!Security.IsCurrentUserSupervisor)
                    {
                        foreach (int securityGroup in usrGroupsForMenuLvl3)
                        {
                            for (int grpSts = 1; grpSts <= 5; grpSts++)
                            {
                                TmpGrp = GlobalConstants.Group[grpSts];
                                UsrGrp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpGrp, "|"));
                                if (UsrGrp == securityGroup) { noAccess = false; break; }
                                noAccess = true;
                            }
                            if (noAccess == false) break;
                        }
                        if (noAccess == true)
                        {
                            bMnu_Shw = false;
                        }
                        else
                        {
                            bMnu_Shw = true;
                        }
                    }
                    else
                    {
                        bMnu_Shw = true;
                    }
                  
                }
                else
                {
                    bMnu_Shw = true;
                }

            }

            // Reaching this point means levels 1 and 2 passed, so the result is true unless the
            // level 3 check set it false.
            return bMnu_Shw;
        }

        /// <summary>
        /// Validates a menu path through Dbs_Vfy_Grp on one connection, level by level, where a
        /// return value of 0 means the path is invalid. The connection is disposed on every return
        /// path by the using block.
        /// </summary>
        public static bool IsValidMenuSelectionForGroup(int menu1, int menu2, int menu3)
        {
            using (SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Dbs_Vfy_Grp(connection, menu1, 0, 0) == 0)
                {
                    return false;
                }

                // This check runs even when menu2 is 0. In that case its arguments are identical
                // to the first call, for example (5,0,0) twice.
                if (Dbs_Vfy_Grp(connection, menu1, menu2, 0) == 0)
                {
                    return false;
                }

                // Level 3 is checked only for a positive menu3, so 0 and negative values skip it.
                if (menu3 > 0)
                {
                    if (Dbs_Vfy_Grp(connection, menu1, menu2, menu3) == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Fills List1 from SqlQry with one line per row, padding each column to PadLst characters
        /// so the columns line up. Any previous items are cleared first. The return value is 0 in
        /// every case.
        /// </summary>
        public static int Dbs_Lod_Lst(SQL.Connection connection, string SqlQry, ref string FldStr, string FstRec, System.Windows.Forms.ListBox List1, int PadLst)
        {
            string FldRcd = string.Empty;
            int FldCnt = 0;

            Dbs_Cbs_Err("Dbs_Lod_Lst");
            // The column count comes from the commas in FldStr, so "recnum,dscrpt" gives 2
            // columns. ConvertToStringArray results are read from index 1 up to FldCnt.
            FldCnt = MBString.Str_Ins_Cnt(FldStr, ",") + 1;
            string[] FldArr = new string[FldCnt + 1];

            List1.Items.Clear();
            // An optional caption row goes in before the data rows, so it takes index 0 and
            // becomes the item selected below.
            if (FstRec.Length != 0) { List1.Items.Add(FstRec); }

            RowData rd = connection.ReadData(SqlQry);
            var Results = rd.GetFieldData();

            foreach (string tmpStr in Results)
            {
                FldArr = MBString.ConvertToStringArray(tmpStr);

                FldRcd = "";
                // A column shorter than PadLst is padded with spaces to exactly PadLst characters.
                // A longer column is kept whole and followed by one space. For example, with
                // PadLst 8, "ABC" becomes "ABC" plus 5 spaces, and "ABCDEFGHIJ" becomes
                // "ABCDEFGHIJ ".
                for (int i = 1; i <= FldCnt; i++)
                {
                    if (FldArr[i].Length < PadLst)
                    {
                        FldRcd = FldRcd + FldArr[i] + new String(' ', PadLst - FldArr[i].Length);
                    }
                    else
                    {
                        FldRcd = FldRcd + FldArr[i] + " ";
                    }
                }

                List1.Items.Add(FldRcd);
            }

            //Set the Focus to the first item in the list
            try
            {
                // Setting index 0 on an empty ListBox (no caption and no rows) throws
                // ArgumentOutOfRangeException, which is caught and logged instead of reaching the
                // caller.
                List1.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "","");
            }

            return 0;
        }

        /// <summary>
        /// Treats a dotted version string as updatable when it is older than this assembly's file
        /// version, comparing major then minor, and its major part is at least 12.
        /// </summary>
        private static bool IsUpdatableCompanyVersion(string version)
        {
            bool isUpdatableVersion = false;
            //12.0.x.x, 12.5.x.x version is updatable
            int fileMajorVersion = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref version, "."));
            // The ref calls consume the version parts in order from the local copy of version,
            // first major and then minor. The caller's string is untouched because it was passed
            // by value.
            int fileMinorVersion = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref version, "."));

            if ((fileMajorVersion < FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart) ||
                (fileMajorVersion == FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart &&
                 fileMinorVersion < FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart))
            {
                if (fileMajorVersion >= 12)
                {
                    isUpdatableVersion = true;
                }
            }

            return isUpdatableVersion;
        }

        /// <summary>
        /// Builds a comma-separated list of field names for tableName from the DataField values of
        /// the given controls, for use as the column list when a record is read for display.
        /// </summary>
        private static string GenerateFieldListFromFormControls(List<Control> controlList, string tableName)
        {
            string strData = string.Empty;
            string strField = string.Empty;
            string strChr = string.Empty;
            foreach (Control controlX in controlList)
            {
                strField = string.Empty;

                // Only these five control types contribute a field name. Every other control
                // leaves strField empty and is skipped.
                if (controlX is VbxTextBox)
                {
                    VbxTextBox textBox = ((VbxTextBox)controlX);
                    if (textBox.IsGridTextBox)
                    {
                        //Grid Text Boxs are loaded differently 
                        continue;
                    }
                    strField = textBox.DataField;
                }
                else if (controlX is VbxComboBox)
                {
                    VbxComboBox comboBox = ((VbxComboBox)controlX);
                    strField = comboBox.DataField;
                }
                else if (controlX is VbxCheckBox)
                {
                    VbxCheckBox checkBox = ((VbxCheckBox)controlX);
                    strField = checkBox.DataField;
                }
                else if (controlX is VbxPictureBox)
                {
                    VbxPictureBox pictureBox = ((VbxPictureBox)controlX);
                    strField = pictureBox.DataField;
                }
                else if (controlX is WpfTextBox)
                {
                    WpfTextBox wpfTextBox = ((WpfTextBox)controlX);
                    strField = wpfTextBox.DataField;
                }

                // DataField is matched as a six-character table name, a dot, and a six-character
                // field name. For example, "employ.lstnme" against "EMPLOY" adds "lstnme", and a
                // second match gives "lstnme,fstnme". Duplicate bindings add the name again.
                if (strField != string.Empty && strField.Substring(0, 6).ToLower() == tableName.ToLower())
                {
                    strData = strData + strChr + strField.Substring(strField.IndexOf(".") + 1, 6);
                    strChr = ",";
                }
            }
            return strData;
        }

        /// <summary>
        /// Convenience overload that always applies job-level security by passing
        /// skipJobLevelSecurity as false.
        /// </summary>
        public static int Dbs_Dsp_Rcd(SQL.Connection connection, ref decimal PrvRcd, ref string LstRcd, ref int Changes,
                                      int NotFnd, string TblNme, decimal RcdNum, Form FormX, string IdxRcd, ref int GetJob)
        {
            bool SkipJobLevelSecurity = false;
            return Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, NotFnd, TblNme, RcdNum, FormX, IdxRcd, ref GetJob, SkipJobLevelSecurity);
        }

        /// <summary>
        /// Loads record RcdNum from TblNme onto FormX's bound controls. It returns -1 when the
        /// record was found and displayed, 0 when RcdNum is not positive, the record is missing or
        /// access is denied, and -2 after an exception that has been logged and shown to the user.
        /// </summary>
        public static int Dbs_Dsp_Rcd(SQL.Connection connection, ref decimal PrvRcd, ref string LstRcd, ref int Changes,
                                      int NotFnd, string TblNme, decimal RcdNum, Form FormX, string IdxRcd, ref int GetJob, bool skipJobLevelSecurity)
        {
            int fillRecordFound = 0;
            string TxtPtr = string.Empty;
            string TmpStr = string.Empty;
            string Tmp_Lst = string.Empty;
            string AttachmentPath = string.Empty;
            string fldNmeStr = string.Empty;
            Dictionary<string, string> recordKeyValues = null;

            Dbs_Cbs_Err("Dbs_Dsp_Rcd");

            try
            {
                // Text1 is read by reflection from the form's field named "Text1", and its element
                // 0 is the record-number entry box that every branch below clears, fills, focuses
                // or locks.
                VbxTextBox[] Text1 = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");

                Text1[0].ReadOnly = false;
                if (RcdNum > 0)
                {
                    // recnum is always a key. LGRSUB adds ctract and SRVCNT adds clnnum when
                    // IdxRcd is non-empty, which turns the lookup into a two-key read further
                    // down.
                    recordKeyValues = new Dictionary<string, string>();
                    recordKeyValues.Add("recnum", RcdNum.ToString());

                    if (IdxRcd.Length > 0)
                    {
                        switch (TblNme.ToUpper())
                        {
                            case "LGRSUB":
                                recordKeyValues.Add("ctract", IdxRcd);
                                break;
                            case "SRVCNT":
                                recordKeyValues.Add("clnnum", IdxRcd);
                                break;
                        }
                    }

                    // The security checks run only for an existing record, in this order: general
                    // ledger source, job, then payroll. Each denial shows a message, clears or
                    // focuses the entry box, resets Changes to 0 and returns 0 before any control
                    // is filled.
                    if (MiddleMan.RecordExists(connection, TblNme, recordKeyValues))
                    {
                        // General ledger source security applies only to lgrtrn. The record's
                        // srcnum must appear in the user's allowed source list.
                        if (GLSourceSecurity.UserSubjectToGLSourceSecurity && TblNme.ToLower() == "lgrtrn")
                        {
                            int srcNum = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, TblNme.ToLower(), "srcnum", RcdNum.ToString(), "recnum"));
                            if (GLSourceSecurity.UserGLSourceAccessList.Contains(srcNum) == false)
                            {
                                MBMessageBox.mbMsgBox("You don't have security access to the general ledger source for this record.");
                                Text1[0].Text = "";
                                FormManager.Frm_Set_Fcs(Text1[0]);
                                System.Windows.Forms.Application.DoEvents();
                                //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                                Changes = 0;
                                return 0; //User doesn't have access to the Record
                            }
                        }

                        if (!skipJobLevelSecurity && GlobalConstants.UserSubjectToJobLevelSecurity)
                        {
                            bool noAccess = false;
                            if (TblNme.ToLower() == "actrec")
                            {
                                if (!JobSecurity.HasAccessToJobRecord(RcdNum))
                                {
                                    noAccess = true;
                                }
                            }

                            // The job check runs for every table, not only actrec, so any record
                            // that holds job data the user cannot access is also refused.
                            if (RecordContainsJobRelatedDataWithoutSecurityAccess(connection, TblNme.ToLower(), "", RcdNum))
                            {
                                noAccess = true;
                            }

                            if (noAccess == true)
                            {
                                MBMessageBox.mbMsgBox("You don't have security access to the job on this record.");
                                Text1[0].Text = "";
                                FormManager.Frm_Set_Fcs(Text1[0]);
                                System.Windows.Forms.Application.DoEvents();
                                //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                                Changes = 0;
                                return 0;
                            }
                        }

                        // For employ the employee record itself is checked. Other tables are
                        // checked for employee-related data instead.
                        if (GlobalConstants.UserSubjectToPayrollSecurity)
                        {
                            bool noAccess = false;

                            if (TblNme.ToLower() == "employ") //the selected record is the employee record
                            {
                                if (!PayrollSecurity.HasAccessToEmployeeRecord(RcdNum))
                                {
                                    noAccess = true;
                                }
                            }
                            else if(RecordContainsEmployeeRelatedDataWithoutSecurityAccess(connection, TblNme.ToLower(), "", RcdNum))
                            {
                                noAccess = true;
                            }

                            if (noAccess == true)
                            {
                                MBMessageBox.mbMsgBox("You need Payroll Admin access to view or enter information for this employee.");
                                // On the employ table the typed number is left in the box, while
                                // other tables have the entry box cleared.
                                if (TblNme.ToLower() != "employ")
                                {
                                    Text1[0].Text = "";
                                }

                                FormManager.Frm_Set_Fcs(Text1[0]);
                                System.Windows.Forms.Application.DoEvents();
                                //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                                Changes = 0;
                                return 0;
                            }
                        }

                        //Populate all the controls dynamically                                      

                        //Grab this top level forms controls
                        List<Control> allControlsOnForm = new List<Control>();
                        // Nested controls are collected so that controls inside containers such as
                        // panels are also found and filled.
                        ControlArrays.GetNestedChildControls(FormX, allControlsOnForm);

                        //Only load the fields we are targeting on the form
                        string data = GenerateFieldListFromFormControls(allControlsOnForm, TblNme);
                        // When no control on the form is bound to this table, nothing is read or
                        // displayed, but the record still counts as found.
                        if (data.Length > 0)
                        {
                            Dictionary<string, ColumnInfo> fieldValues = new Dictionary<string, ColumnInfo>();
                            // A count of 1 means only recnum is a key, so the single-key read is
                            // used. Otherwise the dictionary overload also applies ctract or
                            // clnnum.
                            if (recordKeyValues.Count == 1)
                            {
                                fieldValues = MiddleMan.ReadRecordForDisplay(connection, TblNme, "recnum", RcdNum.ToString(), data);
                            }
                            else
                            {
                                fieldValues = MiddleMan.ReadRecordForDisplay(connection, TblNme, recordKeyValues, data);
                            }
                            
                            //Load the records values onto the corresponding form controls
                            foreach (Control controlItem in allControlsOnForm)
                            {
                                // Each control receives the same value dictionary, so DisplayField
                                // picks the value for its own binding. GetJob is passed by ref and
                                // may be changed there.
                                DisplayField(connection, controlItem, TblNme, ref GetJob, FormX, fieldValues, RcdNum);                               
                            }
                        }
                        allControlsOnForm.Clear();

                        // LstRcd is a tab-separated history with the newest entry first. RcdNum is
                        // added to the front unless it is already the first entry. For example,
                        // with LstRcd "15\t12\t" and RcdNum 12, it becomes "12\t15\t12\t", while
                        // viewing 15 again leaves the string unchanged.
                        Tmp_Lst = LstRcd;
                        decimal firstVal = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Tmp_Lst, "\t"));
                        if (RcdNum != firstVal)
                        {
                            LstRcd = RcdNum.ToString() + "\t" + LstRcd;
                        }

                        VbxTextBox[] TextX1 = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");//IODTXTY
                        TextX1[0].ReadOnly = false;
                        // The attachment button is shown or hidden according to whether the record
                        // bound to Text1[0]'s DataField has an attachment.
                        if (Dbs_RecordHasAttachment(connection, TextX1[0].DataField, RcdNum))
                        {
                            FormManager.Frm_Load_Attachment_Button(true, FormX);
                        }
                        else
                        {
                            FormManager.Frm_Load_Attachment_Button(false, FormX);
                        }                    

                        string focusText = string.Empty;
                        // The active control and its text are captured before DoEvents. If the
                        // same control is still active afterwards but its text was changed while
                        // messages were processed, the captured text is restored.
                        Control activeControl = FormX.ActiveControl;

                        if (FormX.ActiveControl != null)
                        {
                            focusText = FormX.ActiveControl.Text;
                        }
                            
                        Application.DoEvents();
                        if (FormX.ActiveControl != null && FormX.ActiveControl == activeControl && FormX.ActiveControl.Text != focusText)
                        {
                            FormX.ActiveControl.Text = focusText;
                        }

                        //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                        Changes = 0;
                        // Changes is reset so that a save triggered by the next Tab does not store
                        // the display itself as an edit. PrvRcd records the number that is now
                        // shown.
                        PrvRcd = RcdNum;                        
                        fillRecordFound = -1;       // Return that the record was found and the Text boxes where filled
                        // A text box painted in the form's background colour is one that
                        // Dbs_Set_Edt marked locked or read-only, so focus moves on to the next
                        // tab stop unless the SkipDisplayRecordSetFocus global flag suppresses it.
                        if (FormX.ActiveControl is VbxTextBox && FormX.ActiveControl.BackColor == FormX.BackColor)
                        {
                            // Only leave the first control if it is a textbox with a 
                            // The background control the same as the main form,
                            // meaning the field is readonly or not enabled
                            // and not a control that was determinde by the client.
                            if (GlobalConstants.SkipDisplayRecordSetFocus == false) 
                            {
                                FormManager.Frm_Nxt_Tab(FormX);
                            }                            
                        }
                    }
                    else        // No Record found
                    {
                        // Clear and setfocus to the Records# Entry box.
                        VbxTextBox[] TextX1 = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");
                        // With a non-zero NotFnd, a missing record is reported and the box is
                        // cleared for another entry. With 0, the number is kept and the box is
                        // locked, with Enabled false and ReadOnly true.
                        if (NotFnd != 0)
                        {
                            MBMessageBox.mbMsgBox("Record# " + RcdNum + " not found!");
                            TextX1[0].Text = "";
                            FormManager.Frm_Set_Fcs(TextX1[0]);
                            System.Windows.Forms.Application.DoEvents();
                            //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                            Changes = 0;
                        }
                        else
                        {
                            TextX1[0].Text = RcdNum.ToString();
                            if (TextX1[0].Enabled == true)
                            {
                                TextX1[0].Enabled = false;
                                TextX1[0].ReadOnly = true;
                            }
                            //This sets the public rcd num value to 0 so that it is not stored if tab press triggers save
                            Changes = 0;
                        }
                        fillRecordFound = 0;        // Return that the record was NOT found and the Text boxes where NOT filled
                    }
                }

                // When RcdNum is 0 or less, this returns 0 having only made Text1[0] writable, and
                // Changes is left as it was.
                return fillRecordFound;

            }
            catch (Exception ex)
            {
                Log.Exception(ex, "","");
                MBMessageBox.mbMsgBox("Unable to display the record due to the following error: " + ex.Message);
                // -2 lets callers tell an error apart from the 0 returned for a missing or refused
                // record.
                return -2;
            }
        }

        /// <summary>
        /// Applies a field's editability and group access to ControlX. ChgClr 0 leaves colours
        /// alone, except for the Text1[0] case under ReadOnly/Skip, which always gets the Window
        /// colour.
        /// </summary>
        public static void Dbs_Set_Edt(int ChgClr, MiddleMan.FldPrp FldInf, ref Control ControlX)
        {
            string Tmp_Grp = string.Empty;

            Dbs_Cbs_Err("Dbs_Set_Edt");

            // Set Enabled & BackColor
            switch (FldInf.UsrEdt)
            {
                case fieldEditability.NoEdit:                   /* 0 */

                    // Assume Locked based on User Settings
                    if (FldInf.LckEdt != 0)             /* 1 - Field is Locked = Gray Background */
                    {
                        // Text boxes are never disabled for a locked NoEdit field. Only other
                        // control types lose Enabled, while text boxes change only in colour when
                        // ChgClr is non-zero.
                        if (!(ControlX is TextBox) && !(ControlX is WpfTextBox))
                        {
                            ControlX.Enabled = false;
                        }

                        // The form's background colour is the locked look that Dbs_Dsp_Rcd later
                        // tests for when deciding whether to move focus off the active control.
                        if (ChgClr != 0)
                        {
                            // Normal Background color
                            ControlX.BackColor = ControlX.FindForm().BackColor;
                        }
                    }
                    else                                  /* 0 - Field is not Locked */
                    {
                        if (!(ControlX is TextBox) && !(ControlX is WpfTextBox))
                        {
                            ControlX.Enabled = true;
                        }

                        if (ChgClr != 0)
                        {
                            ControlX.BackColor = System.Drawing.SystemColors.Window;
                        }
                    }

                    break;

                // ReadOnly and Skip are handled the same way. The control takes the form colour
                // when ChgClr is set and always loses its tab stop, so tabbing passes over it.
                case fieldEditability.ReadOnly:                 /* 1  Read only */
                case fieldEditability.Skip:                 /* 2  Skip (Nach Feld) */
                    if (ChgClr != 0)
                    {
                        ControlX.BackColor = ControlX.FindForm().BackColor;
                    }
                    if (ControlX is TextBox)
                    {
                        // The record-number box, Text1 index 0, is disabled but keeps the Window
                        // colour, overriding the form colour set just above. Other text boxes stay
                        // enabled but become read-only, and other Text1 elements have no setting
                        // applied.
                        if (ControlArrays.GetControlArrayName(ControlX).ToUpper() == "TEXT1")   //(IODTXTY)
                        {
                            if (((VbxTextBox)ControlX).Index == 0)
                            {
                                ControlX.Enabled = false;
                                ControlX.BackColor = System.Drawing.SystemColors.Window;
                            }
                        }
                        else
                        {
                            ((VbxTextBox)ControlX).ReadOnly = true;
                        }
                    }
                    else if (ControlX is WpfTextBox)
                    {
                        ((WpfTextBox)ControlX).ReadOnly = true;
                    }
                    else
                    {
                        ControlX.Enabled = false;
                    }
                    ControlX.TabStop = false;
                    break;

                default:
                    break;
            }

            Tmp_Grp = FldInf.GrpAcs;
            // Group access restrictions are applied through Frm_Grp_Fld only when GrpAcs is
            // non-empty and the user is not a supervisor.
            if (Tmp_Grp.Length > 0)
            {
                if (Security.IsCurrentUserSupervisor != true)
                {
                    FormManager.Frm_Grp_Fld(ControlX);
                }
            }
        }

        /// <summary>
        /// Search for name in filename 
        /// </summary>
        public static decimal Dbs_Fnd_Nme(SQL.Connection connection, string TblNme, string SchStr, bool hasInactive)
        {
            // Overload for normal rows: the inactive filter is governed by hasInactive alone.
            bool IsCriteriaTemplateRow = false;
            return Dbs_Fnd_Nme(connection, TblNme, SchStr, hasInactive, IsCriteriaTemplateRow);
        }

        /// <summary>
        /// Search for name in filename 
        /// </summary>
        public static decimal Dbs_Fnd_Nme(SQL.Connection connection, string TblNme, string SchStr, bool hasInactive, bool isCriteriaRow)
        {
            // Returns the number field of the first row whose description starts with SchStr,
            // ignoring case, or 0 when no row does.
            decimal RecNum = 0;
            string FldNme = string.Empty;

            Dbs_Cbs_Err("Dbs_Fnd_Nme");

            // The description column comes from DataDefs. Employee searches switch to fullst when
            // the user's preference is to find employees by last name.
            FldNme = DataDefs.GetDescriptionFieldName(TblNme);
            SchStr = SchStr.ToUpper();

            string[] tmpSchStr = new string[100];

            string NumFldNme = string.Empty;
            switch (TblNme.ToUpper())
            {
                case "JOBPHS":
                    NumFldNme = "phsnum";
                    break;
                case "BIDITM":
                    NumFldNme = "itmnum";
                    break;
                case "SRVLOC":
                    NumFldNme = "locnum";
                    break;
                case "SRVEQP":
                    NumFldNme = "eqpnum";
                    break;
                case "EMPLOY":
                    if (UserPreferences.Instance.FindEmployeeByLastName)
                    {
                        FldNme = "fullst";
                    }
                    NumFldNme = "recnum";
                    break;
                default:
                    {
                        NumFldNme = "recnum";
                    }
                    break;
            }

            // Single quotes in the search text are doubled, so text such as O'NEIL stays within
            // the SQL string literal.
            string likeSchStr = SchStr.Replace("'", "''");
            string SqlQry = "select " + NumFldNme + "," + FldNme + " from " + TblNme + " where " + FldNme + " like '%" + likeSchStr + "% '";      

            // Criteria rows never get the inactive filter. TableHasInactiveColumn reports the
            // column kind, where "N" means a numeric inactv compared with 0 and "Y" means a text
            // inactv compared with 'Y '. Any other value adds no filter.
            if (hasInactive && isCriteriaRow == false)
            {
                string columnName;
                MiddleMan.TableHasInactiveColumn(TblNme.ToLower(), out columnName);
                if (columnName == "N")
                {
                    SqlQry += " And inactv = 0";
                }
                else if (columnName == "Y")
                {
                    SqlQry += " And inactv <> 'Y '";
                }
            }

            RowData rd = MiddleMan.ReadData(connection, SqlQry);

            if (rd.Count() > 0)
            {
                List<string> results = rd.GetFieldData();
                foreach (string rs in results)
                {
                    tmpSchStr = MBString.ConvertToStringArray(rs);
                    // The LIKE filter only narrows rows down to those containing the text, and
                    // this loop keeps the first one that starts with it. For example, "smi" skips
                    // "JOHNSMITH" but takes "SMITH SUPPLY". Rows come in whatever order the
                    // database returns them, because the query has no ORDER BY.
                    if (tmpSchStr[2].ToUpper().StartsWith(SchStr))
                    {
                        RecNum = MBString.Str_Num_Val(tmpSchStr[1]);
                        break;
                    }
                }
            }
            return RecNum;
        }

        /// <summary>
        /// Looks up a part by text in tkfprt, first by binnum and then by alpnum, returning its
        /// recnum as a string. An empty string is returned when the lookup does not run or nothing
        /// is found.
        /// </summary>
        public static string Dbs_Fnd_Prt(string PrtTxt)
        {
            string x_Str = string.Empty;
            string  x_Tmp = string.Empty;

            Dbs_Cbs_Err("Dbs_Fnd_Prt");

            x_Tmp = PrtTxt.Trim().ToUpper();

            // The lookup runs only when Str_Not_Ins returns true for the trimmed, upper-cased text
            // against the digit set. Otherwise the empty x_Str is returned with no message.
            if (MBString.Str_Not_Ins(0, x_Tmp, "0123456789") == true)
            {
                Dictionary<string, string> recordKeyValues = new Dictionary<string, string>();
                // Keys are matched in their fixed-width padded form. For example, "AB12" becomes
                // "AB12" plus 6 spaces for binnum, and is padded again to 15 characters for
                // alpnum.
                if (x_Tmp.Length < 10)
                {
                    x_Tmp = x_Tmp + new String(' ', 10 - x_Tmp.Length);
                }

                using (SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Text longer than 10 characters skips the binnum lookup, because padding
                    // never shortens it.
                    if (x_Tmp.Length == 10)
                    {
                        recordKeyValues.Add("binnum", x_Tmp);
                        x_Str = MiddleMan.GetField(connection, "tkfprt", "recnum", recordKeyValues);
                        if (x_Str.Length > 0)
                        {
                            return x_Str;
                        }
                    }

                    // Text already longer than 15 characters is used unpadded for the alpnum key.
                    if (x_Tmp.Length < 15)
                    {
                        x_Tmp = x_Tmp + new String(' ', 15 - x_Tmp.Length);
                    }

                    recordKeyValues.Clear();
                    recordKeyValues.Add("alpnum", x_Tmp);
                    x_Str = MiddleMan.GetField(connection, "tkfprt", "recnum", recordKeyValues);
                }

                if (x_Str.Length > 0)
                {
                    return x_Str;
                }

                // This message appears only after both lookups found nothing, and the empty result
                // is still returned.
                MBMessageBox.mbMsgBox("Entry is not a valid BIN or ALPHA Part#.");
            }
            return x_Str;
        }

        /// <summary>
        /// Returns the first value of the table's order field, in ascending order, that the user
        /// may see. Inactive rows are hidden when the table has an inactv column. The method shows
        /// "No records found!" and returns 0 when no value qualifies.
        /// </summary>
        public static decimal Dbs_Fst_Rcd(SQL.Connection connection, string table)
        {
            decimal RecNum = 0;
            string SqlQry = string.Empty;
            // The order field is the field that fieldProps lists with FldNum 0 for this table. Its
            // value, read from column 1, is what the method returns.
            string oderFieldName = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.FldNum == 0 && tableFields.Value.TblNme == table.ToLower()).Select(tableFields => new { tableFields.Value.FldNme }).FirstOrDefault().FldNme;                                    
            string primaryField = oderFieldName;

            string addRelatedSecurityField = string.Empty;
            // actrec and employ are checked on their own recnum. Other tables use the related
            // field from JobSecurity or PayrollSecurity only when they appear in those classes'
            // related-table lists.
            switch (table.ToLower())
            {
                case "actrec":
                    addRelatedSecurityField = "recnum";
                    break;
                default:
                    if (JobSecurity.TablesRelatedToJob.Contains(table.ToLower()))
                    {
                        addRelatedSecurityField = JobSecurity.GetFieldRelatedToJob(table.ToLower());
                    }
                    break;
            }

            string addPayrollSecurityField = string.Empty;

            switch (table.ToLower())
            {
                case "employ":
                    addPayrollSecurityField = "recnum";
                    break;
                default:
                    if (PayrollSecurity.PayrollTablesRelatedToEmployee.Contains(table.ToLower()))
                    {
                        addPayrollSecurityField = PayrollSecurity.GetFieldRelatedToEmployee(table.ToLower());
                    }
                    break;

            }
            
            //hide inactive
            string hideInactvQry = string.Empty;
            // Only the inactv = 0 form of the filter is used here, unlike the 'Y ' variant in
            // Dbs_Fnd_Nme.
            if (MiddleMan.TableHasInactiveColumn(table.ToLower()))
            {
                hideInactvQry = hideInactvQry + " Where " + table + ".inactv = 0";
            }
            
            // adding the addRelatedField to the SqlQry here so not added to orderFieldName and used to set cursor pos
            if (GlobalConstants.UserSubjectToJobLevelSecurity && addRelatedSecurityField.Length > 0)
            {
                // The job branch takes precedence over the payroll branch, so a user subject to
                // both checks is filtered only by job access here.
                string[] indexArray = new string[3];

                // When the security field differs from the order field it is selected as column 2.
                // Otherwise column 1 serves for both, as with actrec sorted by recnum.
                int relatedIndex = 1; //where to start looking for related field
                string relatedSecurityField = oderFieldName;
                if (oderFieldName != addRelatedSecurityField)
                {
                    relatedIndex = 2;   //increment index to look at
                    relatedSecurityField = oderFieldName + ", " + addRelatedSecurityField;
                }

                SqlQry = "Select " + relatedSecurityField + " from " + table + hideInactvQry + " Order By " + oderFieldName + " asc";

                RowData rd = connection.ReadData(SqlQry);
                var Results = rd.GetFieldData();
                foreach (string rs in Results)
                {
                    indexArray = MBString.ConvertToStringArray(rs);
                    // Rows are scanned in ascending order, and the first one whose related job the
                    // user can access supplies the result from column 1.
                    if (JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(indexArray[relatedIndex])))
                    {
                        RecNum = MBString.Str_Num_Val(indexArray[1]);
                        break;
                    }
                }
            }
            else if (GlobalConstants.UserSubjectToPayrollSecurity && addPayrollSecurityField.Length > 0)
            {
                string[] indexArray = new string[3];
                int relatedIndex = 1; //where to start looking for related field
                string relatedSecurityField = oderFieldName;

                // Same layout as the job branch: the employee field is added as column 2 only when
                // it differs from the order field.
                if (primaryField != addPayrollSecurityField)
                {
                    relatedIndex = 2;   //increment index to look at
                    relatedSecurityField = primaryField + ", " + addPayrollSecurityField;
                }
                SqlQry = "Select " + relatedSecurityField + " from " + table + hideInactvQry + " Order By " + oderFieldName + " asc";

                RowData rd = connection.ReadData(SqlQry);
                var Results = rd.GetFieldData();
                foreach (string rs in Results)
                {
                    indexArray = MBString.ConvertToStringArray(rs);
                    // The first row whose related employee the user can access wins, and the
                    // result comes from column 1.
                    if (PayrollSecurity.HasAccessToEmployeeRecord(MBString.Str_Num_Val(indexArray[relatedIndex])))
                    {
                        RecNum = MBString.Str_Num_Val(indexArray[1]);
                        break;
                    }
                }
            }
            else
            {
                SqlQry = "Select " + oderFieldName + " from " + table + hideInactvQry + " Order By " + oderFieldName + " asc";
                string message = string.Empty;

                // With no security filtering, ReadData is given the " top 1 " argument, and the
                // first returned value is the result.
                RowData rd = connection.ReadData(SqlQry, true, out message, " top 1 ", true);
                if (rd.Count() > 0)
                {
                    var Results = rd.GetFieldData();
                    RecNum = MBString.Str_Num_Val(Results[0]);
                }
            }

            // A zero result from any branch, whether from an empty table or because every row was
            // refused, shows the same message.
            if (RecNum == 0)
            {
                MBMessageBox.mbMsgBox("No records found!");
            }

            return RecNum;
        }
    }
}
