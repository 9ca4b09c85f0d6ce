/*
 * Shows the caller's tab- and carriage-return-delimited text in a read-only grid and lets the user
 * print it. The constructor keeps the text, and Load trims the toolbar and fills the grid. Any
 * remaining toolbar button runs the print path, which hands the grid's contents to the shared
 * report printing form through global settings.
 */
#nullable disable
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#nullable disable
namespace ZalriRix.MasterBuilder.Forms.Estimating;

public class InvalidDataDetails : VbxForm
{
  private IContainer components;
  public MBToolBar mbToolBar1;
  public MBGrid grid1;
  private string gridData = string.Empty;

  public InvalidDataDetails(string gridClip)
  {
    this.InitializeComponent();
    // Kept until Load, because the grid is filled only after the form has loaded.
    this.gridData = gridClip;
  }

  private void InvalidDataDetails_Load(object sender, EventArgs e)
  {
    this.ConfigureToolBar();
    FormManager.Frm_Frm_Lod_Lite(this, true, false);
    GridManager.Grd_Put(this.grid1, 1, 0, 0, 0, this.gridData);
  }

  private void ConfigureToolBar()
  {
    // Only btnPrint can survive this call, so the loop below points every remaining button at the
    // print handler.
    this.mbToolBar1.RemoveAllCommandButtonsExcept(new string[1]
    {
      "btnPrint"
    });
    foreach (ToolStripItem toolStripItem in this.mbToolBar1.toolStrip_CommandButtons.Items)
    {
      if (toolStripItem is ToolStripButton)
        toolStripItem.Click += new EventHandler(this.Btn_Cmd_Click);
    }
  }

