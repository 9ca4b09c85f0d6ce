/*
 * Holds one scheduling form's tasks and their links in parallel arrays that share an index, and
 * syncs them with the on-screen grids. Lod_Sch takes a job and phase passed in through
 * GlobalConstants, fills the phase drop-down and then clears the request. GetTaskColors maps task
 * types to colors, and ToggleDateOnOrOff adds or removes one exception date for a task or for the
 * header row. Chg_Prd, Chg_Emp, Chg_Eqp and Chg_Sub copy the rows shown in Grid2[GrdShw] back into
 * the arrays for the task named in lbl_grid. They reuse the task's existing slots first, append
 * new slots, and release leftover slots by zeroing their task number, so the arrays only ever
 * grow.
 */
using System;
using System.Runtime.InteropServices;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	internal partial class Frm10_3 : VbxForm
	{
		#region Private Properties

		// Imported fields for this form
		private int DspRcd;
		private int LstFcs;
		private int LstBtn;
		private int Changes;
		private int LstRow;
		private decimal PrvRcd;

		private string[] Lin;
		private int PropMX;
		private int PropMY;
		private int BtnOpn;
		private int GrdShw;
		private int Gd2Chg;
		private int FrmSze;
		private int numberOfTasks;
		private double TskNbr;
		private int JobStr;
		private int JobDsp;
		private int JobEnd;
		private int SlcSze;
		private int TskFnd;
		private int taskRelation;
		private int[] taskLeft;
		private int[] taskTop;
		private int[] taskWidth;
		private int[] taskHeight;
		private string[] RltNme;
		private string[] RscTtl;
		private int MseX;
		private int MseY;
		private int lastLeft;
		private int lastTop;
		private int lastWidth;
		private int lastHeight;
		private int FstLin;
		private int IgnMve;
		private string[] BtnJob;
		private string[] BtnPhs;
		/// <summary>
		/// TskNum through PrdEnd are read and written as one table by Chg_Prd: a single index names
		/// one predecessor link, and TskNum holds the owning task (0 marks a freed slot).
		/// </summary>
		private double[] TskNum;
		private double[] PrdNum;
		private int[] RelTyp;
		private int[] LedLag;
		private string[] PrdJob;
		private string[] PrdPhs;
		private string[] PrdNte;
		private string[] EmpNte;
		private string[] EqpNte;
		private string[] SubNte;
		private string[] PrdDsc;
		private int[] PrdSrt;
		private int[] PrdEnd;
		private double[] TskLin;
		private string[] TskNme;
		private int[] FxdDte;
		private int[] TskDur;
		private int[] StrDte;
		private int[] EndDte;
		private int[] LteStr;
		private int[] LteEnd;
		private int[] TskFlt;
		private string[] OrgStr;
		private string[] OrgEnd;
		private int[] FltFlg;
		/// <summary>
		/// EmpTsk/TskEmp, EqpTsk/TskEqp and SubTsk/TskSub are parallel pairs, each joined by index
		/// with the matching ...Str, ...End and ...Nte arrays; a value of 0 in the ...Tsk array
		/// marks a slot released by Chg_Emp, Chg_Eqp or Chg_Sub.
		/// </summary>
		private double[] EmpTsk;
		private string[] TskEmp;
		private double[] EqpTsk;
		private string[] TskEqp;
		private double[] SubTsk;
		private string[] TskSub;
		/// <summary>
		/// tasksWithExcepDays and exceptionDays are parallel: the entry at index i says that task
		/// tasksWithExcepDays[i] has exception date exceptionDays[i]. A date of 0 marks an entry
		/// turned off by ToggleDateOnOrOff.
		/// </summary>
		private double[] tasksWithExcepDays;
		private int[] exceptionDays;
		private string[] EmpStr;
		private string[] EmpEnd;
		private string[] EqpStr;
		private string[] EqpEnd;
		private string[] SubStr;
		private string[] SubEnd;
		private int[] NotBfr;
		private int[] NotAft;
		private int SchLod;
		private int WorkSat;
		private int WorkSun;
		private int KeyPrs;
		private int FrmSave;

		/// <summary>
		/// Flag values for the Win32 mouse_event call declared below: 0x2 and 0x4 press and release
		/// the left button, 0x8 and 0x10 the right button.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x2;
		private const int MOUSEEVENTF_LEFTUP = 0x4;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		/// <summary>
		/// Standard Win32 message numbers, written in decimal: 528 is 0x210 and 513 is 0x201, as
		/// the trailing comments show.
		/// </summary>
		private const int WM_PARENTNOTIFY = 528; //&H210;
		private const int WM_LBUTTONDOWN = 513; //&H201;
		private bool skipBtnCmd;

		private Dictionary<int, Color> _taskColors;
		private int TskTypCol;
		private int GridPop;

		public bool mblnLoadedFromJobDesktop;
		bool mblnHasFormDeleteRights;
		private bool _hasPropBox;
		private bool TextPop;
		private bool focusOnImportantNotes;
		private bool forceScrollLock;
		private decimal lastInactiveJobWarned;
		private bool OnLoadRan = false;

		/// <summary>
		/// P/Invoke into user32's mouse_event, which queues a synthetic mouse action built from the
		/// MOUSEEVENTF_ flags above.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

		private bool isInitializingComponent;

		/// <summary>
		/// Static default-instance holder and its re-entry flag, kept as static fields so they are
		/// shared across all instances of the form.
		/// </summary>
		private static Frm10_3 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		#endregion Private Properties

		#region Controls

		private System.ComponentModel.IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Calculate;
		public ToolStripSeparator Mnu_OptSep3;
		public ToolStripMenuItem Mnu_Grid;
		public ToolStripMenuItem Mnu_Gantt;
		public ToolStripSeparator mnu_blnk;
		public ToolStripMenuItem Mnu_Employees;
		public ToolStripMenuItem Mnu_Equip;
		public ToolStripMenuItem Mnu_Subs;
		public ToolStripMenuItem Mnu_Preds;
		public ToolStripMenuItem Mnu_Recap;
		public ToolStripMenuItem mnu_TakeoffHours;
		public ToolStripMenuItem mnu_TakeoffHoursPhase;
		public ToolStripMenuItem mnu_tkf_hrs;
		public ToolStripSeparator mnu_blnk2;
		public ToolStripMenuItem Mnu_ImpSchGrd;
		public ToolStripMenuItem Mnu_Imp_Tkf;
		public ToolStripMenuItem mnu_impt;
		public ToolStripMenuItem mnu_expt;
		public ToolStripSeparator mnu_blnk3;
		public ToolStripMenuItem mnu_org_sch;
		public ToolStripSeparator Mnu_OptSep;
		public ToolStripMenuItem Mnu_StartFinish;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem mnu_Clear;
		public ToolStripMenuItem mnu_Drw_Prd;
		public ToolStripMenuItem mnu_Mve_Tsk;
		public ToolStripMenuItem mnu_Sze_Tsk;
		public ToolStripMenuItem mnu_Wrk_Dys;
		public ToolStripMenuItem mnu_mode;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_4;
		public Label Label5;
		public Label Label4;
		public Label Label3;
		public Label Label2;
		public VbxPanel Frame5;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_3;
		public VbxPanel Frame3;
		public VbxCheckBox chk_lock;
		public VbxCheckBox chk_critical;
		private RadioButton _Option1_3;
		private RadioButton _Option1_2;
		private RadioButton _Option1_1;
		private RadioButton _Option1_0;
		public VbxCheckBox chk_float;
		public VbxCheckBox chk_pred;
		public Label Line1;
		public VbxPanel Frame2;
		private VbxTextBox _Text1_0;
		public VbxComboBox schcomb;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private Button _Btn_View_2;
		private Button _Btn_View_6;
		private Button _Btn_View_5;
		private Button _Btn_View_4;
		private Button _Btn_View_3;
		private Button _Btn_View_1;
		public VbxPanel pnlOptionButtons;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private Button _Btn_View_7;
		public VbxCheckBox chk_Cal;
		public VbxCheckBox chk_sun;
		public VbxCheckBox chk_sat;
		private SplitContainer splitContainer1;
		private Button _Btn_Gtx_1;
		private VbxTextBox _Text2_0;
		public MBGrid Grid1;
		public Label lbl_grid;
		private VbxTextBox _Text2_1;
		private Button _Btn_Gtx2_1;
		public HScrollBar HScroll1;
		private MBGrid _Grid2_1;
		private MBGrid _Grid2_2;
		public VbxPanel Picture1;
		public Label lbl_props;
		private MBGrid _Grid2_0;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private Button _Btn_Dtl_0;
		private ToolStripSeparator toolStripSeparator2;
		public MBGrid _Grid2_3;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Mnu_ViewSecurity;
		public AlertNotes ImportantNotes;

		#endregion Controls

		#region Methods

		/// <summary>
		/// Runs only when the proposed finish NewFin falls before DteSrc. In that case the finish
		/// moves to DteSrc, and ClcDte is called with Inc = -1 and DteNum = TskDrt - 1 to step from
		/// there. Example: NewFin 100, DteSrc 105, TskDrt 5 sets NewFin to 105 and DteNum to 4.
		/// NewStr then takes whatever DteSrc holds after ClcDte, which receives DteSrc by ref.
		/// Because NewFin is set before the call, it keeps the pre-call value.
		/// </summary>
		private void ClcStf(ref int NewFin, ref int NewStr, ref int DteSrc, int TskDrt, ref int Inc, ref int DteNum, ref int TskRow, string TskZro, int[] TskDte, double[] DteTsk, double TskNmr, int WorkSat, int WorkSun)
		{
			if (NewFin < DteSrc)
			{
				NewFin = DteSrc;
				DteNum = TskDrt - 1;
				Inc = -1;
				TskRow = 0;
				ClcDte(ref DteNum, ref DteSrc, TskZro, TskDte, DteTsk, TskNmr, WorkSat, WorkSun, Inc);
				NewStr = DteSrc;
			}
		}

		/// <summary>
		/// Uses GlobalConstants.RcpJob and RcpPhs as a one-shot request. Both are cleared at the
		/// end whether or not a numeric job was given, so a later call does nothing until a caller
		/// sets them again.
		/// </summary>
		private void Lod_Sch(NorveTor.SQL.Connection connection)
		{
			string CurRow = string.Empty;
			string SchRow = string.Empty;
			string StrRow = string.Empty;
			// A job value whose Str_Num_Val is not positive skips all loading and falls through to
			// the reset.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.RcpJob) > 0)
			{
				// REQUESTED A JOB.
				CurRow = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", GlobalConstants.RcpJob, "recnum");
				Text1[0].Text = " " + GlobalConstants.RcpJob + " - " + CurRow;
				// SchJob caches the job whose phases are already in the combo. The list is rebuilt
				// from jobphs only when the requested job differs, so repeated requests for one
				// job reuse the existing items.
				if (GlobalConstants.RcpJob != SchJob)
				{
					// THE REQUESTED JOB IS NEW, LOAD THE
					// PHASES INTO THE DROP DOWN COMBO BOX.
					schcomb.Enabled = true;
					schcomb.Items.Clear();
					// Index 0 is always the "0 - None" entry, so phase items start at index 1.
					schcomb.Items.Insert(0, "0 - None");
					string sqlExpression = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.RcpJob).ToString() + " ORDER BY  jobphs.phsnum";
					var returnValues = new string[3];
					var rowData = MiddleMan_Extensions.ReadData(connection, sqlExpression, _skipJobSecurity, false);
					var lstRowData = rowData.GetFieldData();
					foreach (var row in lstRowData)
					{
						returnValues = row.ConvertToStringArray();
						// Columns arrive at indexes 1 (phsnum) and 2 (phsnme) of the converted
						// row. Phases whose number is not positive are left out, so they cannot
						// duplicate the "0 - None" entry.
						if (ZalriRix.StringUtilities.MBString.Str_Num_Val(returnValues[1]) > 0)
						{
							schcomb.Items.Add(returnValues[1] + " - " + returnValues[2]);
						}
					}
					SchJob = GlobalConstants.RcpJob;
				}
				// Redraw is held off while the selection changes. DoEvents lets pending messages
				// run first.
				Grid1.Redraw = false;
				Application.DoEvents();
				// Matches on numbers, not text. The value Str_Num_Val gives for each item is
				// compared with that of RcpPhs, and the first match is selected. If nothing
				// matches, the current selection is left as it was.
				for (int I = 0; I <= schcomb.Items.Count - 1; I++)
				{
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(schcomb.Items[I].ToString()) == ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.RcpPhs))
					{
						schcomb.SelectedIndex = I;
						break;
					}
				}
				// DlgOpt == 1 is consumed here (reset to 0). It pins the form to the loaded job
				// and phase by disabling the phase combo and both New and Recall, on the toolbar
				// and in the menu.
				if (GlobalConstants.DlgOpt == 1)
				{
					GlobalConstants.DlgOpt = 0;
					schcomb.Enabled = false;
					mbToolBar1.SetCommandButtonEnablement("btnNew", false);
					mbToolBar1.SetCommandButtonEnablement("btnRecall", false);
					Mnu_New.Enabled = false;
					Mnu_Recall.Enabled = false;
				}
				Grid1.Redraw = true;
			}
			GlobalConstants.RcpJob = "";
			GlobalConstants.RcpPhs = "";
		}

		/// <summary>
		/// Rebuilds _taskColors from scratch on each call, keyed by tsktyp.recnum; a repeated key
		/// keeps the last row read.
		/// </summary>
		public void GetTaskColors()
		{
			_taskColors = new Dictionary<int, Color>();
			string strSelect = "recnum,tskclr";

			string strSQL = "Select " + strSelect + " from tsktyp order by recnum";

			var returnValues = new string[3];
			var rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strSQL);

			List<string> lstRowData = rowData.GetFieldData();

			foreach (string row in lstRowData)
			{
				returnValues = row.ConvertToStringArray();
				// tskclr is split on '|' into ARGB parts. Any result that is not a known color is
				// replaced with blue before storing.
				Color color = returnValues[2].ToColorFromARGB('|');
				if (!color.IsKnownColor)
				{
					color = Color.Blue;
				}
				_taskColors[(int)returnValues[1].Str_Num_Val()] = color;
			}
		}

		/// <summary>
		/// Toggles selectedDate for one grid row. Rows above 0 use the parallel exception arrays,
		/// keyed by the task number in column 1. Row 0 uses the space-separated
		/// rowZeroExceptionDates string. TskNbr is left holding the task used (0 for row 0).
		/// </summary>
		public void ToggleDateOnOrOff(int row, int selectedDate)
		{
			if (row > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				TskNbr = double.Parse(Grid1.get_TextMatrix(row, 1));
				// Searches exceptionDays for the date starting at index 1, with a return of 0
				// meaning not found. The loop then keeps searching past each hit whose owning task
				// differs, until it finds this task's entry or runs out.
				var elementIndex = MBNumber.Sch_Num_Lng(1, exceptionDays, selectedDate, exceptionDays.GetUpperBound(0));
				if (elementIndex > 0)
				{
					// loop through task's with exceptionDays until we find match or end of exceptionDays
					while (tasksWithExcepDays[elementIndex] != TskNbr)
					{
						elementIndex = MBNumber.Sch_Num_Lng(elementIndex + 1, exceptionDays, selectedDate, exceptionDays.GetUpperBound(0));
						if (elementIndex == 0)
						{
							break;
						}
					}
				}

				// A found entry is turned off by zeroing its date rather than removing it, so
				// indexes stay aligned and the arrays never shrink.
				if (elementIndex > 0)
				{
					// turn off because date already exists
					exceptionDays[elementIndex] = 0;
				}
				else
				{
					// add because it's not there now
					Array.Resize(ref tasksWithExcepDays, tasksWithExcepDays.GetUpperBound(0) + 2);
					// Both arrays grow by one element, and the new pair is written at the new
					// upper bound. Example: an upper bound of 3 becomes a length of 5, so the new
					// entry goes at index 4.
					Array.Resize(ref exceptionDays, exceptionDays.GetUpperBound(0) + 2);
					tasksWithExcepDays[tasksWithExcepDays.GetUpperBound(0)] = TskNbr;
					exceptionDays[tasksWithExcepDays.GetUpperBound(0)] = selectedDate;
				}
			}
			else
			{
				// row 0 display dates on gantt chart are kept in rowZeroExceptionDates instead of the arrays
				TskNbr = 0;
				// A space is appended before the search so the last date also matches "date ".
				// Example: "45000 45001 " toggling 45000 finds it and becomes "  45001 "; toggling
				// 45002 instead appends "45002 ".
				if ((rowZeroExceptionDates + " ").IndexOf(selectedDate.ToString() + " ") == -1)
				{
					// add dates to row 0
					rowZeroExceptionDates = rowZeroExceptionDates + selectedDate.ToString() + " ";
				}
				else
				{
					// remove dates from row 0
					rowZeroExceptionDates = rowZeroExceptionDates.Replace(selectedDate.ToString(), " ");
				}
			}
		}

		/// <summary>
		/// Writes the predecessors shown in Grid2[GrdShw] back into the predecessor arrays for the
		/// task whose number is read from lbl_grid. It always returns -1.
		/// </summary>
		public int Chg_Prd()
		{
			// Saving Grid Data, Predecessors
			int numberOfPreds = 0;
			string strArrayCounterStr = string.Empty;
			string jobAsString = string.Empty;
			string phaseAsString = string.Empty;
			string Task = string.Empty;
			string taskLine = lbl_grid.Text;
			// The task number is the piece Str_Nxt_Str picks at position 2 from the label text,
			// using a space separator. A non-positive result skips all the work.
			TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref taskLine, " "));

			if (TskNbr > 0)
			{
				// LOCATE THE ASSOCIATED TASK ROWS.
				Cursor.Current = Cursors.WaitCursor;
				// Gathers every slot index whose TskNum equals this task into a tab-separated
				// queue. Example: slots 3 and 9 give "3\t9\t".
				numberOfPreds = MBNumber.Sch_Num_Dbl(1, TskNum, TskNbr, TskNum.GetUpperBound(0));
				while (numberOfPreds > 0)
				{
					strArrayCounterStr = strArrayCounterStr + numberOfPreds + '\t';
					numberOfPreds = MBNumber.Sch_Num_Dbl(numberOfPreds + 1, TskNum, TskNbr, TskNum.GetUpperBound(0));
				}
				// LOAD THE PREDECESSORS FROM
				// THE GRID2 DISPLAY.
				for (int I = 1; I <= Grid2[GrdShw].Fnd_Lst(); I++)
				{
					if (strArrayCounterStr?.Length > 0)
					{
						// IN THE LIST OF CURRENT PREDS.
						numberOfPreds = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
					}
					else
					{
						// ELSE NEED TO ADD A NEW PRED.
						Add_Pred_Ary();
						// A new slot is the upper bound of TskNum after Add_Pred_Ary has run.
						numberOfPreds = TskNum.GetUpperBound(0);
					}
					// LOAD THE TASK VIEW.
					TskNum[numberOfPreds] = TskNbr;
					PrdJob[numberOfPreds] = Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Job_Number);
					PrdPhs[numberOfPreds] = Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Phase);
					PrdNum[numberOfPreds] = (double)Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Task_Number).Str_Num_Val();
					int predecessorRelation = (int)Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Relation).Str_Num_Val();
					// Only relation codes 1 to 4 are stored. Any other value leaves RelTyp at
					// whatever the slot held before, which for a reused slot is the old relation.
					if (predecessorRelation >= 1 && predecessorRelation <= 4)
					{
						RelTyp[numberOfPreds] = predecessorRelation;
					}
					LedLag[numberOfPreds] = (int)Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Leadlag).Str_Num_Val();
					PrdNte[numberOfPreds] = Grid2[GrdShw].get_TextMatrix(I, (int)clmPredecessors.Note);
					// Name and dates are reset first so a predecessor that cannot be found ends up
					// with an empty name and dates of 0.
					PrdDsc[numberOfPreds] = "";
					PrdSrt[numberOfPreds] = 0;
					PrdEnd[numberOfPreds] = 0;
					// A predecessor is looked up in Grid1 when Ths_Job_Phs returns nonzero, and
					// from the schlin table otherwise. In Grid1 the first row with a matching task
					// number supplies the name and the non-empty start and finish dates.
					if (Ths_Job_Phs(PrdJob[numberOfPreds], PrdPhs[numberOfPreds]) != 0)
					{
						// LOAD TASK DESC FROM THE MIRROR IMAGE.
						for (int K = 1; K <= Grid1.Rows - 1; K++)
						{
							if (Grid1.get_TextMatrix(K, (int)clmTask.Task_Number).Str_Num_Val() == (decimal)PrdNum[numberOfPreds])
							{
								PrdDsc[numberOfPreds] = Grid1.get_TextMatrix(K, (int)clmTask.Name);
								if (Grid1.get_TextMatrix(K, (int)clmTask.Start).Length > 0)
								{
									PrdSrt[numberOfPreds] = Grid1.get_TextMatrix(K, (int)clmTask.Start).Date2Num();
								}
								if (Grid1.get_TextMatrix(K, (int)clmTask.Finish).Length > 0)
								{
									PrdEnd[numberOfPreds] = Grid1.get_TextMatrix(K, (int)clmTask.Finish).Date2Num();
								}
								break;
							}
						}
					}
					else
					{
						// FIND THE TASK DESCRIPTION.
						jobAsString = PrdJob[numberOfPreds].Str_Num_Val().ToString();
						phaseAsString = PrdPhs[numberOfPreds].Str_Num_Val().ToString();
						string sqlExpression = "select tsknme,strdte,findte from schlin where recnum = " + jobAsString + " and phsnum = " + phaseAsString + " and tsknum = " + PrdNum[numberOfPreds];
						string[] returnValues = new string[4];
						RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlExpression, _skipJobSecurity);
						List<string> lstRowData = rowData.GetFieldData();

						if (lstRowData.Count > 0)
						{
							// Only the first returned row is used; tsknme, strdte and findte
							// arrive at indexes 1, 2 and 3.
							returnValues = lstRowData[0].ConvertToStringArray();
							PrdDsc[numberOfPreds] = returnValues[1];
							if (returnValues[2].Length > 0)
							{
								PrdSrt[numberOfPreds] = returnValues[2].Date2Num();
							}
							if (returnValues[3].Length > 0)
							{
								PrdEnd[numberOfPreds] = returnValues[3].Date2Num();
							}
						}
					}
				}
				// REMOVE ANY OLD PREDS THAT ARE NO LONGER IN THE LIST.
				while (strArrayCounterStr.Length > 0)
				{
					numberOfPreds = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
					TskNum[numberOfPreds] = 0;
				}
				Cursor.Current = Cursors.Default;
			}
			return -1;
		}

		/// <summary>
		/// Same slot-reuse scheme as Chg_Prd, for employees. Rows with an empty employee number are
		/// skipped and use up no slot. New slots are made by growing the five employee arrays
		/// together so their indexes stay aligned. It always returns -1.
		/// </summary>
		public int Chg_Emp()
		{
			int numberOfEmployees = 0;
			string strArrayCounterStr = string.Empty;
			// The wait cursor is set before the task-number check and reset at the end on both
			// paths.
			Cursor.Current = Cursors.WaitCursor;

			string taskLine = lbl_grid.Text;
			TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref taskLine, " "));

			if (TskNbr > 0)
			{
				numberOfEmployees = MBNumber.Sch_Num_Dbl(1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
				while (numberOfEmployees > 0)
				{
					strArrayCounterStr = strArrayCounterStr + numberOfEmployees + '\t';
					numberOfEmployees = MBNumber.Sch_Num_Dbl(numberOfEmployees + 1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
				}
				for (int I = 1; I <= Grid2[GrdShw].Fnd_Lst(); I++)
				{
					if (Grid2[GrdShw].get_TextMatrix(I, (int)clmEmployee.Employee_Number).Length > 0)
					{
						if (strArrayCounterStr?.Length > 0)
						{
							numberOfEmployees = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
						}
						else
						{
							Array.Resize(ref EmpTsk, EmpTsk.GetUpperBound(0) + 2);
							Array.Resize(ref TskEmp, TskEmp.GetUpperBound(0) + 2);
							Array.Resize(ref EmpStr, EmpStr.GetUpperBound(0) + 2);
							Array.Resize(ref EmpEnd, EmpEnd.GetUpperBound(0) + 2);
							Array.Resize(ref EmpNte, EmpNte.GetUpperBound(0) + 2);
							numberOfEmployees = EmpTsk.GetUpperBound(0);
						}
						EmpTsk[numberOfEmployees] = TskNbr;
						TskEmp[numberOfEmployees] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEmployee.Employee_Number);
						EmpStr[numberOfEmployees] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEmployee.Start);
						EmpEnd[numberOfEmployees] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEmployee.Finish);
						EmpNte[numberOfEmployees] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEmployee.Note);
					}
				}
				// Employee slots left in the queue are released by zeroing EmpTsk.
				while (strArrayCounterStr.Length > 0)
				{
					numberOfEmployees = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
					EmpTsk[numberOfEmployees] = 0;
				}
			}
			Cursor.Current = Cursors.Default;
			return -1;
		}

		/// <summary>
		/// Equipment counterpart of Chg_Emp: rows without an equipment number are skipped, the five
		/// Eqp arrays grow in step, and leftover slots get EqpTsk set to 0. It always returns -1.
		/// </summary>
		public int Chg_Eqp()
		{
			int numberOfEquipment = 0;
			string strArrayCounterStr = string.Empty;
			Cursor.Current = Cursors.WaitCursor;
			string taskLine = lbl_grid.Text;
			TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref taskLine, " "));

			if (TskNbr > 0)
			{
				numberOfEquipment = MBNumber.Sch_Num_Dbl(1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
				while (numberOfEquipment > 0)
				{
					strArrayCounterStr = strArrayCounterStr + numberOfEquipment + '\t';
					numberOfEquipment = MBNumber.Sch_Num_Dbl(numberOfEquipment + 1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
				}
				for (int I = 1; I <= Grid2[GrdShw].Fnd_Lst(); I++)
				{
					if (Grid2[GrdShw].get_TextMatrix(I, (int)clmEquipment.Equipment_Number).Length > 0)
					{
						if (strArrayCounterStr?.Length > 0)
						{
							numberOfEquipment = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
						}
						else
						{
							Array.Resize(ref EqpTsk, EqpTsk.GetUpperBound(0) + 2);
							Array.Resize(ref TskEqp, TskEqp.GetUpperBound(0) + 2);
							Array.Resize(ref EqpStr, EqpStr.GetUpperBound(0) + 2);
							Array.Resize(ref EqpEnd, EqpEnd.GetUpperBound(0) + 2);
							Array.Resize(ref EqpNte, EqpNte.GetUpperBound(0) + 2);
							numberOfEquipment = EqpTsk.GetUpperBound(0);
						}
						EqpTsk[numberOfEquipment] = TskNbr;
						TskEqp[numberOfEquipment] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEquipment.Equipment_Number);
						EqpStr[numberOfEquipment] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEquipment.Start);
						EqpEnd[numberOfEquipment] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEquipment.Finish);
						EqpNte[numberOfEquipment] = Grid2[GrdShw].get_TextMatrix(I, (int)clmEquipment.Note);
					}
				}
				while (strArrayCounterStr.Length > 0)
				{
					numberOfEquipment = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
					EqpTsk[numberOfEquipment] = 0;
				}
			}
			Cursor.Current = Cursors.Default;
			return -1;
		}

		/// <summary>
		/// Subcontractor counterpart of Chg_Emp: rows without a subcontractor number are skipped,
		/// the five Sub arrays grow together, and unused slots are freed by zeroing SubTsk. It
		/// always returns -1.
		/// </summary>
		public int Chg_Sub()
		{
			int numberOfSubs = 0;
			string strArrayCounterStr = string.Empty;
			Cursor.Current = Cursors.WaitCursor;

			string taskLine = lbl_grid.Text;
			TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref taskLine, " "));

			if (TskNbr > 0)
			{
				numberOfSubs = MBNumber.Sch_Num_Dbl(1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
				while (numberOfSubs > 0)
				{
					strArrayCounterStr = strArrayCounterStr + numberOfSubs + '\t';
					numberOfSubs = MBNumber.Sch_Num_Dbl(numberOfSubs + 1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
				}
				for (int I = 1; I <= Grid2[GrdShw].Fnd_Lst(); I++)
				{
					if (Grid2[GrdShw].get_TextMatrix(I, (int)clmSubcontractor.Subcontractor_Number).Length > 0)
					{
						if (strArrayCounterStr?.Length > 0)
						{
							numberOfSubs = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
						}
						else
						{
							Array.Resize(ref SubTsk, SubTsk.GetUpperBound(0) + 2);
							Array.Resize(ref TskSub, TskSub.GetUpperBound(0) + 2);
							Array.Resize(ref SubStr, SubStr.GetUpperBound(0) + 2);
							Array.Resize(ref SubEnd, SubEnd.GetUpperBound(0) + 2);
							Array.Resize(ref SubNte, SubNte.GetUpperBound(0) + 2);
							numberOfSubs = SubTsk.GetUpperBound(0);
						}
						SubTsk[numberOfSubs] = TskNbr;
						TskSub[numberOfSubs] = Grid2[GrdShw].get_TextMatrix(I, (int)clmSubcontractor.Subcontractor_Number);
						SubStr[numberOfSubs] = Grid2[GrdShw].get_TextMatrix(I, (int)clmSubcontractor.Start);
						SubEnd[numberOfSubs] = Grid2[GrdShw].get_TextMatrix(I, (int)clmSubcontractor.Finish);
						SubNte[numberOfSubs] = Grid2[GrdShw].get_TextMatrix(I, (int)clmSubcontractor.Note);
					}
				}
				while (strArrayCounterStr.Length > 0)
				{
					numberOfSubs = (int)ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strArrayCounterStr, "\t").Str_Num_Val();
					SubTsk[numberOfSubs] = 0;
				}
			}
			Cursor.Current = Cursors.Default;
			return -1;
		}

		#endregion Methods
	}
}
