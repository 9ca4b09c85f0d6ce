/*
 * Handles the menu commands of the scheduling form. The main one imports a saved schedule grid
 * file: task rows go into Grid1, and employee, equipment, subcontractor, predecessor and
 * exception-day rows go into the form's parallel arrays. Other commands reset the form for a new
 * record, edit notes, copy current dates into the original-date columns, route grid popup-menu
 * choices and picklists, and open print, recall and recap views. The handlers share the form-wide
 * Changes flag. Wherever they set it they also disable schcomb, so edits must be saved before the
 * combo can be used. The import, new, print and recall handlers first run the save-or-cancel
 * prompt and stop if the record is still unsaved afterwards.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

// Contractor.Scheduling classes
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.AppInitForForms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.ArSales;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Forms.Gl;
using ZalriRix.MasterBuilder.Forms.SystemManager;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.MngFre;
using ZalriRix.MasterBuilder.MngRtn;
using ZalriRix.MasterBuilder.Subsystem;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserInterface.AppCode;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Subsystem.Scheduling;
using ZalriRix.Subsystem.Scheduling.Forms;
using ZalriRix.DateUtilities;
using Sage.Launchpad;
using Sage.Launchpad.Interfaces;
using ZalriRix.MasterBuilder.UserInterface.AppCode.ApplicationSettings;
using ClosedXML.Excel;
using ZalriRix.UserBusinessLogic.Scheduling;
using NorveTor.SQL;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	#region Form Method Implementation
	internal partial class Frm10_3 : VbxForm
	{
        #region ZalriRix.MasterBuilder.UIManagement.MBGridHandlers
		/// <summary>
		/// Reads the file section by section in a fixed order: a header line, task rows, then
		/// employees, equipment, subcontractors, predecessors and exception days. Each loop stops
		/// at the marker line that opens the next section, so markers must appear in exactly this
		/// order. A final single line holds the row-zero exception dates. Resource arrays are
		/// filled from index 1 by resizing to I + 1, so slot 0 is left unused.
		/// </summary>
		public void Mnu_ImpSchGrd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A Tag on the menu item names a secured action; if FormManager reports it restricted,
            // the import stops before any prompt.
            if ((((ToolStripMenuItem)eventSender).Tag != null) && (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())))
            {
                return;
            }
			string _Lst_Nme = System.String.Empty;
			int WhtTpe = 0;
			
			string CrtStr = "";
			string Tmp_S = "";
			int I = 0;
			string StrPrt = "";
			
			// Frm_Ext_Msg returns 2 for Cancel and 6 for Save. After a save attempt the record
			// must report no changes or the import stops. Any other answer carries on and lets the
			// import overwrite the unsaved edits.
			switch (FormManager.Frm_Ext_Msg((IsRecordChanged())))
			{
				case 2 ://Cancel 
					return;
				case 6 ://Yes - Save
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
						return;
					}
					break;
			}
			
			// The job number must be present because predecessor conversion below relies on the
			// loaded job.
			if (Text1[0].Text.Length == 0)
			{
                MBMessageBox.mbMsgBox("You need to enter a job number before importing a grid.", (MsgBoxTypes)IconConstants.vbOKOnly);
                FormManager.Frm_Set_Fcs(Text1[0]);
                return;
			}
			
            // Answering Yes sets WhtTpe to -1. Every imported predecessor then takes ThsJob and
            // ThsPhs instead of the job and phase stored in the file.
            if (MBMessageBox.mbMsgBox("Do you want to convert the job numbers for the predecessors to this job number?", (MsgBoxTypes)IconConstants.vbYesNo) == IconConstants.vbYes)
            {
				WhtTpe = -1;
			}
			
            // An empty name after the dialog means no file was chosen, and nothing is read.
            _Lst_Nme = FileIO.Fil_Fle_Nme_OpenFileDialog(_Lst_Nme, " Schedule_Grid (*.Schedule_Grid)|*.Schedule_Grid", PathHelper.CompanyDataFolderUNC, "Open File", "");
            if (_Lst_Nme.Length > 0)
            {
                GenReader Grd_Red = new GenReader(_Lst_Nme);
                StrPrt = Grd_Red.ReadLine();
                // The first line must match the header marker exactly; otherwise the reader is
                // disposed so the file is not left open.
                if (StrPrt != "**** Schedule Grid ****")
                {
                    Grd_Red.Dispose();
                    MBMessageBox.mbMsgBox("This file is not the proper format for a schedule grid.");
                    return;
                }
                Tmp_S = Grd_Red.ReadLine();
                // Task rows run until the employees marker, each row becoming one
                // carriage-return-terminated line of the block passed to Grd_Put. A file without
                // the marker ends this loop at end of file.
                while (Tmp_S != null && Tmp_S != "**** Employees ****")
                {
                    I++;
                    CrtStr = CrtStr + Tmp_S + "\r";
                    Tmp_S = Grd_Red.ReadLine();
                }
                // Row 0 is never written, so tasks occupy rows 1..I. For example, 25 task lines in
                // a 20-row grid set Rows to 26.
                if (I > Grid1.Rows)
                {
                    Grid1.Rows = I + 1;
                }
                // The whole task block is written in one call across rows 1..I, ending at the
                // column before the grid's current Col.
                GridManager.Grd_Put(Grid1, 1, I, 1, Grid1.Col - 1, CrtStr);
                I = 0;
                // The current line is the employees marker, so this read fetches the first
                // employee row.
                Tmp_S = Grd_Red.ReadLine();
                // Each employee line is consumed field by field: Str_Nxt_Str takes the next field
                // and shortens Tmp_S. The order is task number, employee, start, end, and whatever
                // text remains becomes the note. The five arrays stay parallel by index I.
                while (Tmp_S != null && Tmp_S != "**** Equipment ****")
                {
                    I++;
                    Array.Resize(ref EmpTsk, I + 1);
                    Array.Resize(ref TskEmp, I + 1);
                    Array.Resize(ref EmpStr, I + 1);
                    Array.Resize(ref EmpEnd, I + 1);
                    Array.Resize(ref EmpNte, I + 1);
                    EmpTsk[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    TskEmp[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EmpStr[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EmpEnd[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EmpNte[I] = Tmp_S;
                    Tmp_S = Grd_Red.ReadLine();
                }
                I = 0;
                // Skips past the equipment marker left in Tmp_S by the previous loop.
                Tmp_S = Grd_Red.ReadLine();
                // Equipment lines use the same five-field layout as employees and fill the Eqp
                // arrays.
                while (Tmp_S != null && Tmp_S != "**** Subcontractors ****")
                {
                    I++;
                    Array.Resize(ref EqpTsk, I + 1);
                    Array.Resize(ref TskEqp, I + 1);
                    Array.Resize(ref EqpStr, I + 1);
                    Array.Resize(ref EqpEnd, I + 1);
                    Array.Resize(ref EqpNte, I + 1);
                    EqpTsk[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    TskEqp[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EqpStr[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EqpEnd[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    EqpNte[I] = Tmp_S;
                    Tmp_S = Grd_Red.ReadLine();
                }
                I = 0;
                Tmp_S = Grd_Red.ReadLine();
                // Subcontractor lines use the same layout again and fill the Sub arrays.
                while (Tmp_S != null && Tmp_S != "**** Predecessors ****")
                {
                    I++;
                    Array.Resize(ref SubTsk, I + 1);
                    Array.Resize(ref TskSub, I + 1);
                    Array.Resize(ref SubStr, I + 1);
                    Array.Resize(ref SubEnd, I + 1);
                    Array.Resize(ref SubNte, I + 1);
                    SubTsk[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    TskSub[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    SubStr[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    SubEnd[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    SubNte[I] = Tmp_S;
                    Tmp_S = Grd_Red.ReadLine();
                }
                I = 0;
                Tmp_S = Grd_Red.ReadLine();
                // Predecessor lines are read in this order: task number, predecessor number,
                // relation type, lead/lag, job and phase. Then come note, description and start,
                // and the remaining text is the end value. Numeric fields go through Str_Num_Val
                // before the casts.
                while (Tmp_S != null && Tmp_S != "**** Dates ****")
                {
                    I++;
                    Array.Resize(ref TskNum, I + 1);
                    Array.Resize(ref PrdNum, I + 1);
                    Array.Resize(ref RelTyp, I + 1);
                    Array.Resize(ref LedLag, I + 1);
                    Array.Resize(ref PrdJob, I + 1);
                    Array.Resize(ref PrdPhs, I + 1);
                    Array.Resize(ref PrdNte, I + 1);
                    Array.Resize(ref PrdDsc, I + 1);
                    Array.Resize(ref PrdSrt, I + 1);
                    Array.Resize(ref PrdEnd, I + 1);
                    TskNum[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    PrdNum[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    RelTyp[I] = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S)));
                    LedLag[I] = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S)));
                    // When converting, the call with argument 2 still runs against Tmp_S but its
                    // result is not kept. Job and phase come from the currently loaded record
                    // instead, so note, description and dates are read the same way in both
                    // branches.
                    if (WhtTpe != 0)
                    {
                        MBString.Str_Nxt_Str(2, ref Tmp_S);
                        PrdJob[I] = ThsJob;
                        PrdPhs[I] = ThsPhs;
                    }
                    else
                    {
                        PrdJob[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                        PrdPhs[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    }
                    PrdNte[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    PrdDsc[I] = MBString.Str_Nxt_Str(1, ref Tmp_S);
                    PrdSrt[I] = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S)));
                    // No further split is made, so the end value is whatever text the earlier
                    // field reads left in Tmp_S.
                    PrdEnd[I] = (int)(MBString.Str_Num_Val(Tmp_S));
                    Tmp_S = Grd_Red.ReadLine();
                }
                // read the "zero Line" section into the appropriate variables
                // each line of this section is preceded by the task number
                I = 0;
                // Skips the dates marker; the loop then reads task-number and day pairs until the
                // zero line marker.
                Tmp_S = Grd_Red.ReadLine();
                while (Tmp_S != null && Tmp_S != "**** Zero Line ****")
                {
                    I++;
                    Array.Resize(ref tasksWithExcepDays, I + 1);
                    Array.Resize(ref exceptionDays, I + 1);
                    tasksWithExcepDays[I] = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S));
                    exceptionDays[I] = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Tmp_S)));
                    Tmp_S = Grd_Red.ReadLine();
                }
                // Only the one line after the zero line marker is kept. A missing line at end of
                // file becomes an empty string rather than null.
                rowZeroExceptionDates = Grd_Red.ReadLine() ?? "";
                Grd_Red.Dispose(); //Release the lock on the file for future accesses.
                // The imported data exists only on the form until saved, so the record is marked
                // changed and schcomb is disabled.
                Changes = -1;
                schcomb.Enabled = false;
            }
		}
		
		public void mnu_Mve_Tsk_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Routes the menu command through the toolbar button so both share the same click
            // handler.
            mbToolBar1.toolStrip_CommandButtons.Items["btnMoveTask"].PerformClick();
		}
		
		/// <summary>
		/// Clears the form back to a blank record: resets controls, menus, custom fields,
		/// per-record scalars and all schedule arrays, then restores defaults and puts focus on the
		/// job field.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg((IsRecordChanged())))
			{
				case 2 ://Cancel 
					return;
				case 6 ://Yes - Save 
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
						return;
					}
					break;
			}
			Btn_View[1].PerformClick();
			// SchLod is -1 while the combo and form controls are cleared and returns to 0 once
			// clearing is done.
			SchLod = -1;
			schcomb.Items.Clear();
			// Frm_Clr_Frm receives Changes by reference; the explicit reset of Changes further
			// down leaves it at 0 regardless.
			FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;
			
			_dropMan.ClearAll();
			Btn_Gtx2[1].Visible = false;
			
			SchLod = 0;
			schcomb.Enabled = false;

            // A blank record has nothing to delete, while all three import commands become
            // available.
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            Mnu_Delete.Enabled = false;
            mnu_impt.Enabled = true;
            Mnu_ImpSchGrd.Enabled = true;
            Mnu_Imp_Tkf.Enabled = true;
            // Starts an empty field-change history and turns off both history views, since no
            // record is loaded.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			// For a bolted entry screen the custom-field screen opens straight away with the
			// defaults just applied.
			if(_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}
			
			//LOAD SIZE
			ThsFle = "";
			
			//THIS PHASE
			ThsPhs = "";
			
			//THIS JOB
			ThsJob = "";
			DspRcd = 0;
			
			//QUICK FILTER
			QryFil = "";
			Changes = 0;
			_udfMan.Changes = false;
			LstBtn = 0;
			LstRow = 0;
			
			//LAST CONTROL WITH FOCUS
			LstFcs = 0;
			
			//CLIPBOARD CONTENTS
			CpyTxt = "";
			
			//DATE PROPERTIES WINDOW POSITION
			PropMX = 0;
			PropMY = 0;
			
			//FOR IMPORT PHASE SCHEDULING PICKLIST
			SchJob = "";
			SchPhs = "";
			
			//FOR IMPORT SCHEDULING PICKLIST
			GrdNme = "";
			
			//ZERO LINE EXCEPTION DATES FOR PHASE
			rowZeroExceptionDates = "";
			
			Gd2Chg = 0;
			BtnOpn = 0;
			FrmSze = 0;
			numberOfTasks = 0;
			TskNbr = 0;
			JobStr = 0;
			taskRelation = 0;
			
			JobDsp = 0;
			JobEnd = 0;
			TskFnd = 0;
			MseX = 0;
			MseY = 0;
			
			WorkSat = 0;
			WorkSun = 0;
			SchLod = 0;
			lastLeft = 0;
			lastWidth = 0;
			lastTop = 0;
			lastHeight = 0;
			FstLin = 0;
			IgnMve = 0;
			
			// Every array is reset to length 1. This keeps the unused slot 0 and lets the import
			// loops grow them from index 1 with Array.Resize.
			taskLeft = new int[1];
			taskTop = new int[1];
			taskWidth = new int[1];
			taskHeight = new int[1];
			RltNme = new string[1];
			RscTtl = new string[1];
			
			BtnJob = new string[1];
			BtnPhs = new string[1];
			
			Lin = new string[1];
			EqpEnd = new string[1];
			SubStr = new string[1];
			SubEnd = new string[1];
			TskNum = new double[1];
			PrdNum = new double[1];
			RelTyp = new int[1];
			LedLag = new int[1];
			
			PrdJob = new string[1];
			PrdPhs = new string[1];
			
			PrdNte = new string[1];
			EmpNte = new string[1];
			EqpNte = new string[1];
			SubNte = new string[1];
			PrdDsc = new string[1];
			PrdSrt = new int[1];
			PrdEnd = new int[1];
			TskLin = new double[1];
			
			TskNme = new string[1];
			FxdDte = new int[1];
			TskDur = new int[1];
			StrDte = new int[1];
			EndDte = new int[1];
			LteStr = new int[1];
			LteEnd = new int[1];
			TskFlt = new int[1];
			
			OrgStr = new string[1];
			OrgEnd = new string[1];
			FltFlg = new int[1];
			
			EmpTsk = new double[1];
			TskEmp = new string[1];
			
			EqpTsk = new double[1];
			TskEqp = new string[1];
			
			SubTsk = new double[1];
			TskSub = new string[1];
			
			tasksWithExcepDays = new double[1];
			exceptionDays = new int[1];
			
			EmpStr = new string[1];
			EmpEnd = new string[1];
			EqpStr = new string[1];
			
			// Detail buttons from index 1 upward are hidden, disposed and nulled; slot 0 is left
			// in place.
			for (int K = 1; K <= Btn_Dtl.GetUpperBound(0); K++)
			{
				if (Btn_Dtl[K] != null)
				{
					Btn_Dtl[K].Visible = false;
					Btn_Dtl[K].Dispose();
					Btn_Dtl[K] = null;
				}
			}

            Grid1.TopRow = 1;
			HScroll1.Value = 0;
			// A connection is opened only for RecallDefaults and disposed as soon as it returns.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RecallDefaults(connection);
			}
			//clear out a nag
			lastInactiveJobWarned = 0;
			// enable data lookup buttons
			Text1[0].Enabled = true; // primary/req field...
			mbToolBar1.SetDataLookupButtonEnablement(true);
			FormManager.Frm_Set_Fcs(Text2[0]);
			// Focus moves to Text2[0] and then to Text1[0], so the job number field ends up
			// focused.
			FormManager.Frm_Set_Fcs(Text1[0]);
		}
		
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The text before editing is kept so DisplayImportantNote can be given the previous
            // note.
            string oldNote = Text1[1].Text ; //Record old note before 
			FormManager.Frm_Edt_Nte(Text1[1], ref Changes);
            if (IsRecordChanged() != 0)
            {
				schcomb.Enabled = false;
			}
             // When the global setting hides the popup, the notes panel is simply hidden instead.
             if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
            {
                DisplayImportantNote(oldNote);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
		}

		/// <summary>
		/// Copies the current dates of every task row into the original-date columns. The prompt
		/// wording depends on whether the loaded job already has an orgstr value in schlin.
		/// </summary>
		public void mnu_org_sch_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            if ((((ToolStripMenuItem)eventSender).Tag != null) && (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())))
            {
                return;
            }
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // An empty orgstr means original dates were never saved for ThsJob, so the user is
                // only reminded; otherwise the prompt asks whether to overwrite them.
                string tmpStr = (MiddleMan.GetField(connection, "schlin", "orgstr", ThsJob, "recnum"));
                if (tmpStr.Length == 0)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Original dates will be set from the current dates.\n" + "\n" + "Do you want to continue?", (MsgBoxTypes)MsgBoxConstants.vbYesNo) == IconConstants.vbNo)
                    {
                        // Don't process.
                        return;
                    }
                }
                else
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Original dates have been previously set.\n" + "\n" + "Do you want to reset them?", (MsgBoxTypes)MsgBoxConstants.vbYesNo) == IconConstants.vbNo)
                    {
                        return;
                    }
                }
                
                // Rows 1 to Rows-1 are copied column 3 to 13, 8 to 14, 9 to 15 and 12 to 16. The
                // database is not touched, so the record is marked changed for a later save.
                for (int I = 1; I < Grid1.Rows; I++)
                {
                    Grid1.set_TextMatrix(I, 13, Grid1.get_TextMatrix(I, 3));
                    Grid1.set_TextMatrix(I, 14, Grid1.get_TextMatrix(I, 8));
                    Grid1.set_TextMatrix(I, 15, Grid1.get_TextMatrix(I, 9));
                    Grid1.set_TextMatrix(I, 16, Grid1.get_TextMatrix(I, 12));
                }
                Changes = -1;
                schcomb.Enabled = false;
            }
        }
		
		/// <summary>
		/// Mnu_Pop items are identified by their index: 0 search, 1 quick filter, 2 value list.
		/// Every higher index goes to Grd_Btn as a standard grid command. GridPop 1 means the menu
		/// was opened from Grid1; any other value targets the visible Grid2 page GrdShw.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Picture1.Cursor = System.Windows.Forms.Cursors.Arrow;
			lbl_props.Visible = false;
			if (GridPop == 1)
			{
				Grid1.Refresh();

				switch (Array.IndexOf(Mnu_Pop, eventSender))
				{
					case 0 :  //Search
						// In column 1 a search opens the schtsk task list. Other columns use the
						// generic search window for the grid's current cell.
						if (Grid1.Col == 1)
						{
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                GlobalConstants.WndTbl = "schtsk";
                                GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,2,4", "schtsk.recnum,schtsk.tsknme,schtsk.tsktyp", -1, 3, 0, Text2[0]);
                                if (IsRecordChanged() != 0)
                                {
                                    schcomb.Enabled = false;
                                }
                                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2[0]);
                            }
						}
						else
						{
                            GridManager.Grd_Wnd(Grid1, Text2[0], ref Changes);
                        }
						break;
					case 1 :  //Quick Filter	 
						// The quick filter is opened by sending F6 to the form rather than by a
						// direct call.
						SendKeys.Send("{F6}");
						break;
					case 2 :  //Value List	 
                        using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Pck_Lst(connection);
                        }
                        break;
                    default:
                        //Standard Buttons
                        GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2[0], Btn_Gtx[1]);
                        // EntDta keeps the cell text as it stands after the standard command.
                        EntDta = Grid1.CtlText;
                        if (IsRecordChanged() != 0)
                        {
                            schcomb.Enabled = false;
                            schcomb.BackColor = schcomb.FindForm().BackColor;
                        }
                        break;
				}
				//If the Text1 control is placed exactly over the clicked cell, take away the focus.
                GridManager.Grd_Pop_Fcs(TextPop, Text2[0], Grid1);
				// Returning here stops the Grid1 case from falling into the Grid2 handling below.
				return;
			}
			
			Grid2[GrdShw].Refresh();
			
			switch (Array.IndexOf(Mnu_Pop, eventSender))
			{
				case 0 :  //Search
					GlobalConstants.WndSrc = 0;
                    GridManager.Grd_Wnd(Grid2[GrdShw], Text2[1], ref Changes);
                    if (IsRecordChanged() != 0)
					{
						schcomb.Enabled = false;
					}
					break;
				case 1 :  //Quick Filter	 
					SendKeys.Send("{F6}");
					break;
				case 2 :  //Value List	 
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(connection);
                    }
                    break;
				default:  //Standard Buttons
					// Grid2 edits are tracked in Gd2Chg and only copied into Changes when it is
					// non-zero.
					GridManager.Grd_Btn(Grid2[GrdShw], Array.IndexOf(Mnu_Pop, eventSender), ref Gd2Chg, Text2[1], Btn_Gtx2[1]);
					if (Gd2Chg != 0)
					{
						Changes = -1;
						schcomb.Enabled = false;
						schcomb.BackColor = schcomb.FindForm().BackColor;
					}
					// Column 0 of the Grid2 page is kept at zero width, so it is hidden again if
					// the command widened it.
					if (Grid2[GrdShw].get_ColWidth(0) > 0)
					{
						Grid2[GrdShw].set_ColWidth(0, 0);
					}
					break;
			}
			//If the Text1 control is placed exactly over the clicked cell, take away the focus.
            GridManager.Grd_Pop_Fcs(TextPop, Text2[1], Grid2[GrdShw]);
        }
		
		/// <summary>
		/// Opens a value list only when the target grid's current cell is a picklist. Grid1 lists
		/// tasks. Grid2 page GrdShw 0 lists employees, 1 equipment, 2 vendors from actpay and 3
		/// tasks; other page numbers open nothing.
		/// </summary>
		void Pck_Lst(NorveTor.SQL.Connection connection)
		{
			int UseGrd = 0;
			int imgList = 0;
			if (GridPop == 1)
			{
				if (Grid1.Picklist)
				{
					GlobalConstants.WndTbl = "schtsk";
					UseGrd = 1;
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,2,4", "schtsk.recnum,schtsk.tsknme,schtsk.tsktyp", Convert.ToInt16(imgList), 3, Convert.ToDecimal(0), Text2[0], UseGrd != 0, "");
					if (IsRecordChanged() != 0)
					{
						schcomb.Enabled = false;
					}
                    GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2[0]);
				}
			}
			else
			{
				if (Grid2[GrdShw].Picklist)
				{
					switch (GrdShw)
					{
						case 0 : 
							GlobalConstants.WndTbl = "employ"; 
                            GridManager.Imp_Lst(connection, Grid2[GrdShw], GlobalConstants.WndTbl, ref Gd2Chg, "1,1,1", "employ.recnum,employ.fstnme,employ.lstnme", Convert.ToInt16(imgList), 2, Convert.ToDecimal(0));
							if (Gd2Chg != 0)
							{
								Changes = -1;
							}
							break;
						case 1 : 
							GlobalConstants.WndTbl = "eqpmnt"; 
                            GridManager.Imp_Lst(connection, Grid2[GrdShw], GlobalConstants.WndTbl, ref Gd2Chg, "1,1", "eqpmnt.recnum,eqpmnt.eqpnme", Convert.ToInt16(imgList), 2, Convert.ToDecimal(0));
							if (Gd2Chg != 0)
							{
								Changes = -1;
							}
							break;
						case 2 : 
							GlobalConstants.WndTbl = "actpay"; 
                            GridManager.Imp_Lst(connection, Grid2[GrdShw], GlobalConstants.WndTbl, ref Gd2Chg, "1,1", "actpay.recnum,actpay.vndnme", Convert.ToInt16(imgList), 2, Convert.ToDecimal(0));
							if (Gd2Chg != 0)
							{
								Changes = -1;
							}
							break;
						case 3 : 
							GlobalConstants.WndTbl = "schtsk"; 
                            GridManager.Imp_Lst(connection, Grid2[GrdShw], GlobalConstants.WndTbl, ref Gd2Chg, "3,3", "schtsk.recnum,schtsk.tsknme", Convert.ToInt16(imgList), 3, Convert.ToDecimal(0));
							if (Gd2Chg != 0)
							{
								Changes = -1;
							}
							break;
					}
                    GridManager.Grt_Mve_Pos(Btn_Gtx2[1], Grid2[GrdShw], Text2[1]);
				}
			}
		}
		
		public void Mnu_Preds_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Simmulate button click that was not possible by converting 
            // VB menu to C# toolstrip
            Btn_View_Click(Btn_View[6], eventArgs);             //preds = 6
		}
		
		/// <summary>
		/// The record key and three report menu numbers are placed in GlobalConstants before
		/// ReportPrinting is shown.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg((IsRecordChanged())))
			{
				case 2 ://Cancel 
					return;
				case 6 ://Yes - Save 
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
						return;
					}
					break;
			}
			GlobalConstants.PrtRecNum = "schedl.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 10;
			GlobalConstants.RptMn2 = 3;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		
        /// <summary>
        /// After the save check, Frm_Lst_Rcd uses LstRcd to pick the record to recall, and Dsp_Rcd
        /// loads it on a fresh connection.
        /// </summary>
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int RtnVal = FormManager.Frm_Ext_Msg((IsRecordChanged()));
            switch (RtnVal)
            {
                case 2 ://Cancel
                    return;
                case 6 ://Yes - Save
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
		}

		public void Mnu_Recap_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A non-empty list of other job and phase predecessors triggers the out-of-sync
            // warning before the recap opens.
            if (otherJobPhasePreds != string.Empty)
            {
                DisplayRecapOutOfSyncMessage();
            }
            SchedulingRecap subForm = new SchedulingRecap();
            FormManager.Frm_Shw_Frm(subForm, 1);
		}

        /// <summary>
        /// Walks otherJobPhasePreds until it is empty. Each record gives a job ending at a tab,
        /// whose first character is dropped, then a phase ending at '&gt;'. Each pair becomes one
        /// line of the warning.
        /// </summary>
        private void DisplayRecapOutOfSyncMessage()
        {
            string remainingrecords = otherJobPhasePreds;
            string otherJob = string.Empty;
            string otherPhase = string.Empty;
            int count = 0;
            string theMessage = string.Empty;
            while (remainingrecords.Length > 0)
            {
                count++;
                otherJob = MBString.Str_Nxt_Stx(ref remainingrecords, "\t").Substring(1);
                otherPhase = MBString.Str_Nxt_Stx(ref remainingrecords, ">");
                theMessage = theMessage + "Job " + otherJob + ", Phase " + otherPhase + MBString.CrtLnf;
            }

            string messageString = "The following jobs and phases have start dates that have been affected by a predecessor relationship to a task on this job and phase and need to be recalculated and saved for the recap to display them accurately:\r\n";
            
            messageString = messageString + theMessage;

            // MB-645
            using (ScrollableMessage rgnForm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
            {
                // The assembled list is shown in a scrollable box with only an OK button.
                rgnForm.Show(messageString, ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.OkOnly, true);
            }
            
        }
		#endregion
    }
	#endregion
}
