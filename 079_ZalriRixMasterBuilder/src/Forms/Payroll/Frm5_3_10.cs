/*
 * Edits the pay type records of the "paytyp" table in one grid, with the hidden Text2 box acting
 * as the in-cell editor. Load reads the rows together with each row's _idnum and keeps a snapshot
 * of each row's accrual flag keyed by that id. Grid and editor events go to GridManager, which
 * adds to the shared Changes counter. Save runs permission, text, grid and reference checks, then
 * the pay type rules, and writes the grid in one transaction. Exit, closing and the security view
 * each offer to save first and treat a nonzero Changes afterwards as a failed save.
 */
#region Usings

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.SupportUtilities.DatabaseSupport;
using ZalriRix.SupportUtilities.DateSupport;
using ZalriRix.SupportUtilities.FilesSupport;
using ZalriRix.SupportUtilities.FinancialSystemsSupport;
using ZalriRix.SupportUtilities.InputValidationSupport;
using ZalriRix.SupportUtilities.MathSupport;
using ZalriRix.SupportUtilities.StringUtility;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using Sage.BankingCloud.Client.Model;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
#endregion

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
  internal class Frm5_3_10 : VbxForm
  {
    private string EmpNumber = "";
    private string formBasicCaption = "";
    /// <summary>
    /// Count of unsaved edits, passed by ref into GridManager handlers; zero means nothing to save,
    /// and Save resets it only after a committed transaction.
    /// </summary>
    private int Changes;
    /// <summary>
    /// Table name, set in Load and passed to the load, reference-check and save helpers.
    /// </summary>
    private string ThsFle = "";
    /// <summary>
    /// Passed by ref to the mouse-down helpers and later read by Grd_Pop_Fcs, so a popup command
    /// knows where focus was when the menu opened.
    /// </summary>
    private bool TextPop;
    /// <summary>
    /// Note that we explicitly identify control indices, where possible, in order to make porting code easier.
    /// In the VB6 form, GridColumn.RecordNumber is 1, GridColumn.TypeName is 2, GridColumn.ShortName is 3, GridColumn.AbbreviatedName is 4, etc.
    /// </summary>
    public enum GridColumn
    {
      RecordNumber = 1,
      TypeName,
      ShortName,
      AbbreviatedName,
      SystemPayType,
      IsDefaultForSystemPayType,
      /// <summary>
      /// Values continue in order, so SystemPayType is 5, IsDefaultForSystemPayType is 6 and
      /// IsSubjectToTimeOffAccrual is 7.
      /// </summary>
      IsSubjectToTimeOffAccrual
    }

    /// <summary>
    /// Permission code checked by Sec_Msg before saving; set to PmSave in Load.
    /// </summary>
    private int FrmSave;
    private ContextMenuStrip popup = new ContextMenuStrip();
    /// <summary>
    /// Grid column that holds the hidden _idnum; an empty value there marks a row not yet saved.
    /// </summary>
    int _idNumColumn;
    /// <summary>
    /// Accrual flag per _idnum as loaded; Save compares each row against it so existing pay types
    /// cannot change the flag.
    /// </summary>
    Dictionary<string, string> existingTypeSubjectToTimeOffAccrual = new Dictionary<string, string>();
    /// <summary>
    /// Set only while the security toggle runs a save, so that Save does not close the form
    /// afterwards.
    /// </summary>
    bool isSavingFromViewSecurity = false;
    /// <summary>
    /// True while InitializeComponent runs, so Resize does nothing before Btn_Gtx[1] is assigned.
    /// </summary>
    private bool isInitializingComponent;

    #region Default Instance

    /// <summary>
    /// Lazily created shared instance returned by DefInstance; the flag below lets the constructor
    /// register itself while DefInstance is creating it.
    /// </summary>
    static Frm5_3_10 m_vb6FormDefInstance;
    static bool m_InitializingDefInstance;

    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.ToolTip ToolTip1;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
    public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
    public System.Windows.Forms.ToolStripMenuItem Mnu_File;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
    private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
    public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
    public System.Windows.Forms.MenuStrip MainMenu1;
    public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
    private System.Windows.Forms.Button _Btn_Gtx_1;
    public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
    public System.Windows.Forms.StatusStrip StatusBar1;
    private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
    public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
    private System.Windows.Forms.ToolStripMenuItem Mnu_View;
    private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
    private System.Windows.Forms.Panel panel2;
    public System.Windows.Forms.Label Label2;

    public Button[] Btn_Wnd = new Button[1];
    public Button[] Btn_Gtx = new Button[2];
    public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
    public VbxTextBox[] Text1 = new VbxTextBox[4];

    #endregion 

    /// <summary>
    /// Keeps only the Save button on the toolbar and routes every remaining button click to
    /// Btn_Cmd_Click.
    /// </summary>
    private void ConfigureToolBar()
    {
      mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave" });
      foreach (ToolStripItem toolStripItem in mbToolBar1.toolStrip_CommandButtons.Items)
      {
        if (toolStripItem is ToolStripButton)
        {
          toolStripItem.Click += Btn_Cmd_Click;
        }
      }
    }

    /// <summary>
    /// Dispatches on the button's Name; only "btnSave" does anything, and it runs the same path as
    /// File &gt; Save.
    /// </summary>
    private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
    {
      string toolStripButtonName = ((ToolStripButton)eventSender).Name;

      switch (toolStripButtonName)
      {
        case "btnSave":
          {
            Mnu_Save_Click(Mnu_Save, eventArgs);
            break;
          }
        default:
          break;
      }
    }

    private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
    {
      // Clears any lookup query left by another window before opening the lookup for the current
      // cell.
      GlobalConstants.WndSql = "";
      GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
    }

    private void Frm5_3_10_Load(Object eventSender, EventArgs eventArgs)
    {
      Grid1.Redraw = false;
      ThsFle = "paytyp";

      this.formBasicCaption = this.Text;

      ConfigureToolBar();

      // Runs the shared form load first, so the grid and status bar have their final positions
      // before the grid height is worked out from them.
      FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
      // Stretches the grid down to the status bar, leaving an 8-pixel gap scaled by the DPI
      // factor.
      Grid1.Height = StatusBar1.Top - Grid1.Top - (int)(8 * GlobalConstants.dpiFactor);

      FrmSave = GlobalConstants.PmSave;
      // Users who are not supervisors lose the View menu, so they can never turn on the security
      // view.
      if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
      {
        MainMenu1.Items.RemoveByKey("Mnu_View");
      }

      string sqlCommand = DBFunctions.Dbs_Mak_Qry("paytyp");
      // Lowercases the generated query and adds paytyp._idnum to its select list, so each row also
      // carries its record id for the checks that follow.
      sqlCommand = sqlCommand.ToLower().Replace(" from paytyp", ",paytyp._idnum From paytyp");
      Grid1.set_ColAlignment((int)GridColumn.SystemPayType, 0);
      // A SystemPayType column wider than 40 is set to 85; narrower widths are kept.
      if (Grid1.get_ColWidth((int)GridColumn.SystemPayType) > 40)
      {
        Grid1.set_ColWidth((int)GridColumn.SystemPayType, 85);
      }
      using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        DBFunctions.ReadGrid(connection, sqlCommand, Convert.ToString(Grid1.Tag), Grid1, Text2);
      }

      // Sizes the grid columns once, and only if row 1 has any text, which means at least one
      // record was loaded.
      for (int count = 1; count <= Grid1.Cols - 1; count++)
      {
        if (Grid1.get_TextMatrix(1, count) != "")
        {
          GridManager.Grd_Sze(Grid1, 0, 0);
          break;
        }
      }

      _idNumColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString(), "_idnum", ",");

      int grdLstNum = GridManager.Fnd_Lst(Grid1);
      for (int row = 1; row <= grdLstNum; row++)
      {
        // Dictionary.Add throws if two loaded rows have the same _idnum value.
        existingTypeSubjectToTimeOffAccrual.Add(Grid1.get_TextMatrix(row, _idNumColumn), Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToTimeOffAccrual));
      }

      ResizeFormToGrid();

      Grid1.Redraw = true;

      // Runs the cell-change logic once so the editor and property resets match the starting cell;
      // Redraw is already true here, so that logic is not skipped.
      if (eventArgs != null)
      {
        Grid1_RowColChange(Grid1, eventArgs);
      }
      Grid1.Redraw = true;
      // Clears any changes counted by events raised while loading, so a freshly opened form has
      // nothing to save.
      Changes = 0;
      StatusBar1.Items[1].Text = string.Empty;

      WindowState = FormManager.GetDefaultWindowState(this);
    }

    private void Frm5_3_10_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
    {
      // Only closes started by the user, Windows shutdown or Task Manager ask about unsaved
      // changes; programmatic closes go straight through.
      switch (eventArgs.CloseReason)
      {
        case CloseReason.WindowsShutDown:
        case CloseReason.UserClosing:
        case CloseReason.TaskManagerClosing:
          int Cancel = FormManager.Frm_Ext_Msg(Changes);
          if (Cancel == (int)DialogResult.Cancel)
          {
            eventArgs.Cancel = true;
          }
          else if (Cancel == (int)DialogResult.Yes)
          {
            Mnu_Save_Click(Mnu_Save, eventArgs);
            // A nonzero Changes after Save means the save was refused or failed, so the window
            // stays open.
            if (Changes != 0)
            {
              eventArgs.Cancel = true;
            }
          }
          break;
      }
    }

    private void Frm5_3_10_Resize(Object eventSender, EventArgs eventArgs)
    {
      // Resize can fire from InitializeComponent before Btn_Gtx[1] exists.
      if (isInitializingComponent)
      {
        return;
      }

      Grid1.Redraw = false;
      GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
      // With a default text set, a current cell that is not fully visible gets its TextOffset
      // reset to 0.
      if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
      {
        if (Grid1.RowIsFullyVisible == false || Grid1.ColIsFullyVisible == false)
        {
          Grid1.TextOffset = 0;
        }
      }
      Grid1.Redraw = true;
      this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }

    private void Frm5_3_10_Closed(Object eventSender, EventArgs eventArgs)
    {
      // Releases the popup menu and clears the global lookup state before the shared unload.
      popup.Dispose();
      GlobalConstants.WndSql = "";
      GlobalConstants.WndSrc = 0;
      FormManager.Frm_Unl_Glb(this);
    }

    /// <summary>
    /// Fits the form to the grid, limited to the screen's working area. Width is the frame overhead
    /// plus all column widths, the scroll bar width and 30 scaled pixels; for example, 16 + 600 +
    /// 17 + 30 = 663 at a DPI factor of 1.
    /// </summary>
    private void ResizeFormToGrid()
    {
      int TmpScrl = 0;

      Rectangle CurScr = default;
      CurScr = Screen.GetWorkingArea(this);

      int TmpWid = 0;
      for (int Coun = 0; Coun <= Grid1.Cols - 1; Coun++)
      {
        TmpWid = TmpWid + Grid1.get_ColWidth(Coun);
      }

      this.Width = (this.Width - this.ClientRectangle.Width) + TmpWid + Grid1.ScrollWidth + (int)(30 * GlobalConstants.dpiFactor);
      if (this.Left + this.Width > CurScr.Width)
      {
        this.Left = 0;
      }
      if (this.Width > CurScr.Width)
      {
        this.Width = CurScr.Width;
        // The width was clipped, so a horizontal scroll bar will show and the height below makes
        // room for it.
        TmpScrl = 1;
      }

      int tmpHeight = 0;
      // Height of every row, header included, using row 1's height, plus 4 scaled pixels.
      tmpHeight = (Grid1.Rows) * Grid1.get_RowHeight(1) + (int)(4 * GlobalConstants.dpiFactor);


      this.Height = (this.Height - this.ClientRectangle.Height) + tmpHeight + Grid1.ScrollWidth * TmpScrl + Grid1.Top + StatusBar1.Height + (int)(16 * GlobalConstants.dpiFactor);
      if (this.Top + this.Height > CurScr.Height)
      {
        this.Top = 0;
      }
      if (this.Height > CurScr.Height)
      {
        this.Height = CurScr.Height;
      }

      // Gives back the room kept for the vertical scroll bar when none is shown.
      if (Grid1.VScrollVisible == false && this.Width < CurScr.Width)
      {
        this.Width = this.Width - Grid1.ScrollWidth;
      }

      // When the grid needs the whole screen, fixed normal bounds are set before maximizing, so
      // restoring the window gives a 577 by 358 window at (50, 60).
      if (this.Width == CurScr.Width && this.Height == CurScr.Height)
      {
        this.Top = (int)60F;
        this.Left = (int)50F;
        this.Height = (int)358F;
        this.Width = (int)577F;
        this.WindowState = FormWindowState.Maximized;
      }

      FormManager.Frm_Set_MinimumFormSize(this);
    }

    private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
    }

    private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
    {
      bool Cancel = false;
      // Sorts on the clicked column, then clears any multi-cell selection, which no longer matches
      // the reordered rows.
      GridManager.Grd_Srt(Grid1, false, ref Cancel);
      this.Grid1.ClearMultiSelect();
      this.Grid1.RepaintCurrentRowAndColumnHeaderCells();
    }

    private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Dbc(Grid1, Text2);
    }

    private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Gfc(Grid1);
    }

    private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
    {
      int Cancel = 0;

      GridManager.Grd_Dwn(ref Cancel, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], GridManager.FindJobAndPhase(Grid1, Text2, "emptme.jobnum", "emptme.phsnum"), null, null);

      // Key movement changes the current cell, so the security indicator is updated to match.
      if (IsShowingSecurity)
      {
        FormManager.UpdateSecurityIndicator(Grid1);
      }
    }

    private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
    {
      GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
    }

    private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
    {
      this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
    }

    private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
    {
      GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
    }

    private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
    {
      int KeyAscii = 0;
      // Escape is swallowed (KeyChar set to 0) and handled as File > Exit, which may ask to save.
      if (eventArgs.KeyChar == (char)Keys.Escape)
      {
        eventArgs.KeyChar = (char)0;
        EventArgs mnu_ExitEventArgs = new EventArgs();
        Mnu_Exit_Click(Mnu_Exit, mnu_ExitEventArgs);
        return;
      }
      KeyAscii = eventArgs.KeyChar;
      // Grd_Prs gets only a copy of the key code, so anything it does to KeyAscii never reaches
      // the event.
      GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
    }

    private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Lvc(Grid1);
    }

    private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
    }


    private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
      // Skipped while Redraw is false, as during Load's bulk fill.
      if (Grid1.Redraw)
      {
        // A record's natural key cannot be edited in place, so the editor properties are reset for
        // that cell.
        if (GridManager.IsEditingExistingLineNaturalKey(Grid1, (int)Frm5_3_10.GridColumn.RecordNumber, _idNumColumn))
        {
          GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
        }

        // A row with an _idnum is already saved, and Save refuses any change to its accrual flag,
        // so that cell is reset as well.
        if (Grid1.Col == (int)GridColumn.IsSubjectToTimeOffAccrual && Grid1.get_TextMatrix(Grid1.Row, _idNumColumn) != "")
        {
          GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
        }
        if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
        {
          if (Grid1.RowIsFullyVisible == false || Grid1.ColIsFullyVisible == false)
          {
            Grid1.TextOffset = 0;
          }
        }
      }
    }

    public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
    {
      using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
      {
        helpManager.ShowHelp(this.HelpContextID);
      }
    }
    public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
    {
      // Frm_Ext_Msg returns a DialogResult as an int: Cancel keeps the form open, Yes saves first,
      // and any other answer closes without saving.
      int Cancel = FormManager.Frm_Ext_Msg(Changes);

      switch (Cancel)
      {
        case (int)DialogResult.Cancel:
          return;
        case (int)DialogResult.Yes:
          Mnu_Save_Click(Mnu_Save, eventArgs);
          // The save was refused or failed, so the form stays open.
          if (Changes != 0)
          {
            return;
          }
          break;
      }

      Close();
    }

    public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
    {
      Grid1.Refresh();
      int Index = 0;

      // Item 0 is "Display Lookup Window"; any other index goes to Grd_Btn as a grid command.
      Index = Array.IndexOf(Mnu_Pop, eventSender);

      if (Index == 0)
      {
        GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
      }
      else
      {
        GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
      }

      // Returns focus to the grid or editor according to TextPop, which the mouse-down handlers
      // set.
      GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
    }

    public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
    {
      // When Sec_Msg returns true for the current user and FrmSave, nothing is saved and Changes
      // keeps its value.
      if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
      {
        return;
      }

      if (Changes != 0)
      {
        Cursor.Current = Cursors.WaitCursor;
        // Each gate must pass in turn: text check nonzero, grid validation zero, and no deleted
        // row that other data still refers to.
        if (FormManager.Frm_Vfy_Txt(this, 0M) != 0)
        {
          if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) == 0)
          {
            if (!GridManager.GridHasDeleteReferences(Grid1, ThsFle, new Dictionary<string, string>()))
            {
              // Maps each system pay type to the first row marked YES as its default. If rows 2
              // and 5 both say YES for type 1, row 2 is recorded and row 5 stops the save.
              var defaultPayTypes = new Dictionary<int, int>();
              var grdLstNum = GridManager.Fnd_Lst(Grid1);
              for (int row = 1; row <= grdLstNum; row++)
              {
                int systemPayType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.SystemPayType));
                if (Grid1.get_TextMatrix(row, (int)GridColumn.IsDefaultForSystemPayType).ToUpper() == "YES")
                {
                  if (defaultPayTypes.ContainsKey(systemPayType))
                  {
                    Cursor.Current = Cursors.Default;
                    MBMessageBox.mbMsgBox("Unable to save. You can set only one pay type as the Default System Pay Type for each System Pay Type. (See line# " + row.ToString() + ".)");

                    Grid1.Row = row;
                    Grid1.Col = (int)GridColumn.IsDefaultForSystemPayType;
                    GridManager.Grd_Mak_Col_Vis(Grid1);
                    Grid1.MakeCellVisible();
                    FormManager.Frm_Set_Fcs(Grid1);
                    return;
                  }
                  else
                  {
                    defaultPayTypes.Add(systemPayType, row);
                  }
                }

                string typeSubjectToTimeOffAccrual = string.Empty;
                // Only rows whose _idnum was loaded are checked; new rows have no snapshot entry
                // and may set the flag freely.
                if (existingTypeSubjectToTimeOffAccrual.TryGetValue(Grid1.get_TextMatrix(row, _idNumColumn), out typeSubjectToTimeOffAccrual)
                  && Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToTimeOffAccrual) != typeSubjectToTimeOffAccrual)
                {
                  Cursor.Current = Cursors.Default;
                  MBMessageBox.mbMsgBox("Unable to save. You cannot change the Subject to Time Off Accrual option for existing pay types. (See line# " + row.ToString() + ".)");

                  Grid1.Row = row;
                  Grid1.Col = (int)GridColumn.IsSubjectToTimeOffAccrual;
                  GridManager.Grd_Mak_Col_Vis(Grid1);
                  Grid1.MakeCellVisible();
                  FormManager.Frm_Set_Fcs(Grid1);
                  return;
                }
              }

              // Keyed by row: a non-default row whose system pay type has no YES row anywhere in
              // the grid. Only the lowest such row is reported, then the save stops.
              var payTypesMissingDefault = new Dictionary<int, int>();
              for (int row = 1; row <= grdLstNum; row++)
              {
                int systemPayType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.SystemPayType));
                if (Grid1.get_TextMatrix(row, (int)GridColumn.IsDefaultForSystemPayType).ToUpper() != "YES" && !defaultPayTypes.ContainsKey(systemPayType))
                {
                  payTypesMissingDefault.Add(row, systemPayType);
                }
              }

              if (payTypesMissingDefault.Count > 0)
              {
                var message = "Unable to save. You need to designate a pay type as the Default System Pay Type for System Pay Type ";

                foreach (var payType in payTypesMissingDefault.OrderBy(key => key.Key))
                {
                  switch (payType.Value)
                  {
                    case 1:
                      message += "1 - Regular";
                      break;
                    case 2:
                      message += "2 - Overtime";
                      break;
                    case 3:
                      message += "3 - Premium";
                      break;
                    case 4:
                      message += "4 - Sick";
                      break;
                    case 5:
                      message += "5 - Vacation";
                      break;
                    case 6:
                      message += "6 - Holiday";
                      break;
                    case 7:
                      message += "7 - Piece Pay";
                      break;
                    case 8:
                      message += "8 - Per Diem";
                      break;
                    case 9:
                      message += "9 - Misc. Pay";
                      break;
                    // A type outside 1 to 9 adds no name, so the message ends at the prompt text.
                    default:
                      break;
                  }

                  Cursor.Current = Cursors.Default;
                  MBMessageBox.mbMsgBox(message);
                  return;
                }
              }

              using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
              {
                try
                {
                  using (Transaction transaction = connection.BeginTransaction())
                  {
                    // The grid is written and committed in one transaction; a SQL error rolls it
                    // back by leaving the using block without commit.
                    DBFunctions.SaveGrid_NoLineNumber(transaction, ThsFle, Grid1, new Dictionary<string, string>(), String.Empty);
                    transaction.Commit();
                  }
                }
                catch (SQLException exc)
                {
                  MessageStrings.ShowSQLErrorMessage(exc.Message);
                  Cursor.Current = Cursors.Default;
                  // Changes stays nonzero here, so Exit, closing and the security toggle all treat
                  // the save as failed.
                  return;
                }
              }

              Changes = 0;

              // A save started by the security toggle leaves the form open; any other successful
              // save closes it.
              if (!isSavingFromViewSecurity)
              {
                Mnu_Exit_Click(Mnu_Exit, eventArgs);
              }
            }
          }
        }
      }
      Cursor.Current = Cursors.Default;
    }

    public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
    {
      // When the in-cell editor is active, undo goes through the grid helper; any other control is
      // sent Ctrl+Z.
      if (ActiveControl.Name.ToUpper() == "TEXT2")
      {
        GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
      }
      else
      {
        //99-0982 Added to fix control undo issues
        SendKeys.Send("^Z");
      }
    }

    private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Tbc(Grid1, Text2);
    }

    private void Text2_Enter(Object eventSender, EventArgs eventArgs)
    {
      GridManager.Grd_Fcs(Grid1, Text2);
    }

    private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
    {
      int KeyCode = (int)eventArgs.KeyCode;
      GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
    }

    private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
    {
      // Grd_Prt may change the key or set it to 0; 0 marks the key handled so it is not typed, and
      // any other value replaces the typed character.
      using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        int KeyAscii = eventArgs.KeyChar;
        GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
        if (KeyAscii == 0)
        {
          eventArgs.Handled = true;
        }
        eventArgs.KeyChar = Convert.ToChar(KeyAscii);
      }
    }

    private void Text2_Leave(Object eventSender, EventArgs eventArgs)
    {
      // Only finishes the grid cell when this form is the active form, compared by caption, so
      // focus moving to another window does not end the edit here.
      if (Form.ActiveForm != null)
      {
        if (this.Text == Form.ActiveForm.Text)
        {
          Grid1_LeaveCell(Grid1, eventArgs);
        }
      }
      GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
      // The editor is always hidden on leaving, after its value has been handed back to the grid.
      Text2.Visible = false;
    }

    private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
    {
      // Turns MouseButtons into a small number: Left (0x100000) gives 1, Right (0x200000) gives 2,
      // Middle (0x400000) gives 4.
      int Button = (int)eventArgs.Button / 0x100000;
      GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
    }

    #region Form Configuration
    /// <summary>
    /// Creates a new instance when none exists or the last one was disposed, and flags it as the
    /// default instance.
    /// </summary>
    public static Frm5_3_10 DefInstance
    {
      get
      {
        if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
        {
          m_InitializingDefInstance = true;
          m_vb6FormDefInstance = new Frm5_3_10();
          m_InitializingDefInstance = false;
          m_vb6FormDefInstance.mHasDefInstance = true;
        }
        return m_vb6FormDefInstance;
      }
      set
      {
        m_vb6FormDefInstance = value;
      }
    }



    public Frm5_3_10()
    {
      // Registers as the default instance only if none exists and either DefInstance is creating
      // this object or this form declares the program's entry point; exceptions from that lookup
      // are ignored.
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
            {
              m_vb6FormDefInstance = this;
            }
          }
          catch
          {
          }
        }
      }

      this.isInitializingComponent = true;
      InitializeComponent();
      this.isInitializingComponent = false;

      // Must come after InitializeComponent, because these arrays point at controls it creates.
      InitializeBtn_Gtx();
      InitializeMnu_Pop();
    }

    //Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool Disposing)
    {
      // The designer container is disposed only on an explicit dispose, not on finalization.
      if (Disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(Disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Frm5_3_10));
      this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this._Btn_Gtx_1 = new System.Windows.Forms.Button();
      this.MainMenu1 = new System.Windows.Forms.MenuStrip();
      this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
      this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
      this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
      this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
      this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
      this.StatusBar1 = new System.Windows.Forms.StatusStrip();
      this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
      this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
      this.panel2 = new System.Windows.Forms.Panel();
      this.Label2 = new System.Windows.Forms.Label();
      this.MainMenu1.SuspendLayout();
      this.StatusBar1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();

      //_Btn_Gtx_1
      this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
      this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
      this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
      this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
      this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
      this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
      this._Btn_Gtx_1.Image = Resources.Lookup;
      this._Btn_Gtx_1.Location = new System.Drawing.Point(341, 195);
      this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
      this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
      this._Btn_Gtx_1.TabIndex = 6;
      this._Btn_Gtx_1.TabStop = false;
      this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
      this._Btn_Gtx_1.UseVisualStyleBackColor = false;
      this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
      //MainMenu1
      this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_File, this.Mnu_Edit, this.Mnu_View, this.Mnu_Help, this.Mnu_PopUp });
      this.MainMenu1.Location = new System.Drawing.Point(0, 0);
      this.MainMenu1.Name = "MainMenu1";
      this.MainMenu1.Size = new System.Drawing.Size(939, 24);
      this.MainMenu1.TabIndex = 8;
      //Mnu_File
      this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Save, this.Mnu_FileSep, this.Mnu_Exit });
      this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_File.Name = "Mnu_File";
      this.Mnu_File.Size = new System.Drawing.Size(37, 20);
      this.Mnu_File.Text = "&File";
      //Mnu_Save
      this.Mnu_Save.Name = "Mnu_Save";
      this.Mnu_Save.ShortcutKeys = (Keys.Control | Keys.S);
      this.Mnu_Save.Size = new System.Drawing.Size(138, 22);
      this.Mnu_Save.Text = "&Save";
      this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
      //Mnu_FileSep
      this.Mnu_FileSep.Name = "Mnu_FileSep";
      this.Mnu_FileSep.Size = new System.Drawing.Size(135, 6);
      //Mnu_Exit
      this.Mnu_Exit.Name = "Mnu_Exit";
      this.Mnu_Exit.Size = new System.Drawing.Size(138, 22);
      this.Mnu_Exit.Text = "E&xit";
      this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
      //Mnu_Edit
      this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Undo });
      this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_Edit.Name = "Mnu_Edit";
      this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
      this.Mnu_Edit.Text = "&Edit";
      //Mnu_Undo
      this.Mnu_Undo.Name = "Mnu_Undo";
      this.Mnu_Undo.ShortcutKeys = (Keys.Control | Keys.Z);
      this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
      this.Mnu_Undo.Text = "&Undo Typing";
      this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
      //Mnu_View
      this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_ViewSecurity });
      this.Mnu_View.Name = "Mnu_View";
      this.Mnu_View.Size = new System.Drawing.Size(44, 20);
      this.Mnu_View.Text = "&View";
      //Mnu_ViewSecurity
      this.Mnu_ViewSecurity.CheckOnClick = true;
      this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
      this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
      this.Mnu_ViewSecurity.Text = "&Security";
      this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
      //Mnu_Help
      this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Context });
      this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_Help.Name = "Mnu_Help";
      this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
      this.Mnu_Help.Text = "&Help";
      //Mnu_Context
      this.Mnu_Context.Name = "Mnu_Context";
      this.Mnu_Context.ShortcutKeys = Keys.F1;
      this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
      this.Mnu_Context.Text = "&About this Window";
      this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
      //Mnu_PopUp
      this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._Mnu_Pop_0 });
      this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_PopUp.Name = "Mnu_PopUp";
      this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
      this.Mnu_PopUp.Text = "Mnu_PopUp";
      this.Mnu_PopUp.Visible = false;
      //_Mnu_Pop_0
      this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
      this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
      this._Mnu_Pop_0.Text = "Display Lookup Window";
      this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
      //Text2
      this.Text2.AcceptsReturn = true;
      this.Text2.BackColor = System.Drawing.SystemColors.Window;
      this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.Text2.DataChanged = true;
      this.Text2.DataField = "";
      this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
      this.Text2.HasChangeHistory = false;
      this.Text2.HasSecurity = false;
      this.Text2.HideCaret = false;
      this.Text2.IsGridTextBox = true;
      this.Text2.KillF7Default = false;
      this.Text2.Location = new System.Drawing.Point(139, 195);
      this.Text2.MaxLength = 0;
      this.Text2.Name = "Text2";
      this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Text2.SelectTextOnEnter = true;
      this.Text2.Size = new System.Drawing.Size(200, 16);
      this.Text2.SuppressMessages = false;
      this.Text2.SuppressSelectOnFocus = false;
      this.Text2.TabIndex = 7;
      this.Text2.Text = "Text2";
      this.Text2.UnderlineColor = System.Drawing.Color.Red;
      this.Text2.Visible = false;
      this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
      this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
      this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
      this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
      this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
      this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);

      //Grid1
      this.Grid1.AllowBigSelection = false;
      this.Grid1.AllowColumnAccessToHiddenRows = false;
      this.Grid1.AllowUserToResizeColumns = true;
      this.Grid1.AllowUserToResizeRows = false;
      this.Grid1.AlternateGridColors = true;
      this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
      this.Grid1.BackColor = System.Drawing.SystemColors.Window;
      this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
      this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
      this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
      this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Grid1.Calendar = false;
      this.Grid1.CellAlignment = 1;
      this.Grid1.CellBackColor = System.Drawing.Color.White;
      this.Grid1.CellFontBold = false;
      this.Grid1.CellFontItalic = false;
      this.Grid1.CellFontName = "Segoe UI";
      this.Grid1.CellFontSize = (float)9.0;
      this.Grid1.CellFontStrikeThrough = false;
      this.Grid1.CellFontUnderline = false;
      this.Grid1.CellFontWidth = (float)9.0;
      this.Grid1.CellForeColor = System.Drawing.Color.Black;
      this.Grid1.CellHeaderPicture = null;
      this.Grid1.CellPicture = null;
      this.Grid1.CellPictureAlignment = 0;
      this.Grid1.Clip = "";
      this.Grid1.Col = 1;
      this.Grid1.Cols = 32;
      this.Grid1.ColSel = 1;
      this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
      this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.Grid1.ColumnHeadersVisible = true;
      this.Grid1.ColumnHeaderText = "";
      this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
      this.Grid1.CtlEnabled = true;
      this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
      this.Grid1.CtlText = "";
      this.Grid1.CurrentCellEnabled = true;
      this.Grid1.CurrentCellHasChangeHistory = false;
      this.Grid1.CurrentCellOverridden = false;
      this.Grid1.CursorDirection = 0;
      this.Grid1.FillRepeat = true;
      this.Grid1.FixedCols = 1;
      this.Grid1.FixedRows = 1;
      this.Grid1.FocusRect = false;
      this.Grid1.FontWidth = (float)9.0;
      this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
      this.Grid1.ForeColorSel = System.Drawing.Color.White;
      this.Grid1.FormatString = "";
      this.Grid1.GridColor = System.Drawing.Color.Silver;
      this.Grid1.GridColorFixed = System.Drawing.Color.Black;
      this.Grid1.GridLinesVisible = true;
      this.Grid1.GridLineWidth = 1;
      this.Grid1.HorisontalGridLinesVisibleOnly = true;
      this.Grid1.IsGridWorkingControl = false;
      this.Grid1.IsShowingChangeHistory = false;
      this.Grid1.KeepLineGuidsWithRowContent = false;
      this.Grid1.KillHighlight = false;
      this.Grid1.LeftCol = 1;
      this.Grid1.Location = new System.Drawing.Point(0, 141);
      this.Grid1.Lookup = false;
      this.Grid1.MaxRows = 5000;
      this.Grid1.MouseIcon = null;
      this.Grid1.Name = "Grid1";
      this.Grid1.NoEditFlag = false;
      this.Grid1.Outlook = false;
      this.Grid1.Picklist = false;
      this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
      this.Grid1.PictureType = 0;
      this.Grid1.Quicklist = false;
      this.Grid1.Redraw = false;
      this.Grid1.Row = 1;
      this.Grid1.RowHeadersVisible = true;
      this.Grid1.RowHeightMin = 0;
      this.Grid1.Rows = 21;
      this.Grid1.RowSel = 1;
      this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.Grid1.ScrollTrack = false;
      this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.Grid1.Shortcut = false;
      this.Grid1.Size = new System.Drawing.Size(939, 268);
      this.Grid1.SortColumn = 0;
      this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
      this.Grid1.SuppressEnterCell = false;
      this.Grid1.SuppressLeaveCell = false;
      this.Grid1.SupressDefault = false;
      this.Grid1.TabIndex = 3;
      this.Grid1.Tag = "paytyp";
      this.Grid1.TextDefault = "";
      this.Grid1.TextDisplay = true;
      this.Grid1.TextOffset = 0;
      this.Grid1.TopRow = 1;
      this.Grid1.UserTag1 = "";
      this.Grid1.WordWrap = false;
      this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
      this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
      this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
      this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
      this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
      this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
      this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
      this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
      this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
      this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
      this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
      this.Grid1.MultiCellSelectionChanged += new UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);

      //StatusBar1
      this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1, this.toolStripStatusLabel_GridSum });
      this.StatusBar1.Location = new System.Drawing.Point(0, 418);
      this.StatusBar1.Name = "StatusBar1";
      this.StatusBar1.Size = new System.Drawing.Size(939, 22);
      this.StatusBar1.SizingGrip = false;
      this.StatusBar1.TabIndex = 54;
      //StatuBar1
      this.StatuBar1.Name = "StatuBar1";
      this.StatuBar1.Size = new System.Drawing.Size(868, 17);
      this.StatuBar1.Spring = true;
      this.StatuBar1.Text = "toolStripStatusLabel1";
      this.StatuBar1.TextAlign = ContentAlignment.MiddleLeft;

      //toolStripStatusLabel_GridSum
      this.toolStripStatusLabel_GridSum.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.toolStripStatusLabel_GridSum.ForeColor = SystemColors.GrayText;
      this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
      this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
      this.toolStripStatusLabel_GridSum.Text = "Grid Sum";

      //mbToolBar1
      this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
      this.mbToolBar1.Name = "mbToolBar1";
      this.mbToolBar1.Size = new System.Drawing.Size(939, 27);
      this.mbToolBar1.TabIndex = 55;
      this.mbToolBar1.TabStop = false;
      //panel2
      this.panel2.Controls.Add(this.Label2);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 51);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(939, 80);
      this.panel2.TabIndex = 56;
      //Label2
      this.Label2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.Label2.BackColor = Color.LemonChiffon;
      this.Label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
      this.Label2.Font = new System.Drawing.Font("Segoe UI", 9.75F);
      this.Label2.ForeColor = System.Drawing.Color.Black;
      this.Label2.Location = new System.Drawing.Point(12, 17);
      this.Label2.Name = "Label2";
      this.Label2.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Label2.Size = new System.Drawing.Size(915, 52);
      this.Label2.TabIndex = 5;
      this.Label2.Text = resources.GetString("Label2.Text");
      this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

      //Form
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(939, 440);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.mbToolBar1);
      this.Controls.Add(this._Btn_Gtx_1);
      this.Controls.Add(this.Text2);
      this.Controls.Add(this.StatusBar1);
      this.Controls.Add(this.Grid1);
      this.Controls.Add(this.MainMenu1);
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.HelpContextID = 5673;
      this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
      this.Location = new System.Drawing.Point(28, 118);
      this.MinimumSize = new System.Drawing.Size(732, 300);
      this.Name = "Frm5_3_10";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Tag = "paytyp";
      this.Text = "5-3-10 Custom Pay Types";
      this.Closed += new System.EventHandler(this.Frm5_3_10_Closed);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm5_3_10_FormClosing);
      this.Load += new System.EventHandler(this.Frm5_3_10_Load);
      this.Shown += new System.EventHandler(this.Frm5_3_10_Shown);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm5_3_10_KeyPress);
      this.Resize += new System.EventHandler(this.Frm5_3_10_Resize);
      this.MainMenu1.ResumeLayout(false);
      this.MainMenu1.PerformLayout();
      this.StatusBar1.ResumeLayout(false);
      this.StatusBar1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region Upgrade Support

    /// <summary>
    /// Index 1 is the only slot filled; every handler uses Btn_Gtx[1].
    /// </summary>
    private void InitializeBtn_Gtx()
    {
      Btn_Gtx[1] = _Btn_Gtx_1;
    }

    /// <summary>
    /// Mnu_Pop_Click finds the clicked item's index in this array.
    /// </summary>
    private void InitializeMnu_Pop()
    {
      Mnu_Pop[0] = _Mnu_Pop_0;
    }

    #endregion

    private void Frm5_3_10_Shown(object sender, EventArgs e)
    {
      // Recomputes the title once the real width is known, as Resize does later.
      this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }

    private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
    {
      // CheckOnClick has already toggled Checked, so it holds the state being requested.
      if (Mnu_ViewSecurity.Checked)
      {
        if (Changes != 0)
        {
          char diamond = Convert.ToChar(8226);
          string message = "This grid contains unsaved changes. You must save your changes before viewing security.\n\n" +
            "   " + diamond + " Click Yes to save your changes.\n" +
            "   " + diamond + " Click No to continue without viewing security.";

          DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, (int)MessageBoxButtons.YesNo);
          if (result == DialogResult.Yes)
          {
            isSavingFromViewSecurity = true;
            // The flag keeps Save from closing the form; if changes remain afterwards, the save
            // failed and the toggle is undone.
            Mnu_Save.PerformClick();
            isSavingFromViewSecurity = false;

            if (Changes != 0)
            {
              Mnu_ViewSecurity.Checked = false;
              return;
            }
          }
          else
          {
            Mnu_ViewSecurity.Checked = false;
            return;
          }
        }
        IsShowingSecurity = true;
        FormManager.SetSecurityIndicators(this, MainMenu1);
      }
      else
      {
        IsShowingSecurity = false;

        FormManager.ClearSecurityIndicators(this, MainMenu1);
      }
    }

    private void Frm5_3_10_KeyPress(object sender, KeyPressEventArgs eventArgs)
    {
      // Passes Keys.None as the key, so the 'v' exemption never applies to keys typed on the form.
      eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
    }

    private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
    {
      // Blocks input while the security view is on, unless Text1[0] has focus or the key is 'v';
      // answering Yes turns the view off through the menu item.
      if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 'v')
      {
        if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
        {
          Mnu_ViewSecurity.PerformClick();
        }
        return true;
      }
      else
      {
        return false;
      }
    }
  }
}