  private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
  {
    // The title goes into the shared global only while the print form is shown and is cleared when
    // it returns, so later dialogs do not inherit it.
    GlobalConstants.DlgTtl = "Invalid Template Data Details";
    GridPrintIntializer gridPrintIntializer = new GridPrintIntializer();
    gridPrintIntializer.Init_GridPrinting(this.grid1, true);
    GlobalConstants.GridData = gridPrintIntializer.GridData;
    GlobalConstants.RptMn1 = 0;
    GlobalConstants.RptMn2 = 1;
    GlobalConstants.RptMn3 = 0;
    FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
    GlobalConstants.DlgTtl = string.Empty;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.mbToolBar1 = new MBToolBar();
    this.grid1 = new MBGrid();
    this.SuspendLayout();
    this.mbToolBar1.BackColor = SystemColors.MenuBar;
    this.mbToolBar1.Dock = DockStyle.Top;
    this.mbToolBar1.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.mbToolBar1.Location = new Point(0, 0);
    this.mbToolBar1.Margin = new Padding(4);
    this.mbToolBar1.Name = "mbToolBar1";
    this.mbToolBar1.Size = new Size(540, 31);
    this.mbToolBar1.TabIndex = 58;
    this.mbToolBar1.TabStop = false;
    this.grid1.AllowBigSelection = false;
    this.grid1.AllowColumnAccessToHiddenRows = false;
    this.grid1.AllowUserToResizeColumns = true;
    this.grid1.AllowUserToResizeRows = true;
    this.grid1.AlternateGridColors = true;
    this.grid1.BackColor = SystemColors.Window;
    this.grid1.BackColorBkg = SystemColors.AppWorkspace;
    this.grid1.BackColorFixed = SystemColors.Control;
    this.grid1.BackColorSel = Color.FromArgb(51, 153, 255);
    this.grid1.BorderStyle = BorderStyle.FixedSingle;
    this.grid1.Calendar = false;
    this.grid1.CellAlignment = 1;
    this.grid1.CellBackColor = SystemColors.Window;
    this.grid1.CellFontBold = false;
    this.grid1.CellFontItalic = false;
    this.grid1.CellFontName = "Segoe UI";
    this.grid1.CellFontSize = 9f;
    this.grid1.CellFontStrikeThrough = false;
    this.grid1.CellFontUnderline = false;
    this.grid1.CellFontWidth = 9f;
    this.grid1.CellForeColor = SystemColors.ControlText;
    this.grid1.CellHeaderPicture = null;
    this.grid1.CellPicture = null;
    this.grid1.CellPictureAlignment = 0;
    this.grid1.Clip = "";
    this.grid1.Col = -1;
    this.grid1.Cols = 4;
    this.grid1.ColSel = 0;
    this.grid1.ColumnHeaderBackColor = SystemColors.Control;
    this.grid1.ColumnHeaderForeColor = SystemColors.Control;
    this.grid1.ColumnHeadersVisible = true;
    this.grid1.ColumnHeaderText = "";
    this.grid1.CtlBackColor = SystemColors.Control;
    this.grid1.CtlEnabled = true;
    this.grid1.CtlForeColor = SystemColors.ControlText;
    this.grid1.CtlText = "";
    this.grid1.CurrentCellEnabled = true;
    this.grid1.CurrentCellHasChangeHistory = false;
    this.grid1.CurrentCellOverridden = true;
    this.grid1.CursorDirection = 0;
    this.grid1.Dock = DockStyle.Fill;
    this.grid1.FillRepeat = true;
    this.grid1.FixedCols = 0;
    this.grid1.FixedRows = 1;
    this.grid1.FocusRect = false;
    this.grid1.FontWidth = 9f;
    this.grid1.ForeColorFixed = SystemColors.WindowText;
    this.grid1.ForeColorSel = Color.White;
    this.grid1.FormatString = "|>Bid Item       |>Phase          |>Row#  |<Description                                                                                ";
    this.grid1.GridColor = SystemColors.ControlDark;
    this.grid1.GridColorFixed = Color.Black;
    this.grid1.GridLinesVisible = true;
    this.grid1.GridLineWidth = 1;
    this.grid1.HorisontalGridLinesVisibleOnly = true;
    this.grid1.IsGridWorkingControl = false;
    this.grid1.IsShowingChangeHistory = false;
    this.grid1.KeepLineGuidsWithRowContent = false;
    this.grid1.KillHighlight = false;
    this.grid1.LeftCol = 0;
    this.grid1.Location = new Point(0, 31 /*0x1F*/);
    this.grid1.Lookup = false;
    this.grid1.MaxRows = 0;
    this.grid1.MouseIcon = null;
    this.grid1.Name = "grid1";
    this.grid1.NoEditFlag = true;
    this.grid1.Outlook = false;
    this.grid1.Padding = new Padding(4, 4, 4, 12);
    this.grid1.Picklist = false;
    this.grid1.PictureBackColor = SystemColors.Control;
    this.grid1.PictureType = 0;
    this.grid1.Quicklist = false;
    this.grid1.Redraw = false;
    this.grid1.Row = -1;
    this.grid1.RowHeadersVisible = false;
    this.grid1.RowHeightMin = 0;
    this.grid1.Rows = 2;
    this.grid1.RowSel = 1;
    this.grid1.ScrollBars = ScrollBars.Vertical;
    this.grid1.ScrollTrack = false;
    this.grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
    this.grid1.Shortcut = false;
    this.grid1.Size = new Size(540, 290);
    this.grid1.SuppressEnterCell = false;
    this.grid1.SuppressLeaveCell = false;
    this.grid1.SupressDefault = false;
    this.grid1.TabIndex = 0;
    this.grid1.Tag = "";
    this.grid1.TextDefault = "";
    this.grid1.TextDisplay = true;
    this.grid1.TextOffset = 0;
    this.grid1.TopRow = 1;
    this.grid1.UserTag1 = "";
    this.grid1.WordWrap = false;
    this.AutoScaleMode = AutoScaleMode.None;
    this.ClientSize = new Size(540, 321);
    this.Controls.Add(grid1);
    this.Controls.Add(mbToolBar1);
    this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.Icon = Properties.Resources.ProductIcon;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.MinimumSize = new Size(556, 200);
    this.Name = nameof (InvalidDataDetails);
    this.SizeGripStyle = SizeGripStyle.Hide;
    this.Text = "Invalid Data Details";
    this.Load += new EventHandler(this.InvalidDataDetails_Load);
    this.ResumeLayout(false);
  }
}
