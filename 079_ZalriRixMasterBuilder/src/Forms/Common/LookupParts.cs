/*
 * Implements a lookup window that lists the records of the table named in GlobalConstants.WndTbl
 * in a hand-painted grid, with a class tree beside it read from prtcls when that table is tkfprt
 * and from asmcls otherwise. Load reads the lookup globals, opens the table and caches its
 * headings and index aliases. It then applies the user's saved layout from MscTbl and calls
 * Mak_Rcd_Set, which builds the record set and paints a page through Dsp_Ful_Lst. Navigation moves
 * the table cursor, or the Relate4set over it, through the Fnd_ helpers and keeps the current
 * record on list row CurPst; rows are repainted from the LstLin and LstPck caches. The result goes
 * back in GlobalConstants.DlgTxt: one field value in single-select mode, or a comma list of picked
 * keys in multi-select mode. Closing the window saves the layout again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using ZalriRix.MasterBuilder.CodePort.EventHandling;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.DB;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.TextFunctions;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	
	internal class LookupParts
		: VbxForm
	{
		/// <summary>
		/// Index name selected for a query-based record set; Mak_Rcd_Set copies CurIdx into it
		/// before selecting the index.
		/// </summary>
		string SqlOrd = string.Empty;
		/// <summary>
		/// xBase filter expression for the current record set. When it is non-empty, Mak_Rcd_Set
		/// hands it to Rlt and the Fnd_ helpers walk Rlt instead of the raw table. Empty means the
		/// whole table in index order.
		/// </summary>
		string WndQry = string.Empty;
		/// <summary>
		/// Substring search taken from GlobalConstants.WndIsq. Its first six characters name the
		/// field and the rest is the text looked for, in any case. When it is non-empty it takes
		/// priority over WndQry in every Fnd_ helper.
		/// </summary>
		string SqlIns = string.Empty;
		/// <summary>
		/// Text of the incremental search typed into Text1; it is sought on the current index as
		/// each key arrives.
		/// </summary>
		string SchWrd = string.Empty;
		string IdxStr = string.Empty;
		/// <summary>
		/// Number of list rows that fit in Picture1, recomputed by Dsp_Ful_Lst.
		/// </summary>
		int NumLne = 0;
		/// <summary>
		/// Picked keys in multi-select mode, 1-based with slot 0 unused. Deselecting writes 0 into
		/// a slot instead of removing it, so NumPck counts slots, not live picks.
		/// </summary>
		decimal[] Picked = null;
		int NumPck = 0;
		/// <summary>
		/// Row last painted by Dsp_Hgh_Lit, so the next move can repaint it unhighlighted.
		/// </summary>
		int LstCsr = 0;
		/// <summary>
		/// Row under the last mouse press in Picture1; it is the anchor of Shift and drag range
		/// selections.
		/// </summary>
		int MseRcd = 0;
		/// <summary>
		/// Number of rows that actually hold a record on the current page; clicks below it are
		/// ignored.
		/// </summary>
		int LstLne = 0;
		/// <summary>
		/// Each name gives a twip amount, and each value is a pixel count scaled by
		/// GlobalConstants.dpiFactor and truncated. PIXELS_30_TWIPS is the exception and stays 2 at
		/// every scale.
		/// </summary>
		int PIXELS_30_TWIPS = 2;
		int PIXELS_60_TWIPS = (int)(4 * GlobalConstants.dpiFactor);
		int PIXELS_90_TWIPS = (int)(6 * GlobalConstants.dpiFactor);
		int PIXELS_100_TWIPS = (int)(7 * GlobalConstants.dpiFactor);
		int PIXELS_120_TWIPS = (int)(8 * GlobalConstants.dpiFactor);
		int PIXELS_155_TWIPS = (int)(11 * GlobalConstants.dpiFactor);
		int PIXELS_195_TWIPS = (int)(14 * GlobalConstants.dpiFactor);
		int PIXELS_225_TWIPS = (int)(16 * GlobalConstants.dpiFactor);
		int PIXELS_250_TWIPS = (int)(18 * GlobalConstants.dpiFactor);
		int PIXELS_270_TWIPS = (int)(19 * GlobalConstants.dpiFactor);
		int PIXELS_300_TWIPS = (int)(21 * GlobalConstants.dpiFactor);
		int PIXELS_315_TWIPS = (int)(22 * GlobalConstants.dpiFactor);
		int PIXELS_375_TWIPS = (int)(26 * GlobalConstants.dpiFactor);
		int PIXELS_500_TWIPS = (int)(35 * GlobalConstants.dpiFactor);
		/// <summary>
		/// Size of a sort-arrow image; heading text is pushed right by its width so it does not
		/// overlap the arrow.
		/// </summary>
		static Size _arrowSize = new Size(13, 13);
		static int _arrowTop = 1;
		/// <summary>
		/// Name of the toolbar button held down; Timer1_Tick repeats its action while the button
		/// stays pressed.
		/// </summary>
		string buttonName = string.Empty;
		/// <summary>
		/// Full search text submitted with Enter; Mak_Rcd_Set turns it into a WndQry expression on
		/// the current sort field.
		/// </summary>
		string WndSch = string.Empty;
		/// <summary>
		/// Index tag used for ordering. A heading click sets it to that column's field name, and
		/// Set_Tbl_Dft falls back to the name of field 1.
		/// </summary>
		string CurIdx = string.Empty;
		/// <summary>
		/// Index the record set was last built with; Picture2_Click rebuilds only when CurIdx
		/// differs from it.
		/// </summary>
		string LstIdx = string.Empty;
		/// <summary>
		/// Class filter chosen in the tree, or the initial query. Refreshing the list and an empty
		/// Fnd_Fst_Rcd result both fall back to it.
		/// </summary>
		string LclSql = string.Empty;
		string _selectedClass = string.Empty;

		/// <summary>
		/// True when the saved layout ends with "PIXELS", so positions and widths are read as
		/// pixels rather than converted from twips.
		/// </summary>
		private bool mColumnWidthsInPixels = true;

		/// <summary>
		/// Relation over FleNbr used to walk the records matching WndQry.
		/// </summary>
		mbCodeBase.Relate4set Rlt;
		/// <summary>
		/// Open table handle for GlobalConstants.WndTbl; its cursor is the current record, kept on
		/// list row CurPst.
		/// </summary>
		mbCodeBase.Data4 FleNbr;
		/// <summary>
		/// Sort arrows collected while the headings are drawn and painted afterwards by
		/// PaintArrows.
		/// </summary>
		List<Arrow> _arrows = new List<Arrow>();
		/// <summary>
		/// Used as a flag rather than a count: it is set only to 0 or 1, 1 meaning the set has at
		/// least one record. Most handlers do nothing while it is 0.
		/// </summary>
		private int NumRcd
		{
			get { return _numRcd; }
			set { _numRcd = value; }
		}

		/// <summary>
		/// 1-based list row of the current record. Dsp_Ful_Lst resets it to 1 because it leaves the
		/// cursor on the first displayed record.
		/// </summary>
		private int CurPst
		{
			get { return _curPst; }
			set { _curPst = value; }
		}

		/// <summary>
		/// Data field the lookup was opened for. ".recnum" in it zeroes WndSrc at load, and in
		/// single-select mode its properties decide whether the multi-select switch button is
		/// offered.
		/// </summary>
		public string _callingDataField = string.Empty;

		/// <summary>
		/// Column widths in pixels, one per field, indexed from 0 as the field number minus 1.
		/// </summary>
		int[] colSze;
		/// <summary>
		/// User hiding per column: -1 hidden, 0 shown. The heading menu and the Delete key set it,
		/// and "Show All" resets it to SecHid.
		/// </summary>
		int[] ColHid;
		/// <summary>
		/// Columns hidden by screening, by the internal flag or by GateKeeper; these stay hidden
		/// even after "Show All".
		/// </summary>
		int[] SecHid;
		int CurCol = 0;
		/// <summary>
		/// 1-based index of the column whose right edge is being dragged; 0 while no resize is in
		/// progress.
		/// </summary>
		int CurMve = 0;
		string[] HdgStr = null;
		/// <summary>
		/// Last pointer X during a column resize; each move adds the difference to the width.
		/// </summary>
		int CurXPs = 0;
		/// <summary>
		/// Button code of the last heading press (1 left, 2 right, 4 middle); Picture2_Click acts
		/// only for 1.
		/// </summary>
		int MseBtn = 0;
		/// <summary>
		/// Row reached by the current drag or Shift selection; 0 when there is none.
		/// </summary>
		int LstHgh = 0;
		/// <summary>
		/// Colours are kept as OLE values and converted back with ColorTranslator.FromOle when
		/// painting.
		/// </summary>
		int LineClr = 0;
		int BackClr = 0;
		int HighLit = 0;
		/// <summary>
		/// A value of -1 asks the next Dsp_Ful_Lst to repaint every row once so picked rows appear
		/// in red; in multi-select mode that pass resets it to 0.
		/// </summary>
		int PckHghlt = 0;
		/// <summary>
		/// Set to -1 while Set_Tbl_Dft moves the form so LookupParts_Resize does not repaint the
		/// list; 0 otherwise.
		/// </summary>
		int FrmDft = 0;
		/// <summary>
		/// Full text of each displayed row, tab-separated for each visible column from
		/// HScroll1.Value on. Rows are repainted from here without rereading the table, so any
		/// horizontal scroll must rebuild it.
		/// </summary>
		string[] LstLin;
		/// <summary>
		/// Pick key of each displayed row: field 2 for jobphs, biditm, srvloc and srveqp, field 1
		/// otherwise.
		/// </summary>
		decimal[] LstPck = null;
		/// <summary>
		/// Per-table cache kept in parallel arrays indexed from 1, with slot 0 unused. Each slot
		/// holds the table name, field list, headings, index aliases, field count before any memo
		/// field, description, outline and saved layout string.
		/// </summary>
		string[] TblKey;
		string[] FldKey;
		string[] HdgKey;
		string[] IdxKey;
		int[] MaxKey = null;
		string[] DscKey;
		string[] OutKey;
		string[] DftKey;
		/// <summary>
		/// Class number being expanded; Draw_Arrow shows an open sign for it when it is the last
		/// tree row. "-1" means none.
		/// </summary>
		string _expandingClass = "-1";

		/// <summary>
		/// Tree rows, indexed [DimIdx, row]; only the first-dimension slot equal to DimIdx is
		/// filled. Row 0 is the "All Classes" entry with number "0", and expanding or collapsing
		/// inserts or removes rows in place.
		/// </summary>
		string[,] ClassNumber;
		string[,] ClassName;
		int[,] ClassLevel;
		string[,] ClassParent;
		/// <summary>
		/// True from InitializeLookUp until FinishLoad; Draw_Tree does nothing while it is set.
		/// </summary>
		bool FormIsLoading = false;
		/// <summary>
		/// Class to select at load, read from the saved layout.
		/// </summary>
		string _classDefault = string.Empty;
		/// <summary>
		/// Class number currently filtering the list; empty or "0" when none.
		/// </summary>
		string _lastClass = string.Empty;
		int[,] ClassHasKid;
		/// <summary>
		/// For each tree row, the index of the next row at the same level before any shallower row,
		/// or 0.
		/// </summary>
		int[] NextObject;
		/// <summary>
		/// Sort index read from the saved layout; it is saved back instead of CurIdx while
		/// _ignoreDefaultSort is set.
		/// </summary>
		string _sortDefault = string.Empty;

		/// <summary>
		/// Query or substring search the window was opened with. Refresh reuses it, and it is
		/// dropped when it matched nothing.
		/// </summary>
		string _loadSQL = string.Empty;

		/// <summary>
		/// Classes to expand at load, read from the saved layout, in ascending numeric order.
		/// </summary>
		List<string> _defaultExpandedClasses = new List<string>();
		/// <summary>
		/// Classes expanded during this session, saved on close.
		/// </summary>
		List<string> _lastExpandedClasses = new List<string>();

		private int _numRcd = 0;
		private int _curPst = 0;
		private int _dimIdx;
		/// <summary>
		/// Tree row, as an absolute index, drawn with the highlight box; -1 when none.
		/// </summary>
		private int _visibleHighlightRow = -1;
		/// <summary>
		/// Absolute tree row being acted on.
		/// </summary>
		private int _clickRow;
		/// <summary>
		/// Row of ClickRow relative to the top visible tree row, that is ClickRow - VScroll1.Value.
		/// </summary>
		private int _thisRow;
		private bool isVistaOrNewer;
		/// <summary>
		/// Number of tree rows that fit, set by LookupParts_Resize.
		/// </summary>
		private int TreeRows;
		/// <summary>
		/// Adds csttyp = 2 to part class filters; it is set when the tkfprt lookup is opened with
		/// DlgOpt 2.
		/// </summary>
		private bool mblnOnlyLaborParts;
		/// <summary>
		/// Pixel height of a list or tree row, 20 at a dpiFactor of 1; row n starts at (n - 1) *
		/// rowHeight.
		/// </summary>
		private int rowHeight;
		/// <summary>
		/// Offset from a row's top to its bottom edge, 18 at a dpiFactor of 1.
		/// </summary>
		private int bottomOfRow;
		/// <summary>
		/// Bounds of the tree highlight box; BoxHeight holds the bottom Y coordinate, not a height.
		/// </summary>
		private int _boxLeft;
		private int _boxTop;
		private int _boxRight;
		private int _boxHeight;
		/// <summary>
		/// Field count of the table, used to size the per-column arrays.
		/// </summary>
		private int _maxFieldCount;
		/// <summary>
		/// Set when the window opens on a query or record, so the temporary sort is not saved as
		/// the user's default.
		/// </summary>
		private bool _ignoreDefaultSort = false;
		/// <summary>
		/// True when the window opens with a record number, query or substring search; the saved
		/// expansions and class selection are then not applied.
		/// </summary>
		private bool _loadWithQueryOrRecord = false;
		/// <summary>
		/// True once any branch has been expanded, so an empty _lastExpandedClasses is saved as
		/// empty rather than falling back to the defaults.
		/// </summary>
		private bool _hasExpandedClass = false;
		/// <summary>
		/// True while the constructor runs; LookupParts_Resize ignores events raised during layout.
		/// </summary>
		private bool isInitializingComponent;
		/// <summary>
		/// Control that had focus when the splitter was pressed; it is refocused on release.
		/// </summary>
		private Control focused;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.VScrollBar VScroll1;
		public VbxPictureBox pic_bar;
		public System.Windows.Forms.Timer Timer1;
		public System.Windows.Forms.ListBox List1;
		public System.Windows.Forms.HScrollBar HScroll1;
		public VbxPanel Picture1;
		public VbxTextBox Text1;
		public System.Windows.Forms.ImageList ImageList1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		public VbxPanel pic_class;
		private VbxPictureBox _img_Sign_0;
		public VbxPanel Picture2;
		public System.Windows.Forms.ImageList imgArrows;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PickAll;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Pick;
		private System.Windows.Forms.ToolStripSeparator Mnu_OptionsSeparator;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Clear;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.Label classTitleLabel;
		/// <summary>
		/// Control array of the tree's expand and collapse signs. Element 0 is the designer's
		/// hidden image, and Draw_Tree rebuilds elements 1 onward for each visible branch row.
		/// </summary>
		public VbxPictureBox[] img_Sign = new VbxPictureBox[1];
		/// <summary>
		/// 1 when the class tree comes from prtcls (WndTbl tkfprt), 2 for asmcls; it selects which
		/// slot of the class arrays is used.
		/// </summary>
		private int DimIdx
		{
			get { return _dimIdx; }
			set { _dimIdx = value; }
		}
		private int VisibleHighlightRow
		{
			get { return _visibleHighlightRow; }
			set { _visibleHighlightRow = value; }
		}
		private int ClickRow
		{
			get { return _clickRow; }
			set { _clickRow = value; }
		}
		private int ThisRow
		{
			get { return _thisRow; }
			set { _thisRow = value; }
		}
		private int BoxLeft
		{
			get { return _boxLeft; }
			set { _boxLeft = value; }
		}
		private int BoxTop
		{
			get { return _boxTop; }
			set { _boxTop = value; }
		}
		private int BoxRight
		{
			get { return _boxRight; }
			set { _boxRight = value; }
		}
		private int BoxHeight
		{
			get { return _boxHeight; }
			set { _boxHeight = value; }
		}
		/// <summary>
		/// The order matters. InitializeLookUp scales the splitter and row heights from the
		/// controls InitializeComponent created, and isInitializingComponent keeps Resize events
		/// from painting before any data exists.
		/// </summary>
		public LookupParts()
			: base()
		{
			isInitializingComponent = true;
			InitializeComponent();
			Initializeimg_Sign();
			InitializeLookUp();
			isInitializingComponent = false;
		}

		/// <summary>
		/// Releases the components container, which holds the timer, tooltip and image lists,
		/// before the base form.
		/// </summary>
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer layout: creates and places the controls and wires every event handler named in
		/// this class. Sizes are unscaled pixels; InitializeLookUp later scales the splitter by
		/// dpiFactor.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			StringFormat picBarFormat = new StringFormat();
			StringFormat picture1Format = new StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LookupParts));
			StringFormat picClassFormat = new StringFormat();
			StringFormat imgSignFormat = new StringFormat();
			StringFormat picture2Format = new StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.VScroll1 = new System.Windows.Forms.VScrollBar();
			this.pic_bar = new VbxPictureBox();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.Picture1 = new VbxPanel();
			this.List1 = new System.Windows.Forms.ListBox();
			this.HScroll1 = new System.Windows.Forms.HScrollBar();
			this.Text1 = new VbxTextBox();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pic_class = new VbxPanel();
			this._img_Sign_0 = new VbxPictureBox();
			this.Picture2 = new VbxPanel();
			this.imgArrows = new System.Windows.Forms.ImageList(this.components);
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PickAll = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Pick = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptionsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Clear = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.mbToolBar1 = new MBToolBar();
			this.classTitleLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pic_bar)).BeginInit();
			this.Picture1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.pic_class.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._img_Sign_0)).BeginInit();
			this.MainMenu1.SuspendLayout();
			this.SuspendLayout();
			// 
			// VScroll1
			// 
			this.VScroll1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.VScroll1.Cursor = Cursors.Default;
			this.VScroll1.LargeChange = 1;
			this.VScroll1.Location = new Point(137, 1);
			this.VScroll1.Maximum = 32767;
			this.VScroll1.Name = "VScroll1";
			this.VScroll1.Size = new Size(18, 288);
			this.VScroll1.TabIndex = 18;
			this.VScroll1.Visible = false;
			this.VScroll1.ValueChanged += new EventHandler(this.VScroll1_ValueChanged);
			this.VScroll1.Scroll += new ScrollEventHandler(this.VScroll1_Scroll);
			this.VScroll1.Enter += new EventHandler(this.VScroll1_Enter);
			// 
			// pic_bar
			// 
			this.pic_bar.BackColor = SystemColors.ScrollBar;
			this.pic_bar.CurrentX = 0;
			this.pic_bar.CurrentY = 0;
			this.pic_bar.Cursor = Cursors.SizeWE;
			this.pic_bar.DataField = "";
			this.pic_bar.DragIcon = null;
			this.pic_bar.DrawMode = 0;
			this.pic_bar.DrawStyle = 0;
			this.pic_bar.DrawWidth = 1;
			this.pic_bar.FillColor = Color.Empty;
			this.pic_bar.FillStyle = 0;
			this.pic_bar.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.pic_bar.ForeColor = SystemColors.WindowText;
			this.pic_bar.Location = new Point(135, 212);
			this.pic_bar.MouseIcon = null;
			this.pic_bar.Name = "pic_bar";
			this.pic_bar.Redraw = true;
			this.pic_bar.RightToLeft = RightToLeft.No;
			this.pic_bar.Size = new Size(10, 77);
			this.pic_bar.TabIndex = 16;
			this.pic_bar.TabStop = false;
			picBarFormat.Alignment = StringAlignment.Near;
			picBarFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			picBarFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			picBarFormat.LineAlignment = StringAlignment.Near;
			picBarFormat.Trimming = StringTrimming.None;
			this.pic_bar.TextWidthStringFormat = picBarFormat;
			this.pic_bar.Visible = false;
			// 
			// Timer1
			// 
			this.Timer1.Interval = 500;
			this.Timer1.Tick += new EventHandler(this.Timer1_Tick);
			// 
			// Picture1
			// 
			this.Picture1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Picture1.BackColor = SystemColors.Window;
			this.Picture1.BorderStyle = BorderStyle.FixedSingle;
			this.Picture1.Controls.Add(this.List1);
			this.Picture1.Controls.Add(this.HScroll1);
			this.Picture1.CurrentX = 0;
			this.Picture1.CurrentY = 0;
			this.Picture1.Cursor = Cursors.Default;
			this.Picture1.DataField = "";
			this.Picture1.DrawMode = 0;
			this.Picture1.DrawStyle = 0;
			this.Picture1.DrawWidth = 1;
			this.Picture1.FillColor = SystemColors.ControlText;
			this.Picture1.FillStyle = 0;
			this.Picture1.ForeColor = SystemColors.WindowText;
			this.Picture1.Location = new Point(0, 20);
			this.Picture1.MouseIcon = null;
			this.Picture1.Name = "Picture1";
			this.Picture1.PaintBackground = false;
			this.Picture1.Redraw = true;
			this.Picture1.RightToLeft = RightToLeft.No;
			this.Picture1.Size = new Size(185, 292);
			this.Picture1.TabIndex = 10;
			this.Picture1.TabStop = true;
			picture1Format.Alignment = StringAlignment.Near;
			picture1Format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			picture1Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			picture1Format.LineAlignment = StringAlignment.Near;
			picture1Format.Trimming = StringTrimming.None;
			this.Picture1.TextWidthStringFormat = picture1Format;
			this.Picture1.DoubleClick += new EventHandler(this.Picture1_DoubleClick);
			this.Picture1.MouseWheel += new MouseEventHandler(this.Picture1_MouseWheel);
			this.Picture1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Picture1_KeyDown);
			this.Picture1.MouseMove += new MouseEventHandler(this.Picture1_MouseMove);
			this.Picture1.KeyUp += new KeyEventHandler(this.Picture1_KeyUp);
			this.Picture1.MouseDown += new MouseEventHandler(this.Picture1_MouseDown);
			this.Picture1.KeyPress += new KeyPressEventHandler(this.Picture1_KeyPress);
			this.Picture1.MouseUp += new MouseEventHandler(this.Picture1_MouseUp);
			// 
			// List1
			// 
			this.List1.BackColor = SystemColors.Menu;
			this.List1.BorderStyle = BorderStyle.FixedSingle;
			this.List1.Cursor = Cursors.Default;
			this.List1.ForeColor = SystemColors.WindowText;
			this.List1.ItemHeight = 15;
			this.List1.Items.AddRange(new object[] { "  Hide Column  ", "  Show All  " });
			this.List1.Location = new Point(16, -2);
			this.List1.Name = "List1";
			this.List1.RightToLeft = RightToLeft.No;
			this.List1.Size = new Size(92, 32);
			this.List1.TabIndex = 15;
			this.List1.Visible = false;
			this.List1.SelectedIndexChanged += new EventHandler(this.List1_SelectedIndexChanged);
			this.List1.KeyPress += new KeyPressEventHandler(this.List1_KeyPress);
			this.List1.Click += new EventHandler(this.List1_Click);
			// 
			// HScroll1
			// 
			this.HScroll1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.HScroll1.Cursor = Cursors.Default;
			this.HScroll1.LargeChange = 1;
			this.HScroll1.Location = new Point(1, 272);
			this.HScroll1.Maximum = 32767;
			this.HScroll1.Name = "HScroll1";
			this.HScroll1.RightToLeft = RightToLeft.No;
			this.HScroll1.Size = new Size(180, 18);
			this.HScroll1.TabIndex = 12;
			this.HScroll1.TabStop = true;
			this.HScroll1.Scroll += new ScrollEventHandler(this.HScroll1_Scroll);
			this.HScroll1.Enter += new EventHandler(this.HScroll1_Enter);
			// 
			// Text1
			// 
			this.Text1.AcceptsReturn = true;
			this.Text1.BackColor = SystemColors.Window;
			this.Text1.Cursor = Cursors.IBeam;
			this.Text1.DataChanged = false;
			this.Text1.DataField = "";
			this.Text1.ForeColor = SystemColors.WindowText;
			this.Text1.HideCaret = false;
			this.Text1.KillF7Default = false;
			this.Text1.Location = new Point(32, 41);
			this.Text1.MaxLength = 0;
			this.Text1.Name = "Text1";
			this.Text1.RightToLeft = RightToLeft.No;
			this.Text1.SelectTextOnEnter = true;
			this.Text1.Size = new Size(95, 23);
			this.Text1.SuppressMessages = false;
			this.Text1.SuppressSelectOnFocus = false;
			this.Text1.TabIndex = 5;
			this.Text1.TabStop = false;
			this.Text1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this.Text1.Enter += new EventHandler(this.Text1_Enter);
			// 
			// ImageList1
			// 
			this.ImageList1.Images.AddStrip((System.Drawing.Image)resources.GetObject("ImageList1.ImageStream"));
			this.ImageList1.TransparentColor = Color.Magenta;
			this.ImageList1.Images.SetKeyName(0, "green");
			this.ImageList1.Images.SetKeyName(1, "red");
			this.ImageList1.Images.SetKeyName(2, "blue");
			this.ImageList1.Images.SetKeyName(3, "yellow");
			this.ImageList1.Images.SetKeyName(4, "plus");
			this.ImageList1.Images.SetKeyName(5, "minus");
			this.ImageList1.Images.SetKeyName(6, "OutlinePlus");
			this.ImageList1.Images.SetKeyName(7, "OutlineMinus");
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.splitContainer1.FixedPanel = FixedPanel.Panel1;
			this.splitContainer1.Location = new Point(0, 49);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.classTitleLabel);
			this.splitContainer1.Panel1.Controls.Add(this.pic_class);
			this.splitContainer1.Panel1MinSize = 2;
			this.splitContainer1.Panel2.Controls.Add(this.Picture1);
			this.splitContainer1.Panel2.Controls.Add(this.Picture2);
			this.splitContainer1.Size = new Size(343, 311);
			this.splitContainer1.SplitterDistance = 156;
			this.splitContainer1.TabIndex = 20;
			this.splitContainer1.TabStop = false;
			this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
			this.splitContainer1.MouseDown += new MouseEventHandler(this.splitContainer1_MouseDown);
			this.splitContainer1.MouseUp += new MouseEventHandler(this.splitContainer1_MouseUp);
			// 
			// pic_class
			// 
			this.pic_class.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pic_class.BackColor = SystemColors.Window;
			this.pic_class.BorderStyle = BorderStyle.FixedSingle;
			this.pic_class.Controls.Add(this._img_Sign_0);
			this.pic_class.Controls.Add(this.VScroll1);
			this.pic_class.CurrentX = 0;
			this.pic_class.CurrentY = 0;
			this.pic_class.Cursor = Cursors.Default;
			this.pic_class.DataField = "";
			this.pic_class.DrawMode = 0;
			this.pic_class.DrawStyle = 0;
			this.pic_class.DrawWidth = 1;
			this.pic_class.FillColor = SystemColors.ControlText;
			this.pic_class.FillStyle = 0;
			this.pic_class.ForeColor = SystemColors.WindowText;
			this.pic_class.Location = new Point(-1, 21);
			this.pic_class.MouseIcon = null;
			this.pic_class.Name = "pic_class";
			this.pic_class.PaintBackground = false;
			this.pic_class.Redraw = true;
			this.pic_class.RightToLeft = RightToLeft.No;
			this.pic_class.Size = new Size(157, 291);
			this.pic_class.TabIndex = 18;
			this.pic_class.TabStop = true;
			picClassFormat.Alignment = StringAlignment.Near;
			picClassFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			picClassFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			picClassFormat.LineAlignment = StringAlignment.Near;
			picClassFormat.Trimming = StringTrimming.None;
			this.pic_class.TextWidthStringFormat = picClassFormat;
			this.pic_class.MouseWheel += new MouseEventHandler(this.pic_class_MouseWheel);
			this.pic_class.Click += new EventHandler(this.pic_class_Click);
			this.pic_class.Leave += new EventHandler(this.pic_class_Leave);
			this.pic_class.MouseDown += new MouseEventHandler(this.pic_Class_MouseDown);
			this.pic_class.Enter += new EventHandler(this.pic_class_Enter);
			this.pic_class.KeyDown += new KeyEventHandler(this.pic_class_KeyDown);
			// 
			// _img_Sign_0
			// 
			this._img_Sign_0.BackColor = SystemColors.Window;
			this._img_Sign_0.CurrentX = 0;
			this._img_Sign_0.CurrentY = 0;
			this._img_Sign_0.Cursor = Cursors.Default;
			this._img_Sign_0.DataField = "";
			this._img_Sign_0.DragIcon = null;
			this._img_Sign_0.DrawMode = 0;
			this._img_Sign_0.DrawStyle = 0;
			this._img_Sign_0.DrawWidth = 1;
			this._img_Sign_0.FillColor = SystemColors.Window;
			this._img_Sign_0.FillStyle = 0;
			this._img_Sign_0.Image = ((Image)(resources.GetObject("_img_Sign_0.Image")));
			this._img_Sign_0.Location = new Point(6, 4);
			this._img_Sign_0.MouseIcon = null;
			this._img_Sign_0.Name = "_img_Sign_0";
			this._img_Sign_0.Redraw = true;
			this._img_Sign_0.Size = new Size(16, 16);
			this._img_Sign_0.TabIndex = 0;
			this._img_Sign_0.TabStop = false;
			imgSignFormat.Alignment = StringAlignment.Near;
			imgSignFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			imgSignFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			imgSignFormat.LineAlignment = StringAlignment.Near;
			imgSignFormat.Trimming = StringTrimming.None;
			this._img_Sign_0.TextWidthStringFormat = imgSignFormat;
			this._img_Sign_0.Visible = false;
			this._img_Sign_0.Click += new EventHandler(this.img_Sign_Click);
			// 
			// Picture2
			// 
			this.Picture2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.Picture2.BackColor = SystemColors.Control;
			this.Picture2.BorderStyle = BorderStyle.FixedSingle;
			this.Picture2.CurrentX = 0;
			this.Picture2.CurrentY = 0;
			this.Picture2.Cursor = Cursors.Default;
			this.Picture2.DataField = "";
			this.Picture2.DrawMode = 0;
			this.Picture2.DrawStyle = 0;
			this.Picture2.DrawWidth = 1;
			this.Picture2.FillColor = SystemColors.ControlText;
			this.Picture2.FillStyle = 0;
			this.Picture2.ForeColor = SystemColors.WindowText;
			this.Picture2.Location = new Point(0, 0);
			this.Picture2.MouseIcon = null;
			this.Picture2.Name = "Picture2";
			this.Picture2.PaintBackground = false;
			this.Picture2.Redraw = true;
			this.Picture2.RightToLeft = RightToLeft.No;
			this.Picture2.Size = new Size(187, 22);
			this.Picture2.TabIndex = 13;
			this.Picture2.TabStop = true;
			picture2Format.Alignment = StringAlignment.Near;
			picture2Format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			picture2Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			picture2Format.LineAlignment = StringAlignment.Near;
			picture2Format.Trimming = StringTrimming.None;
			this.Picture2.TextWidthStringFormat = picture2Format;
			this.Picture2.MouseMove += new MouseEventHandler(this.Picture2_MouseMove);
			this.Picture2.Click += new EventHandler(this.Picture2_Click);
			this.Picture2.MouseDown += new MouseEventHandler(this.Picture2_MouseDown);
			this.Picture2.MouseUp += new MouseEventHandler(this.Picture2_MouseUp);
			// 
			// imgArrows
			// 
			this.imgArrows.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgArrows.ImageStream"));
			this.imgArrows.TransparentColor = Color.Magenta;
			this.imgArrows.Images.SetKeyName(0, "UpArrowBlue");
			this.imgArrows.Images.SetKeyName(1, "UpArrowGray");
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = SystemColors.GradientInactiveCaption;
			this.MainMenu1.Items.AddRange(new ToolStripItem[] { this.Mnu_File, this.Mnu_Options, this.Mnu_Help });
			this.MainMenu1.Location = new Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new Size(343, 24);
			this.MainMenu1.TabIndex = 21;
			// 
			// Mnu_File
			// 
			this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Exit });
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new Size(92, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_PickAll, this.Mnu_Pick, this.Mnu_OptionsSeparator, this.Mnu_Clear });
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_PickAll
			// 
			this.Mnu_PickAll.Name = "Mnu_PickAll";
			this.Mnu_PickAll.Size = new Size(182, 22);
			this.Mnu_PickAll.Text = "Insert &All Items";
			this.Mnu_PickAll.Visible = false;
			this.Mnu_PickAll.Click += new EventHandler(this.Mnu_PickAll_Click);
			// 
			// Mnu_Pick
			// 
			this.Mnu_Pick.Name = "Mnu_Pick";
			this.Mnu_Pick.Size = new Size(182, 22);
			this.Mnu_Pick.Text = "Insert &Selected Items";
			this.Mnu_Pick.Click += new EventHandler(this.Mnu_Pick_Click);
			// 
			// Mnu_OptionsSeparator
			// 
			this.Mnu_OptionsSeparator.Name = "Mnu_OptionsSeparator";
			this.Mnu_OptionsSeparator.Size = new Size(179, 6);
			// 
			// Mnu_Clear
			// 
			this.Mnu_Clear.Name = "Mnu_Clear";
			this.Mnu_Clear.Size = new Size(182, 22);
			this.Mnu_Clear.Text = "&Refresh List";
			this.Mnu_Clear.Click += new EventHandler(this.Mnu_Clear_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Context });
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = Keys.F1;
			this.Mnu_Context.Size = new Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new EventHandler(this.mnu_Context_Click);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = SystemColors.GradientInactiveCaption;
			this.mbToolBar1.Dock = DockStyle.Top;
			this.mbToolBar1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new Size(343, 27);
			this.mbToolBar1.TabIndex = 22;
			// 
			// classTitleLabel
			// 
			this.classTitleLabel.AutoSize = true;
			this.classTitleLabel.Location = new Point(4, 4);
			this.classTitleLabel.Name = "classTitleLabel";
			this.classTitleLabel.Size = new Size(73, 15);
			this.classTitleLabel.TabIndex = 19;
			this.classTitleLabel.Text = "<ClassTitle>";
			// 
			// LookupParts
			// 
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(343, 360);
			this.Controls.Add(this.Text1);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.pic_bar);
			this.Cursor = Cursors.Default;
			this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 2533;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Location = new Point(326, 46);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(275, 300);
			this.Name = "LookupParts";
			this.RightToLeft = RightToLeft.No;
			this.StartPosition = FormStartPosition.Manual;
			this.Tag = "Lookup";
			this.Text = "Window Lookup";
			this.Load += new EventHandler(this.LookupParts_Load);
			this.MouseUp += new MouseEventHandler(this.LookupParts_MouseUp);
			this.Closed += new EventHandler(this.LookupParts_Closed);
			this.Shown += new EventHandler(this.LookupParts_Shown);
			this.MouseDown += new MouseEventHandler(this.LookupParts_MouseDown);
			this.FormClosing += new FormClosingEventHandler(this.LookupParts_FormClosing);
			this.Resize += new EventHandler(this.LookupParts_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pic_bar)).EndInit();
			this.Picture1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.pic_class.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._img_Sign_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Puts the designer's sign image into slot 0 of img_Sign so ControlArrays.Load can add
		/// further elements after it.
		/// </summary>
		private void Initializeimg_Sign()
		{
			img_Sign[0] = _img_Sign_0;
		}

		/// <summary>
		/// Tree scroll position restored at the end of FinishLoad; it is read from a "2011" layout.
		/// </summary>
		int _lastScrollValue = 0;
		/// <summary>
		/// Makes Draw_Tree draw every row instead of stopping at the panel bottom, so each branch
		/// row gets a sign image that ExpandDefaults can find by Tag.
		/// </summary>
		bool isForceFullTree = false;
		/// <summary>
		/// Modifier state from Picture1's key events: PreviewKeyDown sets these flags and KeyUp
		/// recomputes them.
		/// </summary>
		bool _shiftPressed = false;
		bool _ctrlPressed = false;
		/// <summary>
		/// Fills the ref parameters from the per-table cache, building the cache entry on first
		/// use. It then splits the headings into HdgStr, marks screened columns and loads the class
		/// tree.
		/// </summary>
		private void Get_Tbl_Inf(mbCodeBase.Data4 FleNbr, string TblNme, ref string FldLst, ref string IdxLst, ref int MaxFld, ref string TblDsc, ref string Outlin, ref string DftStr)
		{
			string TblHdg = string.Empty;
			int TagStr = 0;
			int TagNbr = 0;
			string ResStr = string.Empty;
			string QrySql = string.Empty;
			int TblPst = 0;
			int FldCnt = 0;
			int OwnCln = 0;
			bool isCached = false;

			// Slot 0 is never used, so the search starts at 1.
			for (var I = 1; I <= TblKey.GetUpperBound(0); I++)
			{
				if (TblKey[I] == TblNme)
				{
					TblPst = I;
					isCached = true;
					break;
				}
			}
			if (!isCached)
			{
				// Appends a slot to every parallel cache array. New slots start as null, which the
				// string concatenations below treat as empty.
				TblPst = TblKey.GetUpperBound(0) + 1;
				System.Array.Resize(ref TblKey, TblPst + 1);
				System.Array.Resize(ref HdgKey, TblPst + 1);
				System.Array.Resize(ref FldKey, TblPst + 1);
				System.Array.Resize(ref IdxKey, TblPst + 1);
				System.Array.Resize(ref MaxKey, TblPst + 1);
				System.Array.Resize(ref DscKey, TblPst + 1);
				System.Array.Resize(ref OutKey, TblPst + 1);
				System.Array.Resize(ref DftKey, TblPst + 1);

				TblKey[TblPst] = TblNme;
				// Columns stop at the first memo field. For fields of types C, N, M, C the count
				// is 2, so the memo field and everything after it are not listed.
				MaxKey[TblPst] = FleNbr.numFields();
				for (short X = 1; X <= FleNbr.numFields(); X++)
				{
					mbCodeBase.Field4 Fld4 = new mbCodeBase.Field4(FleNbr, X);
					char delibFld = (char)Fld4.type();
					if (delibFld.ToString() == "M")
					{
						MaxKey[TblPst] = X - 1;
						break;
					}
				}
				ResStr = "flddsc,fldnme,usrdsc,candsc";
				// Headings come from FldLib for GlobalConstants.WndTbl in field-number order. Each
				// row's values arrive in FldRyA[1] to FldRyA[4] in the order listed in ResStr.
				QrySql = "Select " + ResStr + " From FldLib Where TblNam = '" + GlobalConstants.WndTbl.ToLower() + " ' Order By fldlib.fldnum";
				string[] FldRyA = new string[5];
				int[] TagNbA = new int[11];
				string[] TagNmA = new string[11];
				TagStr = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, QrySql, FldRyA, ref ResStr, ref TagNbr, ref TagNbA, ref TagNmA, ref OwnCln);
				while (TagStr != 0)
				{
					// The heading text is resolved from the field description and its user-defined
					// and localized variants.
					string FldHdg = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldRyA[1], FldRyA[3], FldRyA[4]);
					HdgKey[TblPst] = HdgKey[TblPst] + FldHdg + "\t";
					// Builds a tab-terminated list of "table.field" names; Frm_Wnd_Scr later walks
					// it to decide which columns to screen.
					FldKey[TblPst] = FldKey[TblPst] + TblNme.ToLower() + "." + FldRyA[2] + "\t";
					TagStr = CBFunctions.Dbs_Nxt_Qry(0, FldRyA, ResStr, TagNbr, TagNbA, TagNmA);
				}
				TagStr = CBFunctions.Dbs_Cls_Qry(ref TagNbr, TagNmA);
				DscKey[TblPst] = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "FldLib", "TblDsc", GlobalConstants.WndTbl, "TblNam");
				mbCodeBase.Tag4 Tag4 = new mbCodeBase.Tag4();
				// Collects every index tag alias of the table, lower-cased and tab-terminated, so
				// heading clicks can tell which columns are sortable.
				Tag4.initFirst(FleNbr);
				while (Tag4.isValid() != 0)
				{
					IdxKey[TblPst] = IdxKey[TblPst] + Tag4.alias().ToLower() + "\t";
					Tag4.initNext();
				}
				DftKey[TblPst] = Red_Tbl_Dft(TblNme);
			}
			FldLst = FldKey[TblPst];
			IdxLst = IdxKey[TblPst];
			MaxFld = MaxKey[TblPst];
			TblDsc = DscKey[TblPst];
			Outlin = OutKey[TblPst];
			DftStr = DftKey[TblPst];
			TblHdg = HdgKey[TblPst];

			// Layouts written by Sav_Wnd_Dft end in "PIXELS"; other layouts are treated as twips
			// and converted.
			if (DftStr.EndsWith("PIXELS"))
			{
				mColumnWidthsInPixels = true;
			}
			else
			{
				mColumnWidthsInPixels = false;
			}

			// Splits the tab list into HdgStr[0], HdgStr[1] and so on, one heading per field.
			while (TblHdg.Length > 0)
			{
				HdgStr[FldCnt] = MBString.Str_Nxt_Str(1, ref TblHdg, "\t");
				FldCnt = FldCnt + 1;
			}
			// This must run after HdgStr is filled and before Set_Tbl_Dft, which copies SecHid
			// into ColHid.
			Frm_Wnd_Scr(FldLst, ColHid, SecHid);

			Get_Class_Data(TblNme);
		}

		/// <summary>
		/// Incremental search that seeks SchWrd, upper-cased, on the current index. On a match the
		/// page is redrawn from the found record; otherwise the cursor returns to where it was.
		/// </summary>
		private void Search_For_Text(string SchWrd)
		{

			// This local hides the LstLne field, so the field keeps the displayed row count.
			int LstLne = 0;

			if (SchWrd.Length > 0)
			{
				if (string.IsNullOrEmpty(CurIdx) || CurIdx.Trim() == "0")
				{
					FleNbr.select();
				}
				else
				{
					FleNbr.select(CurIdx);
				}
				LstLne = FleNbr.recNo();
				// A recNo below 1 means there is no current record, so the search starts from the
				// top.
				if (LstLne < 1)
				{
					FleNbr.top();
					LstLne = FleNbr.recNo();
				}
				if (LstLne <= FleNbr.recCount() && LstLne > 0)
				{
					// A seek result of 0 is the success case; the list is then rebuilt with NumRcd
					// forced to 1.
					if (FleNbr.seek(SchWrd.ToUpper()) == 0)
					{
						LstLne = FleNbr.recNo();
						NumRcd = 1;
						Dsp_Ful_Lst();
						Dsp_Hgh_Lit(CurPst);
						if (LstLne > 0)
							FleNbr.go(LstLne);
					}
					else
					{
						FleNbr.go(LstLne);
					}
				}
			}
			else
			{
				// No SchWrd to search for, just go to first record
				mbToolBar1.toolStrip_DataControl.Items["btnNext"].PerformClick();
			}
		}



		/// <summary>
		/// Rows without children get no sign image, so this draws nothing.
		/// </summary>
		private void ShowNoChildren(int ArrowX, int ArrowY, int Index, int ClickRow)
		{
			return;
		}

		/// <summary>
		/// Adds a minus sign at index Nxt of img_Sign beside a branch. Image.Tag "minus" tells
		/// ManageTreeState which way to toggle, and Tag holds the class number used to find the
		/// sign again. At dpiFactor 1 with ArrowX = level*21+31 from Draw_Tree, the sign's left
		/// edge is level*21+5 and its top is the row top plus 12.
		/// </summary>
		private void ShowBranchOpen(int ArrowX, int ArrowY, int Index, int ClickRow, int Nxt)
		{
			//load the requested list item
			ControlArrays.Load(ref img_Sign, Nxt);
			//first set up the new object
			img_Sign[Nxt].Parent = this.pic_class;
			img_Sign[Nxt].Click += this.img_Sign_Click;
			img_Sign[Nxt].Image = ImageList1.Images["OutlineMinus"];
			img_Sign[Nxt].Image.Tag = "minus";
			img_Sign[Nxt].Tag = ClassNumber[DimIdx, Index];
			img_Sign[Nxt].SetBounds(
				ArrowX - PIXELS_375_TWIPS,
				ArrowY - PIXELS_120_TWIPS,
				PIXELS_195_TWIPS,
				PIXELS_195_TWIPS);

			img_Sign[Nxt].Visible = true;
		}

		/// <summary>
		/// Same as ShowBranchOpen, but with the plus image and Image.Tag "plus". At dpiFactor 1 it
		/// sits one pixel lower, at ArrowY minus 7 instead of minus 8.
		/// </summary>
		private void ShowBranchClosed(int ArrowX, int ArrowY, int Index, int ClickRow, int Nxt)
		{
			//load the requested list item
			ControlArrays.Load(ref img_Sign, Nxt);
			//first set up the new object
			img_Sign[Nxt].Parent = this.pic_class;
			img_Sign[Nxt].Click += this.img_Sign_Click;
			img_Sign[Nxt].Image = ImageList1.Images["OutlinePlus"];
			img_Sign[Nxt].Image.Tag = "plus";
			img_Sign[Nxt].Tag = ClassNumber[DimIdx, Index];
			img_Sign[Nxt].SetBounds(
				ArrowX - PIXELS_375_TWIPS,
				ArrowY - PIXELS_100_TWIPS,
				PIXELS_195_TWIPS,
				PIXELS_195_TWIPS);
			img_Sign[Nxt].Visible = true;
		}

		/// <summary>
		/// Opens the table, sizes the per-column arrays, reads the cached table information and the
		/// saved layout, then finishes in FinishLoad. Any exception skips the rest of the setup,
		/// computes default column widths and still calls FinishLoad.
		/// </summary>
		private void LookupParts_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			int NumFld = 0;
			string TblDsc = string.Empty;
			string OutLin = string.Empty;
			string DftStr = string.Empty;

			string FldLst = string.Empty;
			string IdxLst = string.Empty;

			LstLin = new string[1];
			LstPck = new decimal[1];

			Picked = new decimal[1];

			GlobalConstants.DlgTxt = "";
			SchWrd = "";
			NumPck = 0;

			try
			{
				isVistaOrNewer = ZalriRix.MasterBuilder.AppInit.Initialization.IsWindowsVersionVistaOrNewer();

				//if Refresh Lookup was chosen, WndSrc is 0
				if (_callingDataField.ToLower().Contains(".recnum"))
				{
					// A single pick returns field WndSrc + 1, so a calling field containing
					// ".recnum" gets field 1 back.
					GlobalConstants.WndSrc = 0;
				}

				FleNbr = CBFunctions.Dbs_Opn_Tbl(0, GlobalConstants.DtaPth, GlobalConstants.WndTbl);
				FleNbr.top();
				Rlt = new mbCodeBase.Relate4set(FleNbr);
				_maxFieldCount = FleNbr.numFields();

				// A positive WndVal opens the list on that record number; when the seek fails it
				// is forgotten and the normal load runs.
				if (GlobalConstants.WndVal > 0)
				{
					_loadWithQueryOrRecord = true;
					FleNbr.select("recnum");
					if (FleNbr.seek(GlobalConstants.WndVal.ToString()) != 0)
					{
						GlobalConstants.WndVal = 0;
						_loadWithQueryOrRecord = false;
					}
				}

				//Get dimensions for the arrays

				ColHid = new int[_maxFieldCount];
				// Sized by the table's full field count, which covers every column index up to
				// HScroll1.Maximum.
				colSze = new int[_maxFieldCount];
				HdgStr = new string[_maxFieldCount];
				SecHid = new int[_maxFieldCount];

				//Set up LookupTable attributes
				VisibleHighlightRow = -1;

				Get_Tbl_Inf(FleNbr, GlobalConstants.WndTbl, ref FldLst, ref IdxLst, ref NumFld, ref TblDsc, ref OutLin, ref DftStr);
				IdxStr = IdxLst;
				// HScroll1's range is the 0-based column index, so its value is the first column
				// painted.
				HScroll1.Maximum = NumFld - 1;

				this.Text = TblDsc;
				classTitleLabel.Text = string.Empty;

				// Runs after Get_Tbl_Inf because it needs SecHid, HdgStr and
				// mColumnWidthsInPixels.
				Set_Tbl_Dft(DftStr);

				FinishLoad();
			}
			catch
			{
				colSze = PopulateColumnSizeArray();
				FinishLoad();
			}
		}

		/// <summary>
		/// Decides between single and multi-select, picks the starting query, builds the record set
		/// and draws the tree. It then applies the saved tree expansion and class selection, unless
		/// the window was opened on a query or record.
		/// </summary>
		void FinishLoad()
		{
			WndQry = "";

			// RptPck -1 forces multi-select and -2 forces single-select; both values are consumed
			// here.
			if (GlobalConstants.RptPck == -1)
			{
				GlobalConstants.PckLst = -1;
				GlobalConstants.RptPck = 0;
			}
			else if (GlobalConstants.RptPck == -2)
			{
				GlobalConstants.PckLst = 0;
				GlobalConstants.RptPck = 0;
			}

			// In single-select mode the picking menu items and insert buttons go away. A calling
			// field whose PckLst property is 1 gets a button that reopens the window in
			// multi-select mode.
			if (GlobalConstants.PckLst == 0)
			{
				Mnu_Pick.Available = false;
				Mnu_OptionsSeparator.Available = false;
				mbToolBar1.RemoveCommandButton("btnInsertItems", true);
				mbToolBar1.RemoveCommandButton("btnInsertAll", false);
				if (_callingDataField.Length > 0)
				{
					DataFunctions.FldPrp callingFldPrp = new DataFunctions.FldPrp();
					DBFunctions.Dbs_Get_Prp(_callingDataField, ref callingFldPrp);

					if (callingFldPrp.PckLst == 1)
					{ // Singleselect lookup that needs a multi lookup
						ToolStripButton btnMultiSelect = new ToolStripButton();
						btnMultiSelect.AutoSize = false;
						btnMultiSelect.Font = GlobalConstants.FormFont;
						btnMultiSelect.Name = "btnMultiSelect";
						btnMultiSelect.Text = "Switch to Multi-Select Mode";
						btnMultiSelect.ToolTipText = "Switch to multi-selection lookup window";
						btnMultiSelect.DisplayStyle = ToolStripItemDisplayStyle.Text;
						Size preferredButtonSize = new Size();  //we need this to force the button to be wide enough so the text doesn't get cut off.
						preferredButtonSize = btnMultiSelect.GetPreferredSize(preferredButtonSize);
						// The height follows the first toolbar item so the new button lines up
						// with the others.
						btnMultiSelect.Size = new Size(preferredButtonSize.Width, mbToolBar1.toolStrip_DataControl.Items[0].Height);
						btnMultiSelect.Click += new System.EventHandler(SwitchToMultiSelect_Click);
						mbToolBar1.toolStrip_DataControl.Items.Add(new ToolStripSeparator());
						mbToolBar1.toolStrip_DataControl.Items.Add(btnMultiSelect);
						btnMultiSelect = null;
					}
				}
			}

			// Order of priority: a substring search (WndIsq), then a query (WndSql), then the
			// per-table default. WndIsq and WndSql are cleared once taken so the next lookup does
			// not inherit them.
			if (GlobalConstants.WndIsq.Length > 0)
			{
				_loadWithQueryOrRecord = true;
				SqlIns = GlobalConstants.WndIsq;
				_loadSQL = SqlIns;
				GlobalConstants.WndIsq = "";
			}
			else if (GlobalConstants.WndSql.Length > 0)
			{
				_loadWithQueryOrRecord = true;
				WndQry = GlobalConstants.WndSql;
				LclSql = GlobalConstants.WndSql;
				_loadSQL = LclSql;
				GlobalConstants.WndSql = "";
			}
			else
			{

				LclSql = "";

				switch (GlobalConstants.WndTbl)
				{
					case "tkfprt":
						// DlgOpt 2 restricts tkfprt to csttyp 2 records; it is reset so the
						// restriction is applied only once.
						if (GlobalConstants.DlgOpt == 2)
						{
							GlobalConstants.DlgOpt = 0;
							mblnOnlyLaborParts = true;
							WndQry = "csttyp = 2";
						}
						else
						{
							// A class is reselected only when ClickRow already points inside the
							// tree.
							if (ClickRow > 0 && ClickRow < ClassNumber.GetUpperBound(0)) { SelectTheClass(); }
							mblnOnlyLaborParts = false;
							WndQry = "";
						}
						break;
					default:
						if (ClickRow > 0 && ClickRow < ClassNumber.GetUpperBound(0)) { SelectTheClass(); }
						break;
				}
				LclSql = WndQry;
			}
			if (_loadWithQueryOrRecord)
			{
				_ignoreDefaultSort = true;
			}
			Mak_Rcd_Set();
			// A load query that matched nothing is dropped, so the saved tree state is applied and
			// Refresh shows the whole list.
			if (_loadSQL.Length > 0)
			{
				if (NumRcd == 0)
				{
					_loadWithQueryOrRecord = false;
					_loadSQL = string.Empty;
				}
			}
			// Lets pending paint and layout messages run before the tree is drawn; clearing
			// FormIsLoading is what enables Draw_Tree.
			System.Windows.Forms.Application.DoEvents();
			FormIsLoading = false;
			isForceFullTree = true;
			Draw_Tree();
			if (!_loadWithQueryOrRecord)
			{
				if (_defaultExpandedClasses.Count > 0)
				{
					ExpandDefaults();
				}
				if (_classDefault.Length > 0)
				{
					// Finds the saved default class anywhere in the tree, including rows just
					// added by ExpandDefaults, then selects it and stops at the first match.
					for (var i = 0; i <= ClassNumber.GetUpperBound(0); i++)
					{
						bool breakOutFlag = false;
						for (var j = 0; j <= ClassNumber.GetUpperBound(1); j++)
						{
							if (ClassNumber[i, j] == _classDefault)
							{
								ClickRow = j;
								ResyncUIRowIndexes();
								SelectTheClass();
								breakOutFlag = true;
								break;
							}
						}
						if (breakOutFlag)
						{
							break;
						}
					}
				}
				// Turns ThisRow into ClickRow, highlights that row and filters the list by its
				// class.
				UpdateTreeForCurrentRow();
			}
			// Restores the saved tree scroll; SetVscrollValue clamps it to the current range.
			SetVscrollValue(_lastScrollValue);
			isForceFullTree = false;
		}

		/// <summary>
		/// Assigning VScroll1.Value outside Minimum..Maximum throws, so the value is clamped first:
		/// 40 with a Maximum of 29 becomes 29. A changed value raises ValueChanged, which redraws
		/// the tree.
		/// </summary>
		private void SetVscrollValue(int newVal)
		{
			if (newVal > VScroll1.Maximum)
			{
				VScroll1.Value = VScroll1.Maximum;
				return;
			}
			if (newVal < VScroll1.Minimum)
			{
				VScroll1.Value = VScroll1.Minimum;
				return;
			}
			VScroll1.Value = newVal;
		}

		/// <summary>
		/// Clicks each saved class's sign as the user would, in ascending class-number order. A
		/// class with no drawn sign, such as one under an unexpanded parent, is skipped.
		/// </summary>
		private void ExpandDefaults()
		{
			foreach (string item in _defaultExpandedClasses)
			{
				for (int i = 0; i < this.img_Sign.Length; i++)
				{
					if (img_Sign[i].Tag != null && img_Sign[i].Tag.ToString() == item)
					{
						img_Sign_Click(img_Sign[i], null);
						break;
					}
				}
			}
		}

		/// <summary>
		/// One-time setup called from the constructor: colours, empty caches with slot 0, toolbar,
		/// form sizing, and DPI scaling of the splitter and row metrics. FormIsLoading is set here
		/// and blocks tree drawing until FinishLoad.
		/// </summary>
		private void InitializeLookUp()
		{
			FormIsLoading = true;
			BackClr = System.Drawing.ColorTranslator.ToOle(System.Drawing.SystemColors.Window);
			LineClr = System.Drawing.ColorTranslator.ToOle(System.Drawing.SystemColors.Menu);
			HighLit = System.Drawing.ColorTranslator.ToOle(System.Drawing.SystemColors.Highlight);

			TblKey = new string[1];
			FldKey = new string[1];
			HdgKey = new string[1];
			IdxKey = new string[1];
			MaxKey = new int[1];
			DscKey = new string[1];
			OutKey = new string[1];
			DftKey = new string[1];
			LstLin = new string[1];
			LstPck = new decimal[1];
			Picked = new decimal[1];

			Picture1.TextWidthStringFormat = StringFormat.GenericDefault;
			Picture2.TextWidthStringFormat = StringFormat.GenericDefault;

			ConfigureToolBar();
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

			// Fits the splitter and both panels to the client area around the DPI scaling of the
			// splitter.
			splitContainer1.Height = this.ClientRectangle.Height - splitContainer1.Top;
			splitContainer1.SplitterWidth = (int)(splitContainer1.SplitterWidth * GlobalConstants.dpiFactor);
			splitContainer1.SplitterDistance = (int)(splitContainer1.SplitterDistance * GlobalConstants.dpiFactor);
			pic_class.Height = splitContainer1.Panel1.Height - pic_class.Top + 1;
			Picture1.Height = splitContainer1.Panel2.Height - Picture1.Top + 1;

			// At dpiFactor 1.5 these give rowHeight 30 and bottomOfRow 27.
			rowHeight = (int)(20*GlobalConstants.dpiFactor);
			bottomOfRow = (int)(18*GlobalConstants.dpiFactor);
			FormManager.Frm_Set_MinimumFormSize(this);
		}

		/// <summary>
		/// Asks for Insert All before Insert Items before Refresh Lookup and removes the other
		/// command buttons. Every button on both strips is routed to Btn_Cmd_Click and to the press
		/// and release handlers used for auto-repeat.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.ShowExtendedDataControl(Text1);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshLookup, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.RemoveAllCommandButtonsExcept("btnRefreshLookup");
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertItems, "btnRefreshLookup", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertAll, "btnInsertItems", MBToolBar.InsertRelation.InsertBefore, false);
			foreach (ToolStripItem baseItem in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (baseItem is ToolStripButton)
				{
					ToolStripButton tsb = (ToolStripButton)baseItem;
					tsb.Click += new EventHandler(Btn_Cmd_Click);
					tsb.MouseDown += new MouseEventHandler(Btn_Cmd_MouseDown);
					tsb.MouseUp += new MouseEventHandler(Btn_Cmd_MouseUp);
				}
			}
			foreach (ToolStripItem baseItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (baseItem is ToolStripButton)
				{
					ToolStripButton tsb = (ToolStripButton)baseItem;
					tsb.Click += new EventHandler(Btn_Cmd_Click);
					tsb.MouseDown += new MouseEventHandler(Btn_Cmd_MouseDown);
					tsb.MouseUp += new MouseEventHandler(Btn_Cmd_MouseUp);
				}
			}
		}



		/// <summary>
		/// Clears the labor-only restriction so it does not carry into later class selections.
		/// </summary>
		private void LookupParts_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			mblnOnlyLaborParts = false;
		}

		/// <summary>
		/// The scroll bar hands focus to Picture1 so the arrow keys keep working in the list.
		/// </summary>
		private void HScroll1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Picture1);
		}
		/// <summary>
		/// Finds which sign raised the event and toggles that branch.
		/// </summary>
		private void img_Sign_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxPictureBox arrow = img_Sign[Array.IndexOf(img_Sign, eventSender)];
			ManageTreeState(arrow, null);
		}

		/// <summary>
		/// Refresh: restores the class filter, or no filter when no class is selected, or the load
		/// query when there was one. It also clears the search text and every pick before
		/// rebuilding the list.
		/// </summary>
		public void Mnu_Clear_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			WndQry = LclSql;

			//if we are RESET and no class has been selected, we need to not show only the first Class list.
			if (string.IsNullOrEmpty(_lastClass))
			{
				WndQry = string.Empty;
			}

			if (_loadSQL.Length > 0)
			{
				WndQry = _loadSQL;
			}

			Text1.Text = "";
			LstPck = new decimal[1];
			Picked = new decimal[1];
			NumPck = 0;
			WndSch = "";
			Mak_Rcd_Set();
			FormManager.Frm_Set_Fcs(Picture1);

		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			HelpViewer.ShowHelp(this.HelpContextID);
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();
		}

		/// <summary>
		/// First and Last repaint only when their Fnd_ helper found a record (-1); Refresh and the
		/// Insert buttons run their menu handlers. Afterwards the search text is cleared and focus
		/// returns to the list. Exceptions are reported, not rethrown.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						if (Fnd_Fst_Rcd() != -1) break;
						Dsp_Ful_Lst();
						break;
					case "btnLast":
						if (Fnd_Lst_Rcd() != -1) break;
						Dsp_Ful_Lst();
						break;
					case "btnRefreshLookup":
						Mnu_Clear_Click(Mnu_Clear, eventArgs);
						break;
					case "btnInsertItems":
						Mnu_Pick_Click(Mnu_Pick, eventArgs);
						break;
					case "btnInsertAll":
						Mnu_PickAll_Click(Mnu_PickAll, eventArgs);
						break;
				}
				Text1.Text = string.Empty;
				SchWrd = "";
				Cursor.Current = Cursors.Default;
				FormManager.Frm_Set_Fcs(Picture1);
			}
			catch (Exception ex)
			{
				PortTroubleshooting.Report_OnErrorResumeNext_Error("LookupParts", "Btn_Cmd_Click", ex.Message);
			}
		}

		private void Btn_Cmd_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons.Left is 0x100000, so this division gives 1 for left, 2 for right and 4
			// for middle.
			int Button = (int)eventArgs.Button / 0x100000;

			if (Button == 1)
			{
				buttonName = ((ToolStripButton)eventSender).Name;
				// Runs the action once straight away, then arms Timer1. After 500 ms the tick
				// handler repeats the action every 30 or 60 ms until the button is released.
				Timer1_Tick(Timer1, eventArgs);
				Timer1.Interval = 500;
				Timer1.Enabled = true;
				Timer1.Enabled = true;
			}
		}

		private void Btn_Cmd_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			Timer1.Enabled = false;
		}

		/// <summary>
		/// Re-enables the panels and redoes the layout after a form-level mouse release.
		/// </summary>
		private void LookupParts_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			VScroll1.Enabled = true;
			this.Cursor = Cursors.Default;
			Picture1.Enabled = true;
			Picture2.Enabled = true;
			pic_class.Enabled = true;
			LookupParts_Resize(this, eventArgs);
			Draw_Tree();
		}

		/// <summary>
		/// Reads the user's saved layout for a table from MscTbl. The key is the table name +
		/// "WndDft" + the upper-cased user name, cut to 30 characters, passed through Str_Pad_Wrd
		/// with 30, and upper-cased. For table "abc" and user "xy" it starts "ABCWNDDFTXY".
		/// Cnl_Wnd_Dft and Sav_Wnd_Dft build the same key.
		/// </summary>
		private string Red_Tbl_Dft(string TblNme)
		{

			string DatTyp = string.Empty;
			string DftNme = string.Empty;

			DftNme = TblNme + "WndDft" + GlobalConstants.CurUsr.ToUpper();
			DftNme = DftNme.Substring(0, Math.Min(DftNme.Length, 30));
			DftNme = MBString.Str_Pad_Wrd(DftNme, 30, false).ToUpper();
			return CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "MscTbl", "DtaLin", DftNme, DatTyp);
		}

		/// <summary>
		/// Applies a saved layout string whose tabs are first turned into CHR165 separators. After
		/// the type tag come left, top, height, width, an unused count, the sort index, a packed
		/// tree section, and then a hide flag and width for each column. Unknown tags and empty
		/// strings fall back to computed widths, with field 1 as the sort index.
		/// </summary>
		private void Set_Tbl_Dft(string DftStr)
		{
			int I = 0;
			decimal WndAlt = 0;
			decimal WndTop = 0;
			decimal WndWid = 0;
			decimal WndHgt = 0;
			string DftTyp = string.Empty;


			if (DftStr.Length > 0)
			{
				DftStr = DftStr.Replace("\t", MBString.CHR165);
				DftTyp = MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165);
			}
			if (DftStr.Length > 0)
			{
				switch (DftTyp)
				{
					case "2001B":
					case "2011":
						// The order matches Sav_Wnd_Dft: Left, Top, Height, Width.
						WndAlt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
						WndTop = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
						WndHgt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
						WndWid = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
						// The count written by Sav_Wnd_Dft is read and discarded.
						MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
						CurIdx = MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165);
						if (CurIdx == "")
						{
							CurIdx = new mbCodeBase.Field4(FleNbr, 1).name();
						}

						LstIdx = CurIdx;
						_sortDefault = CurIdx;

						// Tree section: the expanded classes end with CHR167, then the selected
						// class and, for "2011", the scroll value each end with CHR163. The
						// splitter distance is what is left over.
						string stxString = MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165);
						if (stxString.Contains(MBString.CHR167))
						{
							//right side of Chr_167 is just a list of expanded classes - this may have changed since the default has last been saved, so only extract what we are still going to use
							string top10List = MBString.Str_Nxt_Stx(ref stxString, MBString.CHR167);
							// Sorts the expanded class numbers in ascending order. A repeated
							// number makes SortedList.Add throw; the try block in Load catches it
							// and falls back to default widths.
							SortedList <decimal, int > sorted = new SortedList<decimal, int>();
							int ii = 0;
							while (top10List.Length > 0)
							{
								string clinbr = MBString.Str_Nxt_Stx(ref top10List, ",");
								if (clinbr.Length > 0)
								{ 
									sorted.Add(MBString.Str_Num_Val(clinbr), ii);
									ii++;
								}
							}
							foreach (KeyValuePair <decimal, int > kvp in sorted)
							{
								_defaultExpandedClasses.Add(kvp.Key.ToString());
							}
						}
						if (stxString.Contains(MBString.CHR163))
						{
							_classDefault = MBString.Str_Nxt_Stx(ref stxString, MBString.CHR163);
							if (DftTyp == "2011")
							{
								_lastScrollValue = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref stxString, MBString.CHR163));
							}
						}

						// FrmDft -1 keeps the Resize handler from repainting the list while
						// SetBounds moves the form.
						FrmDft = -1;
						if (!mColumnWidthsInPixels)
						{
							// Twip layouts are converted to pixels; SetBounds takes the width
							// before the height.
							this.SetBounds(
								Convert.ToInt32(NumberUtilities.MBNumber.TwipsToPixelsX((double) WndAlt)),
								Convert.ToInt32(NumberUtilities.MBNumber.TwipsToPixelsY((double) WndTop)),
								Convert.ToInt32(NumberUtilities.MBNumber.TwipsToPixelsX((double) WndWid)),
								Convert.ToInt32(NumberUtilities.MBNumber.TwipsToPixelsY((double) WndHgt)));
						}
						else 
						{
							this.SetBounds(
								Convert.ToInt32(WndAlt),
								Convert.ToInt32(WndTop),
								Convert.ToInt32(WndWid),
								Convert.ToInt32(WndHgt));
						}

						
						
						if (!mColumnWidthsInPixels)
						{
							splitContainer1.SplitterDistance = (int)NumberUtilities.MBNumber.TwipsToPixelsX((double) (float) MBString.Str_Num_Val(stxString));
						}
						else 
						{
							splitContainer1.SplitterDistance = (int)MBString.Str_Num_Val(stxString);
						}
						FrmDft = 0;
						// Reads one hide flag and width pair per column, 0 through
						// HScroll1.Maximum. Columns screened in SecHid stay hidden whatever was
						// saved.
						for (int j = 0; j <= HScroll1.Maximum; j++)
						{
							ColHid[I] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
							if (!mColumnWidthsInPixels)
							{
								colSze[I] = (int)NumberUtilities.MBNumber.TwipsToPixelsX((double) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165)));
							}
							else 
							{
								colSze[I] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DftStr, MBString.CHR165));
							}
							if (SecHid[I] == -1)
							{
								ColHid[I] = -1;
							}
							I = I + 1;

						}
						break;
					default:

						colSze = PopulateColumnSizeArray();
						CurIdx = new mbCodeBase.Field4(FleNbr, 1).name();
						break;

				}
			}
			else
			{
				colSze = PopulateColumnSizeArray();
				CurIdx = new mbCodeBase.Field4(FleNbr, 1).name();
			}

		}

		/// <summary>
		/// Cancel stored BIC for lookup screen
		/// </summary>
		private void Cnl_Wnd_Dft()
		{
			int ErrNbr = 0;
			string DatNme = string.Empty;

			DatNme = GlobalConstants.WndTbl + "WndDft" + GlobalConstants.CurUsr.ToUpper();
			DatNme = DatNme.Substring(0, Math.Min(DatNme.Length, 30));
			DatNme = MBString.Str_Pad_Wrd(DatNme, 30, false).ToUpper();
			DBFunctions.Dbs_BeginTran("MSCTBL");
			// Deletes the saved layout row; a result of 0 is reported to the user as nothing
			// having been saved.
			ErrNbr = DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "MscTbl", DatNme, "dtanme", -1, -1);
			if (ErrNbr == 0)
			{
				DBFunctions.Dbs_CommitTran();
				MBMessageBox.mbMsgBox(GlobalConstants.CurUsr + " has no defaults saved for this table!");
				return;
			}
			DBFunctions.Dbs_CommitTran();
			// Then clears the table's entries in the cache arrays through Reset_Wnd_Dft.
			for (var i = 1; i <= TblKey.GetUpperBound(0); i++)
			{
				if (TblKey[i].ToLower() == GlobalConstants.WndTbl.ToLower())
				{
					Reset_Wnd_Dft(TblKey, i);
					Reset_Wnd_Dft(HdgKey, i);
					Reset_Wnd_Dft(FldKey, i);
					Reset_Wnd_Dft(IdxKey, i);
					Reset_Wnd_Dft(DscKey, i);
					Reset_Wnd_Dft(OutKey, i);
					Reset_Wnd_Dft(DftKey, i);
					for (var j = i; j <= MaxKey.GetUpperBound(0); j++)
					{
						if (j + 1 <= MaxKey.GetUpperBound(0))
						{
							MBNumber.Swp_Num_Int(ref MaxKey[j], ref MaxKey[j + 1]);
						}
					}
					Array.Resize(ref TblKey, MaxKey.GetUpperBound(0));
					return;
				}
			}
		}

		/// <summary>
		/// Empties slot Start of the given cache array.
		/// </summary>
		private void Reset_Wnd_Dft(string[] DftArray, int Start)
		{
			DftArray[Start] = "";
			for (var i = Start; i <= DftArray.GetUpperBound(0); i++)
			{
				if (i + 1 <= DftArray.GetUpperBound(0))
				{
					string hldStr = DftArray[i];
					string swpStr = DftArray[i + 1];
					MBString.Str_Swp_Str(ref hldStr, ref swpStr);
				}
			}
			Array.Resize(ref TblKey, DftArray.GetUpperBound(0));
		}

		/// <summary>
		/// Writes the layout that Set_Tbl_Dft reads back, in the "2011" form with pixel values and
		/// a trailing " PIXELS". Take a form at 10,20 that is 500 wide and 400 high, sorted on
		/// index ab, with classes 3 and 7 expanded, class 7 selected, tree scroll 2 and splitter
		/// 156. Its string starts "2011", 10, 20, 400, 500, 0, ab separated by CHR165, then "3,7,"
		/// CHR167 "7" CHR163 "2" CHR163 "156" CHR165, then the column pairs.
		/// </summary>
		private void Sav_Wnd_Dft()
		{
			int Ctr = 0;
			StringBuilder DftStr = new StringBuilder();
			DftStr.Append(string.Empty);
			string DatNme = string.Empty;

			DatNme = GlobalConstants.WndTbl + "WndDft" + GlobalConstants.CurUsr.ToUpper();
			DatNme = DatNme.Substring(0, Math.Min(DatNme.Length, 30));
			DatNme = MBString.Str_Pad_Wrd(DatNme, 30, false).ToUpper();
			string[] DatRcd = new string[3];
			int[] DatNmb = new int[3];

			DftStr = new StringBuilder("2011" + MBString.CHR165);
			DftStr.Append(this.Left.ToString() + MBString.CHR165);
			DftStr.Append(this.Top.ToString() + MBString.CHR165);
			DftStr.Append(this.Height.ToString() + MBString.CHR165);
			DftStr.Append(this.Width.ToString() + MBString.CHR165);
			DftStr.Append(Ctr.ToString() + MBString.CHR165);
			string aSortString = string.Empty;
			// After opening on a query or record the sort in use is temporary, so the previous
			// default is saved instead.
			if (_ignoreDefaultSort)
			{
				aSortString = _sortDefault;
			}
			else 
			{
				aSortString = CurIdx;
			}
			DftStr.Append(aSortString + MBString.CHR165);
			string hasexpandedvalue = "NONE";
			// If nothing was expanded this session, the saved defaults are kept. After any
			// expansion the current list is saved, even when it is empty. "NONE" is written only
			// when there was neither.
			if (_lastExpandedClasses.Count == 0 && !_hasExpandedClass)
			{
				if (_defaultExpandedClasses.Count > 0)
				{
					hasexpandedvalue = string.Empty;
					foreach (string defaultExpand in _defaultExpandedClasses)
					{
						hasexpandedvalue = hasexpandedvalue + defaultExpand + ",";
					}
				}
			}
			else
			{
				hasexpandedvalue = string.Empty;
				foreach (string lastexpandedvalue in _lastExpandedClasses)
				{
					hasexpandedvalue = hasexpandedvalue + lastexpandedvalue + ",";
				}
			}
			DftStr.Append(hasexpandedvalue + MBString.CHR167);//the Chr(167) indicates end of list to avoid unexpected list when empty
			
			// The selected class falls back to the saved default, and then to "NONE".
			string classSelected = "NONE";
			if (string.IsNullOrEmpty(_lastClass))
			{
				if(_classDefault.Length > 0)
				{
					classSelected = _classDefault;
				}
			}
			else
			{
				classSelected = _lastClass;
			}
			DftStr.Append(classSelected + MBString.CHR163);
			DftStr.Append(VScroll1.Value.ToString() + MBString.CHR163);
			DftStr.Append(splitContainer1.SplitterDistance.ToString() + MBString.CHR165);
			// This check also replaces any width of 0 or less with 4 before saving.
			if (IsColumnSizeArrayAllZero())
			{
				colSze = PopulateColumnSizeArray();
			}
			for (var i1 = 0; i1 <= HScroll1.Maximum; i1++)
			{
				DftStr.Append(ColHid[i1].ToString() + MBString.CHR165);
				DftStr.Append(colSze[i1].ToString() + MBString.CHR165);
			}
			DatRcd[1] = DatNme;
			// The trailing " PIXELS" marks the widths and bounds as pixels for the next
			// Set_Tbl_Dft.
			DatRcd[2] = DftStr.ToString() + " PIXELS";
			DBFunctions.Dbs_BeginTran("MSCTBL");
			CBFunctions.Dbs_Upd_Rcd(GlobalConstants.DtaPth, "MscTbl", DatRcd, DatNmb, DatRcd[1], "");
			DBFunctions.Dbs_CommitTran();
			// Updates this form's cache so a later read in the same instance sees the new layout.
			for (var i = 1; i <= TblKey.GetUpperBound(0); i++)
			{
				if (TblKey[i].ToLower() == GlobalConstants.WndTbl.ToLower())
				{
					DftKey[i] = DatRcd[2];
					return;
				}
			}
		}

		/// <summary>
		/// check if column widths stored for a user are all set to zero.
		/// If found to be true, recalculate column width and continue.
		/// </summary>
		private bool IsColumnSizeArrayAllZero()
		{
			// Reports whether no width is positive and, while checking, sets every width of 0 or
			// less to 4: {0, 120, -3} returns false and becomes {4, 120, 4}.
			bool isAllZero = true;
			for(int j = 0; j < colSze.Length; j++)
			{
				if (colSze[j] > 0)
				{
					isAllZero = false;
				}
				else 
				{
					colSze[j] = 4;
				}
			}
			return isAllZero;
		}

		/// <summary>
		/// Fills colSze in place for columns 0 through HScroll1.Maximum and returns the same array.
		/// A heading at least as long as the field is measured in pixels plus 7; otherwise the
		/// width is the field length times 5.67, so a 20-character field under "Part" gets 113.
		/// </summary>
		private int[] PopulateColumnSizeArray()
		{
			for (int I = 0; I <= HScroll1.Maximum; I++)
			{
				int wdSize = (int)(new mbCodeBase.Field4(FleNbr, (short)(I + 1)).len());
				if (HdgStr[I].Length >= wdSize)
				{
					colSze[I] = Picture2.TextWidth(HdgStr[I]) + 7;
				}
				else
				{
					colSze[I] = (int)(wdSize * 5.67);
				}
			}
			return colSze;
		}

		/// <summary>
		/// Paints list row Cnt (1-based) from the current record and caches its full text in LstLin
		/// and its pick key in LstPck. Text and dates are cut from the right to fit their column;
		/// numbers are cut from the left and right-aligned 6 pixels from the column edge. Painting
		/// stops at the first column that runs past the panel's right edge.
		/// </summary>
		private void Dsp_Wnd_Lin(int Cnt)
		{
			decimal TabPos = 0;
			int TagTyp = 0;
			string FldStr = string.Empty;
			int FldRte = 0;

			try
			{
				// Grows the row caches when a row beyond their end is painted.
				if (LstLin.GetUpperBound(0) < Cnt)
				{
					Array.Resize(ref LstLin, Cnt + 1);
					Array.Resize(ref LstPck, Cnt + 1);
				}
				LstLin[Cnt] = "";
				switch (GlobalConstants.WndTbl)
				{
					case "jobphs":
					case "biditm":
					case "srvloc":
					case "srveqp":
						LstPck[Cnt] = (decimal)new mbCodeBase.Field4(FleNbr, 2).getDouble();
						break;
					default:
						LstPck[Cnt] = (decimal)new mbCodeBase.Field4(FleNbr, 1).getDouble();
						break;
				}

				// Clears the row band from 2 pixels above its top down to bottomOfRow, then draws
				// the separator. At dpiFactor 1, row 3 covers Y 38 to 58 with the line at 39.
				Picture1.Line(new Point(0, ((Cnt - 1) * rowHeight) - 2), new Point(Picture1.Width, ((Cnt - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.BF);
				Picture1.Line(new Point(0, ((Cnt - 1) * rowHeight) - 1), new Point(Picture1.Width, ((Cnt - 1) * rowHeight) - 1), System.Drawing.ColorTranslator.FromOle(LineClr));
				Picture1.CurrentY = (Cnt - 1) * rowHeight;

				//For all displayed columns ...
				for (var NumCol = HScroll1.Value; NumCol <= HScroll1.Maximum; NumCol++)
				{
					if (ColHid[NumCol] == 0 && SecHid[NumCol] == 0)
					{
						FldStr = CBFunctions.Dbs_Fld_Val(FldRte, FleNbr, "", NumCol + 1);
						TagTyp = new mbCodeBase.Field4(FleNbr, (short)(NumCol + 1)).type();
						switch (Convert.ToChar(TagTyp).ToString())
						{
							case "C":

								Picture1.CurrentX = (int)TabPos;
								// The cache keeps the untruncated text so a later repaint shows as
								// much as then fits.
								LstLin[Cnt] = LstLin[Cnt] + FldStr + "\t";
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(0, FldStr.Length - 1);
								}
								break;
							case "D":
								Picture1.CurrentX = (int)TabPos;
								LstLin[Cnt] = LstLin[Cnt] + FldStr + "\t";
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(0, FldStr.Length - 1);
								}
								break;
							case "N":
								Picture1.CurrentX = (int)TabPos;
								LstLin[Cnt] = LstLin[Cnt] + FldStr + "\t";
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(1);
								}
								// Right-aligns the trimmed number.
								Picture1.CurrentX = (int)TabPos + colSze[NumCol] - Picture1.TextWidth(FldStr) - 6;
								break;
						}

						Picture1.CurrentY = (Cnt - 1) * rowHeight;
						Picture1.Print(new object[] { FldStr });
						TabPos = TabPos + colSze[NumCol];
						// Columns beyond the panel's right edge are not painted.
						if (TabPos > Picture1.Width)
						{
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				PortTroubleshooting.Report_OnErrorResumeNext_Error("Lookup", "Dsp_Wnd_Lin", ex.Message);
			}

		}

		/// <summary>
		/// Walks the tab-separated field list in order. Field position n is hidden in both arrays
		/// when it is in ScrLst, flagged internal, or refused by GateKeeper.GK_Lod_Obj.
		/// </summary>
		private void Frm_Wnd_Scr(string FldLst, int[] ColHid, int[] SecHid)
		{
			int FldRte = 0;
			string FldStr = string.Empty;
			DataFunctions.FldPrp FldPrp;
			FldPrp = new DataFunctions.FldPrp();

			while (FldLst.Length > 0)
			{
				FldStr = MBString.Str_Nxt_Str(1, ref FldLst, "\t");
				DBFunctions.Dbs_Get_Prp(FldStr, ref FldPrp);
				if (GlobalConstants.ScrLst.IndexOf(FldStr.ToLower()) >= 0 || FldPrp.Intrnl == 1 || (GateKeeper.GK_Lod_Obj(10, FldStr, 0, string.Empty) == false))
				{
					ColHid[FldRte] = -1;
					SecHid[FldRte] = -1;
				}

				FldRte = FldRte + 1;
			}
		}

		/// <summary>
		/// Repaints the page without the scroll flag.
		/// </summary>
		private void Dsp_Ful_Lst()
		{
			Dsp_Ful_Lst(false);
		}

		/// <summary>
		/// Repaints the headings and every row from the current record forward, then moves the
		/// cursor back to the first displayed record, so CurPst is 1 afterwards. The isScrolling
		/// flag forces row 1 to be highlighted.
		/// </summary>
		private void Dsp_Ful_Lst(bool isScrolling)
		{
			Picture1.Redraw = false;
			int FldRte = 0;
			Picture1.Cls();
			Dsp_Wnd_Hdg();
			// Rows that fit: with a 292-pixel panel and rowHeight 20, (292 + 4) / 20 = 14, less 1
			// gives 13.
			NumLne = (int)((Picture1.Height + 4) / rowHeight) - 1;
			LstLin = new string[NumLne + 1];
			LstPck = new decimal[NumLne + 1];
			if (NumRcd > 0)
			{
				FleNbr.recNo();
				while (FldRte <NumLne)
				{
					Dsp_Wnd_Lin(FldRte + 1);
					LstLne = FldRte + 1;
					// With no next record, the remaining empty rows get only their separator
					// lines.
					if (Fnd_Nxt_Rcd() == 0)
					{

						Picture1.DrawMode = 13; //Not XOR
						for (int i = FldRte + 1; i <= NumLne; i++)
						{
							Picture1.Line(new Point(0, ((i - 1) * rowHeight) + bottomOfRow + 1), new Point(Picture1.Width, ((i - 1) * rowHeight) + bottomOfRow + 1), System.Drawing.ColorTranslator.FromOle(LineClr));
						}
						break;
					}
					FldRte = FldRte + 1;
				}

				// Steps back over the rows advanced. After a full 13-row page the cursor sits one
				// past row 13, and 13 steps bring it back to row 1; after an early stop at row k
				// it steps back k - 1 times.
				if (SqlIns.Length == 0 && WndQry.Length > 0)
				{
					Rlt.skip(-FldRte);
				}
				else
				{
					for (int i = 1; i <= FldRte; i++)
					{
						if (Fnd_Prv_Rcd() == 0)
						{
							break;
						}
					}
				}
				// After a page jump in multi-select mode, each row is painted once highlighted and
				// once plain so picked rows show in red.
				if (GlobalConstants.PckLst == -1 && PckHghlt == -1)
				{
					for (int i = 1; i <= LstLne; i++)
					{
						Dsp_Hgh_Lit(i);
						Dsp_Unh_Lit(i);
					}
					PckHghlt = 0;
				}
			}
			CurPst = 1;
			// Row 1 is highlighted when scrolling, or when a list row has been highlighted before
			// and no tree row is highlighted.
			if (isScrolling || (LstCsr > -1 && VisibleHighlightRow == -1))
			{
				Dsp_Hgh_Lit(CurPst);
			}
			Drw_Hrz_Lin();
			Picture1.Redraw = true;
		}

		/// <summary>
		/// Paints the headings centred in their columns for visible columns from HScroll1.Value on,
		/// with a divider 4 pixels inside each right edge. The current sort column gets a blue
		/// arrow and other indexed columns a gray one, and the text is pushed right past the arrow.
		/// A 100-pixel column with a 40-pixel heading starts its text at 26, clear of the 13-pixel
		/// arrow.
		/// </summary>
		private void Dsp_Wnd_Hdg()
		{
			Picture2.Redraw = false;
			string FldStr = string.Empty;
			int TabPos = 0;
			string TmpDsc = string.Empty;

			if (FleNbr != null)
			{
				_arrows.Clear();
				Picture2.Cls();
				for (int FldRte = HScroll1.Value; FldRte <= HScroll1.Maximum; FldRte++)
				{
					if (ColHid[FldRte] == 0)
					{
						mbCodeBase.Field4 FldPst = new mbCodeBase.Field4(FleNbr, (short)(FldRte + 1));
						FldPst.len();
						char FldTyp = (char)FldPst.type();
						string sName = FldPst.name().ToLower();
						TmpDsc = sName;
						Picture2.CurrentX = (int)TabPos + (colSze[FldRte] - Picture2.TextWidth(HdgStr[FldRte])) / 2 - 4;
						if (CurIdx == TmpDsc)
						{
							//Add blue arrow
							_arrows.Add(new Arrow(new Point((int)TabPos, _arrowTop), imgArrows.Images["UpArrowBlue"]));
							if (Picture2.CurrentX < TabPos + _arrowSize.Width)
							{
								Picture2.CurrentX = (int)TabPos + _arrowSize.Width;
							}
						}
						else
						{
							// IdxStr holds tab-separated index aliases and this is a substring
							// test, so a field name found anywhere in it counts as indexed.
							if (IdxStr.IndexOf(TmpDsc) >= 0)
							{
								//Add grey arrow
								_arrows.Add(new Arrow(new Point((int)TabPos, _arrowTop), imgArrows.Images["UpArrowGray"]));
								if (Picture2.CurrentX < (int)TabPos + _arrowSize.Width)
								{
									Picture2.CurrentX = (int)TabPos + _arrowSize.Width;
								}
							}
							else if (Picture2.CurrentX < TabPos)
							{
								Picture2.CurrentX = (int)TabPos;
							}
						}
						FldStr = HdgStr[FldRte];

						while (FldStr.Length > 0 && ((Picture2.CurrentX + Picture2.TextWidth(FldStr)) > ((double)(TabPos + colSze[FldRte]) - 4)))
						{
							FldStr = FldStr.Substring(0, FldStr.Length - 1);
						}
						Picture2.CurrentY = 1;
						Picture2.Print(new object[] { FldStr });
						TabPos = TabPos + colSze[FldRte];
						Picture2.Line(new Point((int)TabPos - 4, 0), new Point((int)TabPos - 4, Picture2.Height), Color.Black);
					}
					if (TabPos > Picture2.Width)
					{
						//has gone off end of screen
						break;
					}
				}
				PaintArrows();
			}
			Picture2.Redraw = true;
		}

		/// <summary>
		/// Arrows are drawn after the text, 2 pixels below their recorded position.
		/// </summary>
		private void PaintArrows()
		{
			foreach (Arrow _arrow in _arrows)
			{
				Picture2.PaintPicture(_arrow.ArrowImage, _arrow.Location.X, _arrow.Location.Y + 2);
			}
		}

		/// <summary>
		/// Moves to the first record of the current set and returns -1 when one is found, 0
		/// otherwise. It has three modes. SqlIns scans from the top for a non-deleted record whose
		/// field contains the search text; WndQry uses Rlt; otherwise it finds the first
		/// non-deleted table record.
		/// </summary>
		private int Fnd_Fst_Rcd()
		{
			int FndFst = 0;
			string SchStr = string.Empty;
			string SchFld = string.Empty;
			int CurPst = 0;

			if (SqlIns.Length > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				CurPst = FleNbr.top();
				// For example, SqlIns "abcdefBOLT" means field "abcdef" containing "BOLT" in any
				// case.
				SchFld = SqlIns.Substring(0, Math.Min(SqlIns.Length, 6));
				SchStr = SqlIns.Substring(6).ToUpper();
				while (CurPst == 0)
				{
					if (FleNbr.deleted() == 0 && new mbCodeBase.Field4(FleNbr, SchFld).str().ToUpper().IndexOf(SchStr) >= 0)
					{
						FndFst = -1;

						Cursor.Current = Cursors.Default;
						return FndFst;
					}
					CurPst = FleNbr.skip(1);
				}
				Cursor.Current = Cursors.Default;
			}
			else
			{
				if (WndQry.Length > 0)
				{
					CurPst = Rlt.top();
					if (CurPst == 0)
					{
						return -1;
					}
					// When nothing matches the query, the relation goes to its bottom, the query
					// reverts to the class filter and the typed search is cleared.
					CurPst = Rlt.bottom();
					WndQry = LclSql;
					WndSch = "";
				}
				else 
				{
					CurPst = FleNbr.top();
					while (CurPst == 0)
					{
						if (FleNbr.deleted() == 0)
						{
							return -1;
						}
						CurPst = FleNbr.skip(1);
					}
				}
			}
			return FndFst;
		}

		/// <summary>
		/// Mirror of Fnd_Fst_Rcd, working backwards from the bottom; it returns -1 when a record is
		/// found. In query mode WndQry is left unchanged when nothing matches.
		/// </summary>
		private int Fnd_Lst_Rcd()
		{
			int FndLst = 0;
			string SchStr = string.Empty;
			string SchFld = string.Empty;
			int CurPst = 0;

			if (SqlIns.Length > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				CurPst = FleNbr.bottom();
				SchFld = SqlIns.Substring(0, Math.Min(SqlIns.Length, 6));
				SchStr = SqlIns.Substring(6).ToUpper();
				while (CurPst == 0)
				{
					if (FleNbr.deleted() == 0 && new mbCodeBase.Field4(FleNbr, SchFld).str().ToUpper().IndexOf(SchStr) >= 0)
					{
						FndLst = -1;

						Cursor.Current = Cursors.Default;
						return FndLst;
					}
					CurPst = FleNbr.skip(-1);
				}
				Cursor.Current = Cursors.Default;
			}
			else
			{
				if (WndQry.Length > 0)
				{
					CurPst = Rlt.bottom();
					if (CurPst == 0)
					{
						return -1;
					}
				}
				else
				{
					CurPst = FleNbr.bottom();
					while (CurPst == 0)
					{
						if (FleNbr.deleted() == 0)
						{
							return -1;
						}
						CurPst = FleNbr.skip(-1);
					}
				}
			}
			return FndLst;
		}

		/// <summary>
		/// Advances one record within the current set and returns -1 on success. On failure it
		/// returns 0; in the table and substring modes the cursor goes back to where it started,
		/// and in query mode it is left at Rlt.bottom.
		/// </summary>
		private int Fnd_Nxt_Rcd()
		{
			int FndNxt = 0;
			string SchStr = string.Empty;
			string SchFld = string.Empty;
			int LstPst = 0;

			if (SqlIns.Length > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				LstPst = FleNbr.recNo();
				// Without a valid current record, nothing is scanned and 0 is returned.
				if (LstPst <= FleNbr.recCount() && LstPst > 0)
				{
					SchFld = SqlIns.Substring(0, Math.Min(SqlIns.Length, 6));
					SchStr = SqlIns.Substring(6).ToUpper();
					while (FndNxt == 0)
					{
						FndNxt = FleNbr.skip(1);
						if (FndNxt == 0 && FleNbr.deleted() == 0 && new mbCodeBase.Field4(FleNbr, SchFld).str().ToUpper().IndexOf(SchStr) >= 0)
						{
							Cursor.Current = Cursors.Default;
							return -1;
						}
					}
					if (LstPst > 0)
					{
						FndNxt = FleNbr.go(LstPst);
					}
				}
				Cursor.Current = Cursors.Default;
			}
			else
			{
				if (WndQry.Length > 0)
				{
					while (FndNxt == 0)
					{
						FndNxt = Rlt.skip(1);
						if (FndNxt == 0)
						{
							return -1;
						}
					}
					FndNxt = Rlt.bottom();
				}
				else 
				{
					LstPst = FleNbr.recNo();
					if (LstPst <= FleNbr.recCount() && LstPst > 0)
					{
						while (FndNxt == 0)
						{
							FndNxt = FleNbr.skip(1);
							if (FndNxt == 0 && FleNbr.deleted() == 0)
							{
								return -1;
							}
						}
						if (LstPst > 0)
						{
							FndNxt = FleNbr.go(LstPst);
						}
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Steps back one record, mirroring Fnd_Nxt_Rcd: -1 on success. On failure the cursor
		/// returns to its start in the table and substring modes, or goes to Rlt.top in query mode.
		/// </summary>
		private int Fnd_Prv_Rcd()
		{
			int FndPrv = 0;
			string SchStr = string.Empty;
			string SchFld = string.Empty;
			int LstPst = 0;

			if (SqlIns.Length > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				LstPst = FleNbr.recNo();
				SchFld = SqlIns.Substring(0, Math.Min(SqlIns.Length, 6));
				SchStr = SqlIns.Substring(6).ToUpper();
				while (FndPrv == 0)
				{
					FndPrv = FleNbr.skip(-1);
					if (FndPrv == 0 && FleNbr.deleted() == 0 && new mbCodeBase.Field4(FleNbr, SchFld).str().ToUpper().IndexOf(SchStr) >= 0)
					{
						Cursor.Current = Cursors.Default;
						return -1;
					}
				}
				FndPrv = FleNbr.go(LstPst);
				Cursor.Current = Cursors.Default;
			}
			else
			{
				if (WndQry.Length > 0)
				{
					while (FndPrv == 0)
					{
						FndPrv = Rlt.skip(-1);
						if (FndPrv == 0)
						{
							return -1;
						}
					}
					FndPrv = Rlt.top();
				}
				else 
				{
					LstPst = FleNbr.recNo();
					while (FndPrv == 0)
					{
						FndPrv = FleNbr.skip(-1);
						if (FndPrv == 0 && FleNbr.deleted() == 0)
						{
							return -1;
						}
					}
					if (LstPst > 0)
					{
						FndPrv = FleNbr.go(LstPst);
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Fills a TreeView from tab-separated triples of number, description and level. Level 0
		/// entries read "number - description"; deeper entries read "number description" and are
		/// added only when an earlier entry one level up exists. Keys are "X" plus the trimmed
		/// number, and the node at index 1 is selected at the end, so at least two nodes are
		/// expected.
		/// </summary>
		private void Dsp_Cls_Lst(System.Windows.Forms.TreeView OutlineX, string LstStr)
		{

			string NdeKey = string.Empty;
			string NdeTxt = string.Empty;
			string PrtKey = string.Empty;
			int TmpLvl = 0;
			int[] NdeLvl = null;
			string[] NdeNbr = null;
			string[] NdeDsc = null;

			if (LstStr.Length > 0)
			{
				OutlineX.Visible = false;
				OutlineX.Nodes.Clear();
				while (LstStr.Length > 0)
				{
					TmpLvl = TmpLvl + 1;
					Array.Resize(ref NdeLvl, TmpLvl + 1);
					Array.Resize(ref NdeNbr, TmpLvl + 1);
					Array.Resize(ref NdeDsc, TmpLvl + 1);
					NdeNbr[TmpLvl] = MBString.Str_Nxt_Str(1, ref LstStr, "\t");
					NdeDsc[TmpLvl] = MBString.Str_Nxt_Str(1, ref LstStr, "\t");
					NdeLvl[TmpLvl] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstStr, "\t"));
					if (NdeLvl[TmpLvl] == 0)
					{
						NdeKey = "X" + NdeNbr[TmpLvl].Trim();
						NdeTxt = NdeNbr[TmpLvl].Trim() + " - " + NdeDsc[TmpLvl];
						OutlineX.Nodes.Add(NdeKey, NdeTxt, "leaf", "select");
					}
					else
					{
						for (var i = TmpLvl - 1; i >= 1; i--)
						{

							if (NdeLvl[i] == NdeLvl[TmpLvl] - 1)
							{
								PrtKey = "X" + NdeNbr[i].Trim();
								NdeKey = "X" + NdeNbr[TmpLvl].Trim();
								NdeTxt = NdeNbr[TmpLvl].Trim() + " " + NdeDsc[TmpLvl];
								OutlineX.Nodes.Add(NdeKey, NdeTxt, "leaf", "select");
								break;
							}
						}
					}
				}

				for (TmpLvl = 2; TmpLvl <= NdeNbr.GetUpperBound(0); TmpLvl++)
				{
					if (NdeLvl[TmpLvl] > NdeLvl[TmpLvl - 1])
					{
						OutlineX.Nodes[TmpLvl - 1].ImageKey = "close";
					}

				}
				OutlineX.SelectedNode = OutlineX.Nodes[1];
				OutlineX.Visible = true;
			}
		}

		/// <summary>
		/// A click elsewhere on the form closes the heading menu.
		/// </summary>
		private void LookupParts_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			if (List1.Visible)
			{
				List1.Visible = false;
			}
		}

		/// <summary>
		/// Saves the layout and resets PckLst and WndSrc to 0 so they do not carry into the next
		/// lookup.
		/// </summary>
		private void LookupParts_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			Sav_Wnd_Dft();
			GlobalConstants.PckLst = 0;
			GlobalConstants.WndSrc = 0;
		}

		/// <summary>
		/// Repaints the list only after load and outside Set_Tbl_Dft. It then recounts the tree
		/// rows and recomputes the tree scroll range before redrawing the tree.
		/// </summary>
		private void LookupParts_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
				return;


			// The conditional is -1 exactly when FrmDft is 0 and the form is not loading.
			if ((FrmDft == 0 & !FormIsLoading ? -1 : 0) != 0)
			{
				Dsp_Ful_Lst();
			}

			// A 289-pixel client area with rowHeight 20 gives 14 - 1 = 13 tree rows.
			TreeRows = (int)((pic_class.ClientRectangle.Height) / rowHeight) - 1;
			Setup_Scroll();
			Draw_Tree();
		}

		/// <summary>
		/// Draws each visible column's divider as a vertical line over the full list height, 4
		/// pixels inside the column's right edge. It stops at the first divider beyond the panel
		/// width.
		/// </summary>
		private void Drw_Hrz_Lin()
		{
			decimal TabAdj = 0;
			//For all displayed columns...

			for (var SetCol = HScroll1.Value; SetCol <= HScroll1.Maximum; SetCol++)
			{
				if (ColHid[SetCol] == 0)
				{
					TabAdj = TabAdj + colSze[SetCol];
					if (TabAdj < Picture1.Width)
					{
						Picture1.Line(new Point((int)TabAdj - 4, 0), new Point((int)TabAdj - 4, Picture1.Height), System.Drawing.ColorTranslator.FromOle(LineClr));
					}
					else
					{
						//If true, has gone off the end of the screen
						return;
					}
				}
			}

		}

		/// <summary>
		/// A horizontal scroll changes which columns LstLin holds, so the whole page is rebuilt
		/// instead of repainted from the cache.
		/// </summary>
		private void HScroll1_Change(int newScrollValue)
		{
			if (List1.Visible)
			{
				List1.Visible = false;
			}

			Dsp_Ful_Lst(true);
			FormManager.Frm_Set_Fcs(Picture1);


		}

		/// <summary>
		/// Applies the heading menu: item 0 hides the column last pressed in the headings (CurCol),
		/// and item 1 shows every column except those in SecHid.
		/// </summary>
		private void List1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (List1.SelectedIndex)
			{
				case 0:
					ColHid[CurCol] = -1;
					Dsp_Ful_Lst();
					break;
				case 1:
					ColHid = new int[_maxFieldCount];
					for (int j = 0; j < _maxFieldCount; j++)
					{
						if (SecHid[j] == -1)
						{
							ColHid[j] = -1;
						}
					}
					Dsp_Ful_Lst();
					break;
			}
			List1.Visible = false;
		}

		/// <summary>
		/// Choosing an item with the mouse or the arrow keys applies it at once.
		/// </summary>
		private void List1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			List1_Click(eventSender, eventArgs);
		}

		private void List1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			switch (keyAscii)
			{
				case 13:
					List1_Click(List1, eventArgs);
					break;

				// Escape is swallowed and the list stays open.
				case 27:
					keyAscii = 0;
					break;

			}

			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char) keyAscii;
		}

		/// <summary>
		/// Builds the record set from WndVal, WndSch and WndQry, selects the index, positions on
		/// the first record, sets NumRcd and repaints the page. It also re-enables the form and
		/// moves focus to the list.
		/// </summary>
		private void Mak_Rcd_Set()
		{
			string SchRcd = string.Empty;
			string SchStr = string.Empty;

			Cursor.Current = Cursors.WaitCursor;
			// Opening on a record number: if the record exists, the list is shown from it in
			// record-number order and the method ends. Either way WndVal and both queries are
			// cleared, so this happens only once.
			if (GlobalConstants.WndVal > 0 && WndQry == "")
			{
				CurIdx = "recnum";
				LstIdx = "recnum";
				FleNbr.select("recnum");
				if (FleNbr.seek(GlobalConstants.WndVal.ToString()) == 0)
				{
					NumRcd = 1;
					GlobalConstants.WndVal = 0;
					WndQry = "";
					SqlIns = "";
					Dsp_Ful_Lst();
					this.Enabled = true; //context menu earlier disabled the form so reenable it now.
					Cursor.Current = Cursors.Default;
					return;
				}
				GlobalConstants.WndVal = 0;
				WndQry = "";
				SqlIns = "";
			}

			if (WndSch.Length > 0)
			{
				// The typed search becomes a filter on the current sort field, built according to
				// that field's type.
				char idxFldType = new mbCodeBase.Field4(FleNbr, CurIdx).type();
				switch(idxFldType)
				{
					case 'D':
						// A date that does not parse leaves the set as it was.
						SchStr = MBDate.FormatDate(WndSch);
						if (SchStr == string.Empty)
						{
							this.Enabled = true;
							Cursor.Current = Cursors.Default;
							return;
						}
						WndQry = CurIdx + "= CTOD('" + MBDate.SwapCanadianFormat(SchStr) + " ')";
						break;
					case 'C':
						// A leading * asks for a contains test, using the xBase $ operator, on the
						// rest of the text.
						if (WndSch.Substring(0, Math.Min(WndSch.Length, 1)) == "*")
						{
							WndQry = "UPPER(" + CurIdx + ") $ '" + WndSch.Substring(1).ToUpper() + " '";
						}
						else if (WndSch.IndexOf('"') >= 0) 
						{
							WndQry = "UPPER(" + CurIdx + ") = \"" + WndSch.ToUpper().Replace("\"", "'") + "\"";
						}
						else 
						{
							WndQry = "UPPER(" + CurIdx + ") = \"" + WndSch.ToUpper() + "\"";
						}
						break;
					default:
						// Other field types get an equality test only when Str_Not_Ins reports
						// false for the digit set; otherwise WndQry keeps its previous value.
						if (!MBString.Str_Not_Ins(0, WndSch, "01234567890"))
						{
							WndQry = CurIdx + " = " + WndSch;
						}
						break;
				}
			}
			if (WndQry.Trim().Length > 0)
			{
				// The query excludes deleted records; the plain-table path skips them in the Fnd_
				// helpers instead.
				SchRcd = WndQry + " .AND. .NOT. Deleted()";
				Rlt.querySet(SchRcd);
				SqlOrd = CurIdx;
				FleNbr.select(SqlOrd);
				Rlt.skipEnable(1);
			}
			else
			{
				// An empty CurIdx or "0" means no index tag, so records come in natural order.
				if (string.IsNullOrEmpty(CurIdx) || CurIdx.Trim() == "0")
				{
					FleNbr.select();
				}
				else 
				{
					FleNbr.select(CurIdx);
				}
			}
			// NumRcd becomes a 0 or 1 flag for whether the set has any record.
			if (Fnd_Fst_Rcd() == -1)
			{
				NumRcd = 1;
			}
			else
			{
				NumRcd = 0;
			}

			Dsp_Ful_Lst();
			this.Enabled = true; //context menu earlier disabled the form so reenable it now.
			
			Cursor.Current = Cursors.Default;
			FormManager.Frm_Set_Fcs(Picture1);
		}

		/// <summary>
		/// Appends the key of every non-deleted record in the set to DlgTxt as a comma list without
		/// spaces, then closes. With a query the key is field 2 for jobphs, biditm, srvloc and
		/// srveqp and field 1 otherwise; without one it is field 1 for every table.
		/// </summary>
		public void Mnu_PickAll_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string TmpStr = string.Empty;
			int ErrNbr = 0;
			try
			{
				if (WndQry.Length > 0)
				{
					ErrNbr = Rlt.top();
					while (ErrNbr == 0)
					{
						if (FleNbr.deleted() == 0)
						{
							switch (GlobalConstants.WndTbl)
							{
								case "jobphs":
								case "biditm":
								case "srvloc":
								case "srveqp":
									GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + TmpStr + new mbCodeBase.Field4(FleNbr, 2).getDouble().ToString();
									break;
								default:
									GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + TmpStr + new mbCodeBase.Field4(FleNbr, 1).getDouble().ToString();
									break;
							}

							TmpStr = ",";
						}
						ErrNbr = Rlt.skip(1);
					}
				}
				else
				{
					ErrNbr = FleNbr.top();
					while (ErrNbr == 0)
					{
						if (FleNbr.deleted() == 0)
						{
							GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + TmpStr + new mbCodeBase.Field4(FleNbr, 1).getDouble().ToString();
							TmpStr = ",";
						}
						ErrNbr = FleNbr.skip(1);
					}
				}
				Close();
			}
			catch (Exception ex)
			{
				PortTroubleshooting.Report_OnErrorResumeNext_Error("LookupParts", "Mnu_PickAll_Click", ex.Message);
			}

		}

		/// <summary>
		/// Returns the picked keys joined with ", ", skipping slots zeroed by deselection: slots
		/// {12, 0, 30} give "12, 30". With nothing ever picked it shows a message and keeps the
		/// window open.
		/// </summary>
		public void Mnu_Pick_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string ErrMsg = string.Empty;
			string CmaStr = string.Empty;
			if (NumPck > 0)
			{
				for (var LopCnt = 1; LopCnt <= NumPck; LopCnt++)
				{
					if (Picked[LopCnt] > 0)
					{
						GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + CmaStr + Picked[LopCnt].ToString();
						CmaStr = ", ";
					}

				}
				Close();
				return;
			}
			ErrMsg = "No items selected!";
			MBMessageBox.mbMsgBox(ErrMsg, (int)MBMessageBox.mbMsgBoxFlags.mbInformation, "");
			FormManager.Frm_Set_Fcs(Picture1);
		}

		/// <summary>
		/// Pages down by moving up to NumLne - CurPst records, so the record on the last row
		/// becomes the top of the new page: with 13 rows and row 1 current it moves 12 records.
		/// With Shift in multi-select mode, each row passed and the row landed on are added to
		/// Picked unless already there. When no move is possible short of the last row, it beeps
		/// and stops the auto-repeat timer.
		/// </summary>
		private void Pge_Dwn_Key() //Nxt_Pag - 2 - Page down
		{
			int ErrNbr = 0;

			if (NumRcd > 0)
			{
				for (ErrNbr = 0; ErrNbr < NumLne - CurPst; ErrNbr++)
				{
					if (Fnd_Nxt_Rcd() == 0)
					{
						break;
					}
					if ((_shiftPressed) && (GlobalConstants.PckLst != 0))
					{
						decimal newPick = LstPck[CurPst + ErrNbr];
						// A Sch_Num_Cur result of 0 means the key is not yet picked.
						int ii = MBNumber.Sch_Num_Cur(1, Picked, newPick, NumPck);
						if (ii == 0)
						{
							NumPck++;
							Array.Resize(ref Picked, NumPck + 1);
							Picked[NumPck] = newPick;
						}
					}
				}
				if (ErrNbr == 0 && CurPst != NumLne)
				{
					Console.Beep();
					Timer1.Enabled = false;
					return;
				}
				if ((_shiftPressed) && (GlobalConstants.PckLst != 0))
				{
					decimal newPick = LstPck[CurPst + ErrNbr];
					int ii = MBNumber.Sch_Num_Cur(1, Picked, newPick, NumPck);
					if (ii == 0)
					{
						NumPck++;
						Array.Resize(ref Picked, NumPck + 1);
						Picked[NumPck] = newPick;
					}
				}
				PckHghlt = -1;
				Dsp_Ful_Lst();
				Dsp_Hgh_Lit(CurPst);
			}
		}

		/// <summary>
		/// Moves back up to NumLne - 1 records and redraws with the new top, so on a full move the
		/// old top row ends up on the last row. With Shift in multi-select mode, rows 1 up to the
		/// number of records moved are picked. When there is nothing to move back over, it beeps
		/// and stops the timer.
		/// </summary>
		private void Pge_Up_Key()
		{
			int ErrNbr = 0;


			if (NumRcd > 0)
			{
				for (ErrNbr = 0; ErrNbr < NumLne - 1; ErrNbr++)
				{
					if (Fnd_Prv_Rcd() == 0) break;
				}

				if (ErrNbr > 0)
				{
					PckHghlt = -1;
					Dsp_Ful_Lst();
					if ((_shiftPressed) && (GlobalConstants.PckLst != 0))
					{
						for (var i = 1; i <= ErrNbr; i++)
						{
							decimal newPick = LstPck[i];
							int ii = MBNumber.Sch_Num_Cur(1, Picked, newPick, NumPck);
							if (ii == 0)
							{
								NumPck++;
								Array.Resize(ref Picked, NumPck + 1);
								Picked[NumPck] = newPick;
							}
						}
						PckHghlt = -1;
						Dsp_Ful_Lst();
					}
					Dsp_Hgh_Lit(CurPst);
				}
				else
				{
					Console.Beep();
					Timer1.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Up and Down move the tree selection one row, scrolling at an edge, and refilter the
		/// list; Right and Left expand or collapse the selected branch. A row without children has
		/// no sign, so Right and Left do nothing there.
		/// </summary>
		private void pic_class_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Down:
					// The lower-edge test compares ThisRow with NumLne, the list's row count.
					if (ClickRow >= 0 && ClickRow < ClassNumber.GetUpperBound(1))
					{
						if (ThisRow == NumLne)
						{
							SetVscrollValue(VScroll1.Value + 1);
						}
						else
						{
							ThisRow += 1;
						}
						UpdateTreeForCurrentRow();
					}
					break;
				case Keys.Up:
					if (ClickRow > 0)
					{
						if (ThisRow == 0)
						{
							SetVscrollValue(VScroll1.Value - 1);
						}
						else
						{
							ThisRow -= 1;
						}
						UpdateTreeForCurrentRow();
					}
					break;
				case Keys.Right:
					ManageTreeState(GetCurrentlySelectedRowImage(), true);
					break;
				case Keys.Left:
					ManageTreeState(GetCurrentlySelectedRowImage(), false);
					break;
			}
		}

		/// <summary>
		/// MouseDown has already set ClickRow, so the click filters by that row.
		/// </summary>
		private void pic_class_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			SelectTheClass();
		}

		/// <summary>
		/// Filters the list by the class at ClickRow: on prtcls for tkfprt, adding csttyp = 2 when
		/// only labor parts are wanted, and on asmcls for assemb; other tables keep WndQry. A class
		/// number of 0, the "All Classes" row, clears every filter. WndSch is cleared and the list
		/// is rebuilt.
		/// </summary>
		private void SelectTheClass()
		{
			if (List1.Visible)
			{
				List1.Visible = false;
			}
			WndSch = "";
			if (MBString.Str_Num_Val(ClassNumber[DimIdx, ClickRow]) > 0)
			{
				switch (GlobalConstants.WndTbl.ToLower())
				{
					case "tkfprt":
						WndQry = "prtcls =" + ClassNumber[DimIdx, ClickRow];
						_lastClass = ClassNumber[DimIdx, ClickRow];
						if (mblnOnlyLaborParts)
						{
							WndQry = WndQry + " .AND. csttyp = 2";
						}
						SqlIns = "";
						break;
					case "assemb":
						WndQry = "asmcls =" + ClassNumber[DimIdx, ClickRow];
						_lastClass = ClassNumber[DimIdx, ClickRow];
						SqlIns = "";
						break;
					default:
						break;
				}

				LclSql = WndQry;
				Text1.Text = "";
			}
			else
			{
				_lastClass = "0";
				WndQry = "";
				SqlIns = "";
				LclSql = "";
			}

			// The & is doubled so the label shows it instead of treating it as a mnemonic marker.
			classTitleLabel.Text = GetClassNumberAndName().Replace("&", "&&");

			// Asks the rebuild to repaint picked rows in red.
			PckHghlt = -1;
			Mak_Rcd_Set();
			Dsp_Unh_Lit(LstCsr);
			FormManager.Frm_Set_Fcs(pic_class);
		}

		/// <summary>
		/// Maps the click to a tree row, where rows start PIXELS_155_TWIPS down. At dpiFactor 1, Y
		/// 55 gives floor(44 / 20) = 2, and with the tree scrolled to 5 that is row 7. Clicks above
		/// the first row are ignored.
		/// </summary>
		private void pic_Class_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Y = eventArgs.Y;

			if (Y >= PIXELS_155_TWIPS)
			{
				ThisRow = (int)Math.Floor((Y - PIXELS_155_TWIPS) / (double)rowHeight);
				if (ThisRow + VScroll1.Value <= ClassNumber.GetUpperBound(1))
				{
					ClickRow = ThisRow + VScroll1.Value;
					if (ClickRow > -1)
					{
						Highlight_Row(-1);
					}
				}
				if (ClickRow < 0)
				{
					ClickRow = 0;
					return;
				}
				Draw_Tree();
			}
		}

		/// <summary>
		/// Each wheel event moves the tree three rows whatever its Delta size; the clamped
		/// assignment redraws the tree through ValueChanged.
		/// </summary>
		private void pic_class_MouseWheel(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			if (eventArgs.X > 0 && eventArgs.X < pic_class.Width && eventArgs.Y > 0 && eventArgs.Y < pic_class.Height)
			{
				int ThreeScrolldown = 0;
				if (eventArgs.Delta > 0)
				{
					ThreeScrolldown = -3;
				}
				if (eventArgs.Delta < 0)
				{
					ThreeScrolldown = 3;
				}

				int ScrollValue = VScroll1.Value + ThreeScrolldown;
				this.SetVscrollValue(ScrollValue);
			}
		}

		/// <summary>
		/// In multi-select mode this toggles the pick of the current row's key. Otherwise it
		/// returns field WndSrc + 1 of the current record through DlgTxt and closes. Both rely on
		/// the cursor being on row CurPst.
		/// </summary>
		private void Picture1_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			int ErrNbr = 0;
			int PckPst = 0;
			decimal PckKey = 0;
			try
			{
				if (NumRcd > 0)
				{
					if (GlobalConstants.PckLst == -1)
					{
						PckKey = LstPck[CurPst];
						PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
						if (PckPst > 0)
						{
							// Deselection zeroes the slot; NumPck is not reduced.
							Picked[PckPst] = 0;
						}
						else
						{
							NumPck = NumPck + 1;
							Array.Resize(ref Picked, NumPck + 1);
							Picked[NumPck] = PckKey;
						}
						Dsp_Hgh_Lit(CurPst);
					}
					else
					{
						GlobalConstants.DlgTxt = CBFunctions.Dbs_Fld_Val(ErrNbr, FleNbr, "", GlobalConstants.WndSrc + 1);
						Close();
					}
				}
			}
			catch (Exception ex)
			{
				MBMessageBox.mbMsgBox("Unable to continue: " + ex.Message);
			}
		}

		/// <summary>
		/// Enter picks as a double-click does and Escape closes. Printable characters and Backspace
		/// move into the search box and start an incremental search there.
		/// </summary>
		private void Picture1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			if (keyAscii == 13)	   //enter
			{
				MseRcd = 1;
				Picture1_DoubleClick(Picture1, new System.EventArgs());
				return;
			}
			else if (keyAscii == 27)	   //escape
			{
				keyAscii = 0;
				Mnu_Exit_Click(Mnu_Exit, new System.EventArgs());
				return;
			}
			else if (keyAscii == 8)	   //backspace
			{
				if (SchWrd != "")
				{
					ClearTreeSelection();
					FormManager.Frm_Set_Fcs(Text1);
					Text1_KeyPress(Text1, eventArgs);
					// Text1_KeyPress has already searched on the shortened text; this mirrors the
					// deletion in the box.
					Text1.Text = Text1.Text.Substring(0, Math.Max(0, Text1.Text.Length - 1));
					Text1.SelectionStart = Text1.Text.Length;
				}
			}
			else if (keyAscii >= 33 && keyAscii <= 126)
			{
				//Alphanumeric only
				ClearTreeSelection();
				FormManager.Frm_Set_Fcs(Text1);
				Text1_KeyPress(Text1, eventArgs);
				// The box is set to the typed character alone.
				Text1.Text = Convert.ToChar(keyAscii).ToString();
				Text1.SelectionStart = Text1.Text.Length;
			}
		}

		/// <summary>
		/// Handles navigation from PreviewKeyDown so the arrow keys reach the panel. Modifier 1
		/// records Shift and 2 records Ctrl for the mouse and paging handlers, and KeyUp recomputes
		/// both. Ctrl+Up or Ctrl+Down in multi-select mode toggles the current row before moving.
		/// </summary>
		private void Picture1_KeyDown(object sender, PreviewKeyDownEventArgs e)
		{

			if (NumRcd > 0)
			{
				int KeyCode = (int)e.KeyCode;
				int Shift = EventArgsTranslator.GetVB6ModifierValueFromKey(e.Modifiers);
				//0=0 1=Shift 2=ctrl 4=alt
				if (Shift == 1)
				{
					_shiftPressed = true;
				}
				if (Shift == 2)
				{
					_ctrlPressed = true;
				}
				switch ((Keys)KeyCode)
				{
					case Keys.Home:
						mbToolBar1.toolStrip_DataControl.Items["btnFirst"].PerformClick();
						break;
					case Keys.End:
						mbToolBar1.toolStrip_DataControl.Items["btnLast"].PerformClick();
						break;
					case Keys.Left:
						// Left and Right scroll one column and rebuild the page through the
						// EndScroll path.
						if (HScroll1.Value > 0)
						{
							HScroll1.Value -= 1;
							HScroll1_Scroll(HScroll1, new ScrollEventArgs(ScrollEventType.EndScroll, HScroll1.Value));
						}
						break;
					case Keys.Up:
						if ((e.Control) && (GlobalConstants.PckLst != 0))
						{
							Picture1_DoubleClick(Picture1, new System.EventArgs());
						}
						Scl_Wnd_Up();
						Picture1.Refresh();
						break;
					case Keys.Right:
						if (HScroll1.Value < HScroll1.Maximum)
						{
							HScroll1.Value += 1;
							HScroll1_Scroll(HScroll1, new ScrollEventArgs(ScrollEventType.EndScroll, HScroll1.Value));
						}
						break;
					case Keys.Down:
						if ((e.Control) && (GlobalConstants.PckLst != 0))
						{
							Picture1_DoubleClick(Picture1, new System.EventArgs());
						}
						Scl_Wnd_Dwn();
						Picture1.Refresh();
						break;
					case Keys.Delete:
						// Delete hides the column last pressed in the headings.
						ColHid[CurCol] = -1;
						Dsp_Ful_Lst();
						break;
					case Keys.PageUp:
						Pge_Up_Key();
						break;
					case Keys.PageDown:
						Pge_Dwn_Key();
						break;
				}
			}
		}

		/// <summary>
		/// A Ctrl-click toggles the clicked row's pick and makes that row the anchor; a Shift-click
		/// adds every row between the anchor MseRcd and the clicked row. A plain left click moves
		/// the highlight and steps the cursor by the row difference so the current record stays on
		/// row CurPst: going from row 2 to row 5 takes three Fnd_Nxt_Rcd calls.
		/// </summary>
		private void Picture1_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000; //0=no mouse button 1=left 2=right 4= middle
			int Y = eventArgs.Y;
			int ErrNbr = 0;
			decimal PckKey = 0;
			int PckPst = 0;

			if (List1.Visible) List1.Visible = false;
			Text1.Text = string.Empty;

			if ((_ctrlPressed) || ((_shiftPressed) && (NumRcd > 0) && (Button == 1) && (GlobalConstants.PckLst != 0) && (LstHgh != MseRcd)))
			{
				// 1-based row under the pointer: Y 85 with rowHeight 20 gives row 5.
				ErrNbr = (Y / rowHeight) + 1;

				if ((ErrNbr > 0) && (ErrNbr <= NumLne) && (ErrNbr != LstHgh))
				{
					// Erases the previous selection outline, then outlines the range from the
					// anchor to the new row.
					if (LstHgh < MseRcd)
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) + bottomOfRow), new Point(Picture1.Width, (((LstHgh - 1) * rowHeight) - 2)), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.B);
					else
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) - 2), new Point(Picture1.Width, ((LstHgh - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.B);

					if (ErrNbr < MseRcd)
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) + bottomOfRow), new Point(Picture1.Width, (((ErrNbr - 1) * rowHeight) - 2)), System.Drawing.ColorTranslator.FromOle(HighLit), VbxRectangleFlag.B);
					else
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) - 2), new Point(Picture1.Width, ((ErrNbr - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(HighLit), VbxRectangleFlag.B);
					LstHgh = ErrNbr;
				}
				if (_ctrlPressed)
				{
					Dsp_Hgh_Lit(LstHgh);
					PckKey = LstPck[LstHgh];
					PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
					if (PckPst > 0)
					{
						Picked[PckPst] = 0;
					}
					else
					{
						NumPck = NumPck + 1;
						Array.Resize(ref Picked, NumPck + 1);
						Picked[NumPck] = PckKey;
					}

					MseRcd = (int)(Y / rowHeight) + 1;
					CurPst = MseRcd;
				}
				if (_shiftPressed)
				{

					if (MseRcd <= LstHgh)
					{
						for (var i = MseRcd; i <= LstHgh; i++)
						{
							PckKey = LstPck[i];
							PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
							if (PckPst == 0)
							{
								NumPck = NumPck + 1;
								Array.Resize(ref Picked, NumPck + 1);
								Picked[NumPck] = PckKey;
							}
						}
					}
					else
					{
						for (var i = MseRcd; i >= LstHgh; i--)
						{
							PckKey = LstPck[i];
							PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
							if (PckPst == 0)
							{
								NumPck = NumPck + 1;
								Array.Resize(ref Picked, NumPck + 1);
								Picked[NumPck] = PckKey;
							}
						}
					}
				}
				// Clears and repaints every row so picked rows show in red, then restores the
				// highlight and dividers.
				Picture1.Cls();
				for (var i = 1; i <= NumLne; i++)
				{
					Dsp_Unh_Lit(i);
				}
				Dsp_Hgh_Lit(CurPst);
				Drw_Hrz_Lin();
				LstHgh = 0;

			}
			else if (NumRcd > 0 && Button == 1)
			{
				MseRcd = (int)(Y / rowHeight) + 1;
				ErrNbr = MseRcd - LstCsr;
				// Clicks below the last filled row are ignored.
				if (MseRcd <= LstLne)
				{
					CurPst = MseRcd;
					Dsp_Unh_Lit(LstCsr);
					Dsp_Hgh_Lit(MseRcd);
					if (ErrNbr > 0)
					{
						for (var i = 1; i <= ErrNbr; i++)
						{
							if (Fnd_Nxt_Rcd() == 0) break;
						}
					}
					else
					{
						for (var i = 1; i <= System.Math.Abs(ErrNbr); i++)
						{
							if (Fnd_Prv_Rcd() == 0) break;

						}

					}
					Drw_Hrz_Lin();
				}
			}

			if (eventArgs.Button == MouseButtons.Left)
			{
				FormManager.Frm_Set_Fcs(Picture1);
			}
		}

		/// <summary>
		/// While the left button drags in multi-select mode, outlines the rows from the press row
		/// MseRcd to the row under the pointer. LstHgh remembers the last outlined row so the
		/// outline is redrawn only when the row changes.
		/// </summary>
		private void Picture1_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{

			int Button = (int)eventArgs.Button / 0x100000; //0=no mouse button 1=left 2=right 4= middle
			int Y = eventArgs.Y;

			int ErrNbr = 0;
			if (Picture1.Cursor == Cursors.Default && (NumRcd > 0) && (Button == 1) && (GlobalConstants.PckLst != 0))
			{
				ErrNbr = (Y / rowHeight) + 1;
				if (ErrNbr > 0 && ErrNbr <= NumLne && ErrNbr != LstHgh)
				{
					if (LstHgh < MseRcd)
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) + bottomOfRow), new Point(Picture1.Width, ((LstHgh - 1) * rowHeight) - 2), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.B);
					else
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) - 2), new Point(Picture1.Width, ((LstHgh - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.B);

					if (ErrNbr < MseRcd)
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) + bottomOfRow), new Point(Picture1.Width, ((ErrNbr - 1) * rowHeight) - 2), System.Drawing.ColorTranslator.FromOle(HighLit), VbxRectangleFlag.B);
					else
						Picture1.Line(new Point(0, ((MseRcd - 1) * rowHeight) - 2), new Point(Picture1.Width, (ErrNbr - 1) * rowHeight + bottomOfRow), System.Drawing.ColorTranslator.FromOle(HighLit), VbxRectangleFlag.B);
					LstHgh = ErrNbr;
				}
			}
		}

		/// <summary>
		/// Ends a drag by toggling the pick of every row in the range, both ends included: a drag
		/// from row 2 to row 4 toggles rows 2, 3 and 4. LstHgh is cleared on every release.
		/// </summary>
		private void Picture1_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000; //0=no mouse button 1=left 2=right 4= middle
			decimal PckKey = 0;
			int PckPst = 0;

			if ((NumRcd > 0) && (Button == 1) && (GlobalConstants.PckLst != 0) && (LstHgh > 0) && (LstHgh != MseRcd))
			{
				if (MseRcd <= LstHgh)
				{
					for (var i = MseRcd; i <= LstHgh; i++)
					{
						PckKey = LstPck[i];
						PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
						if (PckPst > 0)
						{
							Picked[PckPst] = 0;
						}
						else
						{
							NumPck = NumPck + 1;
							Array.Resize(ref Picked, NumPck + 1);
							Picked[NumPck] = PckKey;
						}
					}
				}
				else
				{
					for (var i = MseRcd; i >= LstHgh; i--)
					{
						PckKey = LstPck[i];
						PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, NumPck);
						if (PckPst > 0)
						{
							Picked[PckPst] = 0;
						}
						else
						{
							NumPck = NumPck + 1;
							Array.Resize(ref Picked, NumPck + 1);
							Picked[NumPck] = PckKey;
						}
					}
				}
				Picture1.Cls();
				for (var i = 1; i <= NumLne; i++)
				{
					Dsp_Unh_Lit(i);
				}
				Dsp_Hgh_Lit(CurPst);
				Drw_Hrz_Lin();
			}
			LstHgh = 0;
		}

		/// <summary>
		/// Wheel turns are replayed as three Up or Down arrow keys, so they scroll through the
		/// normal key handling.
		/// </summary>
		private void Picture1_MouseWheel(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			if (eventArgs.X > 0 && eventArgs.X < Picture1.Width && eventArgs.Y > 0 && eventArgs.Y < Picture1.Height)
			{
				if (eventArgs.Delta > 0)
				{
					System.Windows.Forms.SendKeys.Send("{UP}{UP}{UP}");
				}
				if (eventArgs.Delta < 0)
				{
					System.Windows.Forms.SendKeys.Send("{DOWN}{DOWN}{DOWN}");
				}
			}
		}

		/// <summary>
		/// After a left press on a heading, rebuilds the set when the sort index changed and
		/// otherwise just repaints.
		/// </summary>
		private void Picture2_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (MseBtn == 1)
			{
				if (LstIdx != CurIdx)
				{
					Mak_Rcd_Set();
					LstIdx = CurIdx;
				}
				else
				{
					Dsp_Ful_Lst();
				}
				FormManager.Frm_Set_Fcs(Picture1);
			}
		}

		/// <summary>
		/// Finds the visible column under the pointer: within 4 pixels of its divider a resize
		/// starts, and inside the column it becomes CurCol. A left press on an indexed column makes
		/// it the sort index. Any other button opens the hide/show menu at the pointer, shifted
		/// left to stay inside the form.
		/// </summary>
		private void Picture2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000; //0=no mouse button 1=left 2=right 4= middle
			int X = eventArgs.X;
			string TmpDsc = string.Empty;
			decimal TabPos = 0;
			int InSet = 0;
			int ColPst = 0;
			MseBtn = Button;

			for (ColPst = HScroll1.Value; ColPst <= HScroll1.Maximum; ColPst++)
			{
				if (ColHid[ColPst] == 0)
				{
					// The divider sits 4 pixels inside the column's right edge: a 100-pixel column
					// starting at 0 has it at 96, so X from 93 to 99 grabs it.
					if (Math.Abs(X - ((int)(TabPos + colSze[ColPst]) - 4)) < 4)
					{
						// Stored 1-based so that 0 can mean no resize.
						CurMve = ColPst + 1;
						CurCol = ColPst;
						CurXPs = X;
						break;
					}
					else if (X > (int)TabPos && X < (int)(TabPos + colSze[ColPst]))
					{
						CurCol = ColPst;
						InSet = -1;
						break;
					}
					TabPos = TabPos + colSze[ColPst];
				}
			}
			if (MseBtn == 1)
			{
				if (List1.Visible)
				{
					List1.Visible = false;
				}
				if (InSet != 0)
				{
					TmpDsc = new mbCodeBase.Field4(FleNbr, (short)(ColPst + 1)).name().ToLower();
					if (IdxStr.IndexOf(TmpDsc) >= 0)
					{
						CurIdx = TmpDsc;
						_ignoreDefaultSort = false;
					}
				}
			}
			else
			{
				if (((int)(X + Picture2.Left)) > (int)(this.Width - List1.Width))
				{
					List1.Left = this.Width - List1.Width - Picture2.Left;
				}
				else
				{
					List1.Left = X;
				}
				List1.Visible = true;

				FormManager.Frm_Set_Fcs(List1);
			}
		}

		/// <summary>
		/// When no resize is under way, shows the sizing cursor over dividers. During a resize,
		/// adds the pointer movement to the column width, clamped between PIXELS_300_TWIPS and the
		/// list width, and repaints only the headings.
		/// </summary>
		private void Picture2_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{

			int X = eventArgs.X;
			decimal TabPos = 0;

			if (CurMve == 0)
			{
				for (var ColPst = HScroll1.Value; ColPst <= HScroll1.Maximum; ColPst++)
				{
					if (ColHid[ColPst] == 0)
					{
						if (Math.Abs(X - ((int)(TabPos + colSze[ColPst]) - 4)) < 4)
						{
							Picture2.Cursor = Cursors.SizeWE;
							return;
						}
						TabPos = TabPos + colSze[ColPst];
					}
				}
				Picture2.Cursor = Cursors.Default;
				return;
			}
			colSze[CurMve - 1] = colSze[CurMve - 1] + X - CurXPs;
			if (colSze[CurMve - 1] < PIXELS_300_TWIPS)
			{
				colSze[CurMve - 1] = PIXELS_300_TWIPS;
			}
			if (colSze[CurMve - 1] > Picture1.Width)
			{
				colSze[CurMve - 1] = Picture1.Width;
			}
			CurXPs = X;
			Dsp_Wnd_Hdg();
		}

		/// <summary>
		/// Ending a resize rebuilds the set so rows are repainted at the new widths; this also
		/// returns to the first record.
		/// </summary>
		private void Picture2_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs) 
		{
			if (CurMve > 0)
			{
				CurMve = 0;
				Mak_Rcd_Set();
			}
		}

		/// <summary>
		/// Moves one record down. Above the last row only the highlight moves. On the last row the
		/// painted image shifts up one row, the caches shift with it, and the new record is painted
		/// on the bottom row. At the end of the set it beeps and stops auto-repeat.
		/// </summary>
		private void Scl_Wnd_Dwn()
		{
			//Table scroll down one line
			if (NumRcd > 0)
			{
				if (Fnd_Nxt_Rcd() == 0)
				{
					Console.Beep();
					Timer1.Enabled = false;
					return;
				}
				if (CurPst < NumLne)
				{
					CurPst = CurPst + 1;
					Dsp_Unh_Lit(LstCsr);
					Dsp_Hgh_Lit(CurPst);
					Drw_Hrz_Lin();
				}
				else
				{
					Dsp_Unh_Lit(LstCsr);
					Picture1.ShiftImage(0, -rowHeight);
					for (var i = 1; i <= LstLin.GetUpperBound(0) - 1; i++)
					{
						LstLin[i] = LstLin[i + 1];
						LstPck[i] = LstPck[i + 1];
					}
					Dsp_Wnd_Lin(NumLne);
					Dsp_Hgh_Lit(CurPst);
					Drw_Hrz_Lin();
				}
			}
		}

		/// <summary>
		/// Mirror of Scl_Wnd_Dwn. On row 1 the image shifts down, the caches move down one slot,
		/// growing first if the page was short, and the new record is painted on row 1; a short
		/// page gains one filled row.
		/// </summary>
		private void Scl_Wnd_Up()
		{
			//Table scroll up one line
			if (NumRcd > 0)
			{
				if (Fnd_Prv_Rcd() == 0)
				{
					Console.Beep();
					Timer1.Enabled = false;
					return;
				}
				if (CurPst > 1)
				{
					CurPst = CurPst - 1;
					Dsp_Unh_Lit(LstCsr);
					Dsp_Hgh_Lit(CurPst);
					Drw_Hrz_Lin();
				}
				else
				{
					Dsp_Unh_Lit(LstCsr);
					Picture1.ShiftImage(0, rowHeight);
					if (LstLin.GetUpperBound(0) < NumLne)
					{
						Array.Resize(ref LstLin, LstLin.GetUpperBound(0) + 2);
						Array.Resize(ref LstPck, LstPck.GetUpperBound(0) + 2);
					}
					for (var i = LstLin.GetUpperBound(0); i >= 1; i--)
					{
						LstLin[i] = LstLin[i - 1];
						LstPck[i] = LstPck[i - 1];
					}
					Dsp_Wnd_Lin(1);
					Dsp_Hgh_Lit(CurPst);
					if (LstLne < NumLne)
					{
						LstLne = LstLne + 1;
					}
					Drw_Hrz_Lin();
				}
			}
		}

		/// <summary>
		/// KeyPress fires before the box's text changes, so the search word is built from the
		/// current text plus the typed key, or without its last character for Backspace. Enter runs
		/// a full filtered search through WndSch instead, and Escape closes.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			if (keyAscii == 13)	   //enter
			{
				ClearTreeSelection();
				keyAscii = 0;
				if (Text1.Text.Length > 0)
				{
					WndSch = Text1.Text.Trim();
					Mak_Rcd_Set();
				}
				FormManager.Frm_Set_Fcs(Picture1);
			}
			else if (keyAscii == 27)	   //escape
			{
				keyAscii = 0;
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
			else if (keyAscii == 8)	   //backspace
			{
				SchWrd = Text1.Text;
				if (SchWrd != "")
				{
					ClearTreeSelection();
					SchWrd = SchWrd.Substring(0, SchWrd.Length - 1);
					Search_For_Text(SchWrd);
				}
			}
			else if (keyAscii >= 33 && keyAscii <= 126)
			{
				ClearTreeSelection();
				if (keyAscii == 34)
				{
					// A typed double quote is searched as a single quote.
					SchWrd = Text1.Text + "'";
				}
				else if (Text1.SelectionLength == Text1.Text.Length)
				{
					SchWrd = Convert.ToChar(keyAscii).ToString();
				}
				else
				{
					SchWrd = Text1.Text.Replace("\"", "''") + Convert.ToChar(keyAscii).ToString();
				}
				Search_For_Text(SchWrd);
			}
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		/// <summary>
		/// When a class filter is active, returns the tree to the All Classes row so a search
		/// covers every record. Focus goes back to the search box because SelectTheClass moves it
		/// to the tree.
		/// </summary>
		private void ClearTreeSelection()
		{
			if (_lastClass.Length > 0 && _lastClass != "0")
			{
				if (VScroll1.Value > 0)
				{
					VScroll1.Value = 0;
				}
				ClickRow = 0;
				pic_class_Click(pic_class, new System.EventArgs());
				Draw_Tree();
				FormManager.Frm_Set_Fcs(Text1);
				Text1.SelectionStart = Text1.Text.Length;
			}
			_lastClass = string.Empty;
		}

		/// <summary>
		/// Auto-repeat for held navigation buttons: single-row moves repeat every 30 ms and page
		/// moves every 60 ms. Other button names do nothing here.
		/// </summary>
		private void Timer1_Tick(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (buttonName)
			{
				case "btnPreviousPage":
					Pge_Up_Key();
					Timer1.Interval = 60;
					Timer1.Enabled = true;
					break;
				case "btnPrevious":
					Scl_Wnd_Up();
					Timer1.Interval = 30;
					Timer1.Enabled = true;
					break;
				case "btnNext":
					Scl_Wnd_Dwn();
					Timer1.Interval = 30;
					Timer1.Enabled = true;
					break;
				case "btnNextPage":
					Pge_Dwn_Key();
					Timer1.Interval = 60;
					Timer1.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Repaints row Pst in normal colours from the LstLin cache, in red text when its key is
		/// picked, without reading the table. Rows outside the cache are ignored.
		/// </summary>
		private void Dsp_Unh_Lit(int Pst)
		{
			decimal TabPos = 0;
			string FldStr = string.Empty;
			int PckPst = 0;
			decimal PckKey = 0;
			string LinStr = string.Empty;

			if (Pst > 0 && Pst <= LstLin.GetUpperBound(0))
			{
				Picture1.Line(new Point(0, ((Pst - 1) * rowHeight) - 2), new Point(Picture1.Width, ((Pst - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.BF);
				Picture1.Line(new Point(0, ((Pst - 1) * rowHeight) - 1), new Point(Picture1.Width, ((Pst - 1) * rowHeight) - 1), System.Drawing.ColorTranslator.FromOle(LineClr));
				Picture1.CurrentY = (Pst - 1) * rowHeight;
				LinStr = LstLin[Pst];
				if (GlobalConstants.PckLst != 0)
				{
					PckKey = LstPck[Pst];
					PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, Picked.GetUpperBound(0));
					if (PckPst > 0)
					{
						Picture1.ForeColor = Color.Red;
					}
				}
				for (var NumCol = HScroll1.Value; NumCol <= HScroll1.Maximum; NumCol++)
				{
					if (ColHid[NumCol] == 0)
					{
						FldStr = MBString.Str_Nxt_Str(1, ref LinStr, "\t");
						char FldTyp = new mbCodeBase.Field4(FleNbr, (short)(NumCol + 1)).type();
						switch (FldTyp)
						{
							case 'C':
							case 'D':
								Picture1.CurrentX = (int)TabPos;
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(0, FldStr.Length - 1);
								}
								break;
							case 'N':
								Picture1.CurrentX = (int)TabPos + colSze[NumCol] - Picture1.TextWidth(FldStr) - 6;
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(1);
								}
								break;
						}
						Picture1.CurrentY = (Pst - 1) * rowHeight;
						Picture1.Print(new object[] { FldStr });
						TabPos = TabPos + colSze[NumCol];
					}
					if (TabPos > Picture1.Width)
					{
						break;
					}
				}
				Picture1.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Paints row Pst highlighted from the LstLin cache, using a red background and
		/// window-coloured text when its key is picked. It records the row in LstCsr for the next
		/// unhighlight.
		/// </summary>
		private void Dsp_Hgh_Lit(int Pst)
		{
			decimal TabPos = 0;
			decimal PckKey = 0;
			string LinStr = string.Empty;
			string FldStr = string.Empty;
			int PckPst = 0;

			if (Pst > 0)
			{
				Color backColor = SystemColors.Highlight;
				Color textColor = SystemColors.HighlightText;
				Picture1.Line(new Point(0, ((Pst - 1) * rowHeight) - 2), new Point(Picture1.Width, ((Pst - 1) * rowHeight) + bottomOfRow), System.Drawing.ColorTranslator.FromOle(BackClr), VbxRectangleFlag.BF);
				// The plain repaint runs first; the fill below then covers it in the highlight
				// colour and the text is printed again on top.
				Dsp_Unh_Lit(Pst);
				if (NumPck > 0)
				{
					PckKey = LstPck[Pst];
					if (PckKey > 0)
					{
						PckPst = MBNumber.Sch_Num_Cur(1, Picked, PckKey, Picked.GetUpperBound(0));
					}
					if (PckPst > 0)
					{
						backColor = Color.Red;
					}
				}
				Picture1.Line(new Point(0, ((Pst - 1) * rowHeight) - 2), new Point(Picture1.Width, ((Pst - 1) * rowHeight) + bottomOfRow), backColor, VbxRectangleFlag.BF);
				Picture1.Line(new Point(0, ((Pst - 1) * rowHeight) + bottomOfRow + 1), new Point(Picture1.Width, ((Pst - 1) * rowHeight) + bottomOfRow + 1), System.Drawing.ColorTranslator.FromOle(LineClr));
				LstCsr = Pst;
				Drw_Hrz_Lin();
				LinStr = LstLin[Pst];
				for (var NumCol = HScroll1.Value; NumCol <= HScroll1.Maximum; NumCol++)
				{
					if (ColHid[NumCol] == 0)
					{
						FldStr = MBString.Str_Nxt_Str(1, ref LinStr, "\t");
						char FldTyp = new mbCodeBase.Field4(FleNbr, (short)(NumCol + 1)).type();
						switch (FldTyp)
						{
							case 'C':
							case 'D':
								Picture1.CurrentX = (int)TabPos;
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(0, FldStr.Length - 1);
								}
								break;
							case 'N':
								Picture1.CurrentX = (int)TabPos + colSze[NumCol] - Picture1.TextWidth(FldStr) - 6;
								while (FldStr.Length > 0 && ((Picture1.CurrentX + Picture1.TextWidth(FldStr)) > ((double)(TabPos + colSze[NumCol]) - 4)))
								{
									FldStr = FldStr.Substring(1);
								}
								break;
						}
						if (backColor == Color.Red)
						{
							textColor = SystemColors.Window;
						}
						Picture1.CurrentY = (Pst - 1) * rowHeight;
						Picture1.Print(backColor, textColor, new object[] { FldStr });
						TabPos = TabPos + colSze[NumCol];
					}
					if (TabPos > Picture1.Width)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Loads the top-level classes (parent 0, indent 0) into the class arrays after the "All
		/// Classes" row 0. Each row arrives in FldRyA[1] to FldRyA[5] as number, name, level,
		/// parent and has-children flag. With no classes the tree is hidden and the list takes the
		/// full width.
		/// </summary>
		private void Get_Class_Data(string Tablename)
		{
			string CntSql = string.Empty;
			string QrySql = string.Empty;
			string ResStr = string.Empty;
			int TagNbr = 0;
			int OwnCln = 0;
			int NumCls = 0;

			NextObject = new int[1];
			if (Tablename.ToLower() == "tkfprt")
			{
				DimIdx = 1;
				CntSql = "Select recnum From prtcls where parcls = 0 and indent = 0";
				QrySql = "Select prtcls.recnum,prtcls.clsnme,prtcls.indent,prtcls.parcls,prtcls.haskid From prtcls where prtcls.parcls = 0 and prtcls.indent = 0 Order by recnum";
			}
			else
			{
				DimIdx = 2;
				CntSql = "Select recnum From asmcls where parcls = 0 and indent = 0";
				QrySql = "Select asmcls.recnum,asmcls.clsnme,asmcls.indent,asmcls.parcls,asmcls.haskid From asmcls where asmcls.parcls = 0 and asmcls.indent = 0 Order by recnum";
			}
			int ClsCnt = DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, CntSql);
			// Row indexes must stay below 32767; larger class lists are refused with a message.
			if (ClsCnt < 32767)
			{
				ClassNumber = new string[DimIdx + 1, ClsCnt + 1];
				ClassName = new string[DimIdx + 1, ClsCnt + 1];
				ClassLevel = new int[DimIdx + 1, ClsCnt + 1];
				ClassParent = new string[DimIdx + 1, ClsCnt + 1];
				ClassHasKid = new int[DimIdx + 1, ClsCnt + 1];
			}
			else
			{
				MBMessageBox.mbMsgBox("Unable to continue: Class list is limited to 32,766 items");
				return;
			}
			ClassNumber[DimIdx, 0] = "0";
			ClassName[DimIdx, 0] = "All Classes";
			ClassLevel[DimIdx, 0] = 0;
			string[] FldRyA = new string[6];
			string[] TagNmA = new string[2];
			int[] TagNbA = new int[2];
			int TagStr = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, QrySql, FldRyA, ref ResStr, ref TagNbr, ref TagNbA, ref TagNmA, ref OwnCln);
			while (TagStr != 0)
			{
				NumCls = NumCls + 1;
				ClassNumber[DimIdx, NumCls] = FldRyA[1];
				ClassName[DimIdx, NumCls] = FldRyA[2];
				ClassLevel[DimIdx, NumCls] = (int)MBString.Str_Num_Val(FldRyA[3]);
				ClassParent[DimIdx, NumCls] = FldRyA[4];
				ClassHasKid[DimIdx, NumCls] = (int)MBString.Str_Num_Val(FldRyA[5]);
				TagStr = CBFunctions.Dbs_Nxt_Qry(0, FldRyA, ResStr, TagNbr, TagNbA, TagNmA);
			}
			TagStr = CBFunctions.Dbs_Cls_Qry(ref TagNbr, TagNmA);
			if (NumCls > 0)
			{
				Update_Next_Object_Array();
				Setup_Scroll();
				return;
			}
			//no classes, so hide the class tree
			pic_class.Visible = false;
			Picture1.Left = 0;
			Picture2.Left = 0;
			Picture2.Width = this.ClientRectangle.Width;
			Picture1.Width = Picture2.Width + PIXELS_30_TWIPS;
			HScroll1.Width = Picture2.Width;
		}

		/// <summary>
		/// Sets the tree scroll range so the largest reachable value, Maximum - LargeChange + 1,
		/// puts the last class on the last visible row. With rows 0..30 and 13 tree rows, Maximum
		/// starts at 18, then LargeChange becomes 12 and Maximum 29, so values run up to 18. Short
		/// trees get a range of 0.
		/// </summary>
		private void Setup_Scroll()
		{
			int NewLargeChange = 0;
			if (ClassNumber.GetUpperBound(1) - TreeRows >= 0)
			{
				VScroll1.Maximum = ClassNumber.GetUpperBound(1) - TreeRows + 1 + VScroll1.LargeChange - 1;
			}
			else
			{
				VScroll1.Maximum = VScroll1.LargeChange - 1;
			}
			if (VScroll1.Maximum - (VScroll1.LargeChange + 1) < 1)
			{
				VScroll1.Visible = true;
				VScroll1.Maximum = VScroll1.LargeChange - 1;
				return;
			}
			VScroll1.Visible = true;
			if (TreeRows - 1 > 0)
			{
				NewLargeChange = TreeRows - 1;
			}
			else
			{
				NewLargeChange = 1;
			}
			VScroll1.Maximum = VScroll1.Maximum + NewLargeChange - VScroll1.LargeChange;
			VScroll1.LargeChange = NewLargeChange;
		}

		/// <summary>
		/// Chooses the sign for tree row Index. There is none for row 0 or for childless rows. The
		/// sign is open when the next row is deeper, or for the last row when it is the class being
		/// expanded; otherwise it is closed. Row 0 with ClickRow 0 records "0" as the last class.
		/// </summary>
		public void Draw_Arrow(int ArrowX, int ArrowY, int Index)
		{
			int Nxt = 0;
			if (Index > 0)
			{
				if (Index < ClassName.GetUpperBound(1))
				{
					if (ClassHasKid[DimIdx, Index] == 1)
					{
						Nxt = img_Sign.Length;
						if (ClassLevel[DimIdx, Index + 1] <= ClassLevel[DimIdx, Index] || FormIsLoading)
						{
							ShowBranchClosed(ArrowX, ArrowY, Index, ClickRow, Nxt);
						}
						else
						{
							ShowBranchOpen(ArrowX, ArrowY, Index, ClickRow, Nxt);
						}
					}
					else
					{
						ShowNoChildren(ArrowX, ArrowY, Index, ClickRow);
					}
				}
				else
				{
					if (ClassHasKid[DimIdx, Index] == 1)
					{
						Nxt = img_Sign.Length;
						if (_expandingClass == ClassNumber[DimIdx, Index])
						{
							ShowBranchOpen(ArrowX, ArrowY, Index, ClickRow, Nxt);
						}
						else
						{
							ShowBranchClosed(ArrowX, ArrowY, Index, ClickRow, Nxt);
						}
					}
					else
					{
						ShowNoChildren(ArrowX, ArrowY, Index, ClickRow);
					}
				}
			}
			else if (ClickRow == 0)
			{
				_lastClass = "0";
			}
		}

		/// <summary>
		/// Repaints the class tree from the top visible row. It discards all sign images except
		/// slot 0, clamps the start so the last page is full, prints each row indented by level
		/// with its sign, and redraws the highlight box when that row is visible. It stops past the
		/// panel bottom unless isForceFullTree is set.
		/// </summary>
		private void Draw_Tree()
		{
			if (FormIsLoading)
			{
				return;
			}
			pic_class.Redraw = false;
			int CurRow = 0;
			int RowTop = 0;
			int ArrowX = 0;
			int CurLvl = 0;

			for (int i = 1; i <= img_Sign.Length - 1; i++)
			{
				img_Sign[i].Visible = false;
				img_Sign[i].Parent = null;
				img_Sign[i] = null;
			}
			Array.Resize(ref img_Sign, 1);
			pic_class.Cls();
			CurRow = VScroll1.Value;
			// Near the end the start is pulled back: with rows 0..30, 13 tree rows and a value of
			// 20, drawing starts at row 18.
			if (VScroll1.Value + VScroll1.LargeChange > VScroll1.Maximum && ClassNumber.GetUpperBound(1) - CurRow < TreeRows)
			{
				CurRow = ClassNumber.GetUpperBound(1) - TreeRows + 1;
			}
			if (CurRow < 0)
			{
				CurRow = 0;
			}
			if (CurRow <= VScroll1.Maximum)
			{
				VScroll1.Value = CurRow;
			}
			for (; CurRow <= ClassNumber.GetUpperBound(1); CurRow++)
			{
				CurLvl = ClassLevel[DimIdx, CurRow];
				// Rows with a negative level are not drawn.
				if (CurLvl >= 0)
				{
					// At dpiFactor 1 a level-2 row has ArrowX 53, and its text starts at 64.
					ArrowX = CurLvl * PIXELS_300_TWIPS + PIXELS_155_TWIPS;
					Draw_Arrow(ArrowX + rowHeight, RowTop + rowHeight, CurRow);
					pic_class.CurrentX = ArrowX + PIXELS_155_TWIPS;
					pic_class.CurrentY = RowTop + PIXELS_155_TWIPS;
					pic_class.Print(new object[] { GetClassNumberAndName(DimIdx, CurRow) });
					if (CurRow == VisibleHighlightRow)
					{
						Highlight_Row(0, RowTop / rowHeight, false);
					}
					RowTop = RowTop + rowHeight;
					if (!isForceFullTree && RowTop > pic_class.ClientRectangle.Height)
					{
						break;
					}
				}
			}
			ResyncUIRowIndexes();
			this.Cursor = Cursors.Default;
			pic_class.Redraw = true;
		}

		/// <summary>
		/// Reads the children of ThisClass and inserts them right after ClickRow, moving later rows
		/// down, and returns how many were added. With rows 0..5, ClickRow 2 and three children,
		/// rows 3..5 move to 6..8 and the children fill 3..5. Past 32766 rows the expansion is
		/// refused and 0 is returned.
		/// </summary>
		private int Expand_The_Branch(string ThisClass)
		{
			string QrySql = string.Empty;
			string ResStr = string.Empty;
			int TagNbr = 0;
			int OwnCln = 0;
			int NumKid = 0;
			int RowsBelow = 0;

			if (DimIdx == 1)
			{
				QrySql = "Select prtcls.recnum,prtcls.clsnme,prtcls.indent,prtcls.parcls,prtcls.haskid From prtcls where prtcls.parcls = " + ThisClass + " Order by recnum";
			}
			else
			{
				QrySql = "Select asmcls.recnum,asmcls.clsnme,asmcls.indent,asmcls.parcls,asmcls.haskid From asmcls where asmcls.parcls = " + ThisClass + " Order by recnum";
			}
			string[] KidNumber = new string[1];
			string[] KidName = new string[1];
			int[] KidLevel = new int[1];
			string[] KidParent = new string[1];
			int[] KidHasKid = new int[1];
			string[] FldRyA = new string[6];
			string[] TagNmA = new string[2];
			int[] TagNbA = new int[2];
			int TagStr = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, QrySql, FldRyA, ref ResStr, ref TagNbr, ref TagNbA, ref TagNmA, ref OwnCln);
			while (TagStr != 0)
			{
				NumKid = NumKid + 1;
				Array.Resize(ref KidNumber, NumKid + 1);
				Array.Resize(ref KidName, NumKid + 1);
				Array.Resize(ref KidLevel, NumKid + 1);
				Array.Resize(ref KidParent, NumKid + 1);
				Array.Resize(ref KidHasKid, NumKid + 1);
				KidNumber[NumKid] = FldRyA[1];
				KidName[NumKid] = FldRyA[2];
				KidLevel[NumKid] = (int)MBString.Str_Num_Val(FldRyA[3]);
				KidParent[NumKid] = FldRyA[4];
				KidHasKid[NumKid] = (int)MBString.Str_Num_Val(FldRyA[5]);
				TagStr = CBFunctions.Dbs_Nxt_Qry(0, FldRyA, ResStr, TagNbr, TagNbA, TagNmA);
			}
			TagStr = CBFunctions.Dbs_Cls_Qry(ref TagNbr, TagNmA);
			int ExpandAmt = NumKid;
			if (ClassNumber.GetUpperBound(1) + ExpandAmt < 32767)
			{
				RowsBelow = ClassNumber.GetUpperBound(1) - ClickRow;
				ClassNumber = (string[,])MBArray.ArrayResize(ClassNumber, new int[] { DimIdx + 1, ClassNumber.GetUpperBound(1) + NumKid + 1 });
				ClassName = (string[,])MBArray.ArrayResize(ClassName, new int[] { DimIdx + 1, ClassName.GetUpperBound(1) + NumKid + 1 });
				ClassLevel = (int[,])MBArray.ArrayResize(ClassLevel, new int[] { DimIdx + 1, ClassLevel.GetUpperBound(1) + NumKid + 1 });
				ClassParent = (string[,])MBArray.ArrayResize(ClassParent, new int[] { DimIdx + 1, ClassParent.GetUpperBound(1) + NumKid + 1 });
				ClassHasKid = (int[,])MBArray.ArrayResize(ClassHasKid, new int[] { DimIdx + 1, ClassHasKid.GetUpperBound(1) + NumKid + 1 });
				//move the rows below the clicked class down to make room for its children
				for (int i = RowsBelow; i >= 1; i--)
				{
					ClassNumber[DimIdx, ClickRow + i + ExpandAmt] = ClassNumber[DimIdx, ClickRow + i];
					ClassName[DimIdx, ClickRow + i + ExpandAmt] = ClassName[DimIdx, ClickRow + i];
					ClassLevel[DimIdx, ClickRow + i + ExpandAmt] = ClassLevel[DimIdx, ClickRow + i];
					ClassParent[DimIdx, ClickRow + i + ExpandAmt] = ClassParent[DimIdx, ClickRow + i];
					ClassHasKid[DimIdx, ClickRow + i + ExpandAmt] = ClassHasKid[DimIdx, ClickRow + i];
				}
				for (int i = 1; i <= ExpandAmt; i++)
				{
					ClassNumber[DimIdx, ClickRow + i] = KidNumber[i];
					ClassName[DimIdx, ClickRow + i] = KidName[i];
					ClassLevel[DimIdx, ClickRow + i] = KidLevel[i];
					ClassParent[DimIdx, ClickRow + i] = KidParent[i];
					ClassHasKid[DimIdx, ClickRow + i] = KidHasKid[i];
				}
				_lastExpandedClasses.Add(ThisClass);
				_hasExpandedClass = true;
			}
			else
			{
				MBMessageBox.mbMsgBox("Unable to continue: Expanding this branch will cause too many classes to be visible.\rPlease close some other branches and try again.");
				ExpandAmt = 0;
			}
			return ExpandAmt;
		}

		/// <summary>
		/// Removes the rows after ClickRow that are deeper than it, which are its shown
		/// descendants, and returns how many. With levels All 0, A 0, A1 1, A2 1, B 0 and ClickRow
		/// 1, two rows go and B moves to row 2.
		/// </summary>
		private int Collapse_The_Branch()
		{
			int CollapseAmt = 0;
			bool isAtEnd = false;
			int CurRow = ClickRow + 1;
			while (Math.Abs(ClassLevel[DimIdx, CurRow]) > Math.Abs(ClassLevel[DimIdx, ClickRow]))
			{
				if (CurRow < ClassName.GetUpperBound(1))
				{
					CurRow++;
					CollapseAmt++;
				}
				else
				{
					isAtEnd = true;
					break;
				}
			}
			_lastExpandedClasses.Remove(ClassNumber[DimIdx, ClickRow]);
			if (!isAtEnd)
			{
				for (int i = 1; ClickRow + CollapseAmt + i <= ClassNumber.GetUpperBound(1); i++)
				{
					ClassNumber[DimIdx, ClickRow + i] = ClassNumber[DimIdx, ClickRow + CollapseAmt + i];
					ClassName[DimIdx, ClickRow + i] = ClassName[DimIdx, ClickRow + CollapseAmt + i];
					ClassLevel[DimIdx, ClickRow + i] = ClassLevel[DimIdx, ClickRow + CollapseAmt + i];
					ClassParent[DimIdx, ClickRow + i] = ClassParent[DimIdx, ClickRow + CollapseAmt + i];
					ClassHasKid[DimIdx, ClickRow + i] = ClassHasKid[DimIdx, ClickRow + CollapseAmt + i];
				}
				ClassNumber = (string[,])MBArray.ArrayResize(ClassNumber, new int[] { DimIdx + 1, ClassNumber.GetUpperBound(1) - CollapseAmt + 1 });
				ClassName = (string[,])MBArray.ArrayResize(ClassName, new int[] { DimIdx + 1, ClassName.GetUpperBound(1) - CollapseAmt + 1 });
				ClassLevel = (int[,])MBArray.ArrayResize(ClassLevel, new int[] { DimIdx + 1, ClassLevel.GetUpperBound(1) - CollapseAmt + 1 });
				ClassParent = (string[,])MBArray.ArrayResize(ClassParent, new int[] { DimIdx + 1, ClassParent.GetUpperBound(1) - CollapseAmt + 1 });
				ClassHasKid = (int[,])MBArray.ArrayResize(ClassHasKid, new int[] { DimIdx + 1, ClassHasKid.GetUpperBound(1) - CollapseAmt + 1 });
			}
			else
			{
				ClassNumber = (string[,])MBArray.ArrayResize(ClassNumber, new int[] { DimIdx + 1, ClickRow + 1 });
				ClassName = (string[,])MBArray.ArrayResize(ClassName, new int[] { DimIdx + 1, ClickRow + 1 });
				ClassLevel = (int[,])MBArray.ArrayResize(ClassLevel, new int[] { DimIdx + 1, ClickRow + 1 });
				ClassParent = (string[,])MBArray.ArrayResize(ClassParent, new int[] { DimIdx + 1, ClickRow + 1 });
				ClassHasKid = (int[,])MBArray.ArrayResize(ClassHasKid, new int[] { DimIdx + 1, ClickRow + 1 });
			}
			return CollapseAmt;
		}

		/// <summary>
		/// Scroll changes redraw the tree.
		/// </summary>
		private void VScroll1_Change(int newScrollValue)
		{
			Draw_Tree();
		}

		private void VScroll1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(pic_class);
		}

		private void VScroll1_Scroll_Renamed(int newScrollValue)
		{
			Draw_Tree();
		}

		/// <summary>
		/// For each row, finds the next row at the same level before any shallower row, else 0.
		/// Rows are scanned up to GetUpperBound(1) - 1. Levels 0, 1, 1, 0 in rows 1 to 4 of a
		/// longer tree give NextObject[1] = 4 and NextObject[2] = 3.
		/// </summary>
		private void Update_Next_Object_Array()
		{
			int NxtRow = 0;
			NextObject = new int[ClassLevel.GetUpperBound(1)];
			for (int CurRow = 1; CurRow <= ClassLevel.GetUpperBound(1) - 1; CurRow++)
			{
				NextObject[CurRow] = 0;
				for (NxtRow = CurRow + 1; NxtRow <= ClassLevel.GetUpperBound(1) - 1; NxtRow++)
				{
					if (ClassLevel[DimIdx, NxtRow] == ClassLevel[DimIdx, CurRow])
					{
						NextObject[CurRow] = NxtRow;
						break;
					}
					if (ClassLevel[DimIdx, NxtRow] < ClassLevel[DimIdx, CurRow])
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only EndScroll rebuilds the list, so dragging the thumb does not repaint every position.
		/// </summary>
		private void HScroll1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			if (eventArgs.Type == ScrollEventType.EndScroll)
			{
				HScroll1_Change(eventArgs.NewValue);
			}
		}

		/// <summary>
		/// The tree redraws during a thumb drag as well as at its end.
		/// </summary>
		private void VScroll1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			if (eventArgs.Type == ScrollEventType.ThumbTrack)
			{
				VScroll1_Scroll_Renamed(eventArgs.NewValue);
			}
			else if (eventArgs.Type == ScrollEventType.EndScroll)
			{
				VScroll1_Change(eventArgs.NewValue);
			}
		}

		/// <summary>
		/// Removes the Insert All button when its menu item is not available and sets the minimum
		/// width to fit both toolbar strips plus 48 scaled pixels. It then lays the form out once
		/// it is visible.
		/// </summary>
		private void LookupParts_Shown(object sender, EventArgs eventArgs)
		{
			if (!Mnu_PickAll.Available && mbToolBar1.toolStrip_CommandButtons.Items.ContainsKey("btnInsertAll"))
			{
				mbToolBar1.toolStrip_CommandButtons.Items["btnInsertAll"].Click -= new EventHandler(Btn_Cmd_Click);
				mbToolBar1.toolStrip_CommandButtons.Items["btnInsertAll"].MouseDown -= new MouseEventHandler(Btn_Cmd_MouseDown);
				mbToolBar1.toolStrip_CommandButtons.Items["btnInsertAll"].MouseUp -= new MouseEventHandler(Btn_Cmd_MouseUp);
				mbToolBar1.RemoveCommandButton("btnInsertAll", false);
			}
			this.MinimumSize = new Size(mbToolBar1.toolStrip_DataControl.Width + mbToolBar1.toolStrip_CommandButtons.Width + (int)(48 * GlobalConstants.dpiFactor), this.MinimumSize.Height);
			FormManager.Frm_Set_Fcs(Picture1);
			LookupParts_Resize(this, null);
		}

		/// <summary>
		/// Moving the splitter resizes both panels, so the whole layout is recomputed.
		/// </summary>
		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			LookupParts_Resize(sender, e);
		}

		private void splitContainer1_MouseUp(object sender, MouseEventArgs e)
		{
			if (focused != null)
			{
				focused.Focus();
				focused = null;
			}
		}

		/// <summary>
		/// The SplitContainer takes focus when pressed, so the focused control is remembered here
		/// and refocused on release.
		/// </summary>
		private void splitContainer1_MouseDown(object sender, MouseEventArgs e)
		{
			focused = GetFocused(this.Controls);
		}

		/// <summary>
		/// Descends into the container holding the focus and returns the innermost focused control,
		/// or null.
		/// </summary>
		private Control GetFocused(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				if (control.Focused)
				{
					return control;
				}
				if (control.ContainsFocus)
				{
					return GetFocused(control.Controls);
				}
			}
			return null;
		}

		private void VScroll1_ValueChanged(object sender, EventArgs e)
		{
			Draw_Tree();
		}

		/// <summary>
		/// Passes HltRow 0, so the box is placed on the first visible row until Draw_Tree repaints
		/// it at the row's real position.
		/// </summary>
		private void Highlight_Row(int UnHiLite)
		{
			Highlight_Row(UnHiLite, 0, true);
		}

		private void Highlight_Row(int UnHiLite, int HltRow)
		{
			Highlight_Row(UnHiLite, HltRow, true);
		}

		/// <summary>
		/// Moves the tree highlight box. It erases the old box when UnHiLite is non-zero,
		/// optionally takes ClickRow as the highlighted row, and places the box from the row's
		/// level so it covers the printed text. At dpiFactor 1, a level-1 row on visible row 3 gets
		/// left 43 and top 71.
		/// </summary>
		private void Highlight_Row(int UnHiLite, int HltRow, bool useCurrentClickRow)
		{
			if (UnHiLite != 0)
			{
				Un_Highlight();
			}
			if (useCurrentClickRow)
			{
				VisibleHighlightRow = ClickRow;
			}
			if (HltRow < 0)
			{
				BoxTop = ThisRow * rowHeight + PIXELS_155_TWIPS;
			}
			else
			{
				BoxTop = HltRow * rowHeight + PIXELS_155_TWIPS;
			}
			BoxLeft = ClassLevel[DimIdx, VisibleHighlightRow] * PIXELS_300_TWIPS + PIXELS_315_TWIPS;
			BoxHeight = BoxTop + rowHeight - 2;
			BoxRight = BoxLeft + Picture1.TextWidth(GetClassNumberAndName()) + 4;
			Draw_Box(ClickRow, true);
		}

		/// <summary>
		/// Paints over the box in the background colour, reprints the text normally, and records
		/// that nothing is highlighted.
		/// </summary>
		private void Un_Highlight()
		{
			if (VisibleHighlightRow < 0)
			{
				return;
			}
			pic_class.ForeColor = pic_class.BackColor;
			pic_class.DrawStyle = 0;
			pic_class.Line(new Point(BoxLeft, BoxTop), new Point(BoxRight, BoxHeight), VbxRectangleFlag.BF);
			pic_class.DrawStyle = 0;
			pic_class.ForeColor = SystemColors.ControlText;
			pic_class.CurrentY = BoxTop;
			pic_class.CurrentX = BoxLeft;
			pic_class.Print(pic_class.BackColor, SystemColors.ControlText, new object[] { GetClassNumberAndName() });
			VisibleHighlightRow = -1;
		}

		/// <summary>
		/// Fills the box behind the class text in the selection colour when the tree has focus, or
		/// the control colour when it does not, then prints the text over it. An empty name fills
		/// to the panel's right edge.
		/// </summary>
		private void Draw_Box(int Row, bool hasFocus)
		{
			Color boxColor;
			Color textColor;
			if (hasFocus)
			{
				boxColor = SystemColors.Highlight;
				textColor = SystemColors.HighlightText;
			}
			else
			{
				boxColor = SystemColors.Control;
				textColor = SystemColors.ControlText;
			}
			int textWidth = pic_class.TextWidth(GetClassNumberAndName());
			pic_class.DrawStyle = 0;
			pic_class.Line(new Point(BoxLeft - 1, BoxTop - 1), new Point(textWidth > 0 ? BoxLeft - 1 + textWidth : pic_class.Width, BoxHeight + 1), boxColor, VbxRectangleFlag.BF);
			pic_class.DrawStyle = 0;
			pic_class.CurrentY = BoxTop;
			pic_class.CurrentX = BoxLeft;
			pic_class.Print(Color.Transparent, textColor, new object[] { GetClassNumberAndName() });
			pic_class.ForeColor = SystemColors.ControlText;
			ResyncUIRowIndexes();
		}

		/// <summary>
		/// Selecting all on entry makes the next typed key replace the search text.
		/// </summary>
		private void Text1_Enter(object sender, EventArgs e)
		{
			Text1.SelectAll();
		}

		private void SwitchToMultiSelect_Click(object sender, EventArgs e)
		{
			//Returns ability to use multiselect picklist in situations where the data field is single select but the referencing calling rules want to multiselects.  Check_If_Lodxmp adds the value "SHOWPICKLIST" to the global variable DlgTxt so that when the lookup is redisplayed in the multiselect format, it will have a value which identifies the value to focus on.
			GlobalConstants.DlgTxt = "SHOWPICKLIST";
			Close();
		}

		/// <summary>
		/// Recomputes both modifier flags from the keys still held.
		/// </summary>
		private void Picture1_KeyUp(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int Shift = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers); 
			//0=0 1=Shift 2=ctrl 4=alt
			if (Shift == 1)
				_shiftPressed = true;
			else
				_shiftPressed = false;

			if (Shift == 2)
				_ctrlPressed = true;
			else
				_ctrlPressed = false;
		}

		/// <summary>
		/// Focus changes recolour the tree box: highlight colours while the tree has focus, control
		/// colours otherwise.
		/// </summary>
		private void pic_class_Enter(object sender, EventArgs e)
		{
			Draw_Box(VisibleHighlightRow, true);
		}

		private void pic_class_Leave(object sender, EventArgs e)
		{
			Draw_Box(VisibleHighlightRow, false);
		}

		/// <summary>
		/// Keeps ClickRow on the highlighted row and ThisRow relative to the scroll: highlight 7
		/// with the tree scrolled to 5 gives ThisRow 2.
		/// </summary>
		private void ResyncUIRowIndexes()
		{
			if (VisibleHighlightRow >= 0)
			{
				ClickRow = VisibleHighlightRow;
			}
			ThisRow = ClickRow - VScroll1.Value;
		}

		private string GetClassNumberAndName()
		{
			return GetClassNumberAndName(DimIdx, ClickRow);
		}

		/// <summary>
		/// Returns "number - name", just the number when the name is blank, or an empty string when
		/// the number is blank or the row does not exist.
		/// </summary>
		private string GetClassNumberAndName(int dimIdx, int clickRow)
		{
			string retVal = string.Empty;
			try
			{
				if (!String.IsNullOrEmpty(ClassNumber[dimIdx, clickRow].Trim()))
				{
					if (String.IsNullOrEmpty(ClassName[dimIdx, clickRow].Trim()))
					{
						retVal = ClassNumber[dimIdx, clickRow].Trim();
					}
					else
					{
						retVal = String.Format("{0} - {1}", ClassNumber[dimIdx, clickRow].Trim(), ClassName[dimIdx, clickRow].Trim());
					}
				}
			}
			catch
			{
				retVal = string.Empty;
			}
			return retVal;
		}

		/// <summary>
		/// Scrolls so the selected row is in view. It moves down by the overshoot when ThisRow
		/// passes NumLne, or up to ClickRow when that row is above the top (a value of 5 with
		/// ClickRow 3 becomes 3).
		/// </summary>
		private void MakeHighlightedRowVisible()
		{
			if (ThisRow > NumLne)
			{
				SetVscrollValue(VScroll1.Value + (ThisRow - NumLne));
			}
			else
			{
				if (ClickRow < VScroll1.Value)
				{
					SetVscrollValue(VScroll1.Value - (VScroll1.Value - ClickRow));
				}
			}
		}

		/// <summary>
		/// Keyboard and load path for the tree: turns ThisRow into ClickRow, highlights the row and
		/// scrolls it into view, redraws, and filters the list by that class.
		/// </summary>
		private void UpdateTreeForCurrentRow()
		{
			if (ThisRow + VScroll1.Value <= ClassNumber.GetUpperBound(1))
			{
				ClickRow = ThisRow + VScroll1.Value;
				if (ClickRow > -1)
				{
					Highlight_Row(-1);
				}
				MakeHighlightedRowVisible();
			}
			if (ClickRow < 0)
			{
				ClickRow = 0;
			}
			else
			{
				Draw_Tree();
			}
			SelectTheClass();
		}

		/// <summary>
		/// Finds the sign drawn for ClickRow by comparing its Tag with the row's class number,
		/// ignoring case and padding. Returns null for a childless row or one whose sign is not
		/// drawn.
		/// </summary>
		private VbxPictureBox GetCurrentlySelectedRowImage()
		{
			if (ClassHasKid[DimIdx, ClickRow] == 1)
			{
				foreach (VbxPictureBox img in img_Sign)
				{
					if (img != null)
					{
						if (img.Tag != null)
						{
							if (string.Compare(img.Tag.ToString().Trim(), ClassNumber[DimIdx, ClickRow].Trim(), true) == 0)
							{
								return img;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Expands or collapses the branch whose sign is given: null toggles, true only expands a
		/// plus sign, and false only collapses a minus sign. Nothing here changes the passed sign's
		/// image tag, so with null only one of the two blocks runs. Afterwards the highlight
		/// position and scroll range are fixed up and the tree is redrawn.
		/// </summary>
		private void ManageTreeState(VbxPictureBox arrow, bool? expand)
		{
			if (arrow == null)
			{
				return;
			}
			int ExpandAmt = 0;
			_expandingClass = "-1";
			if (List1.Visible)
			{
				List1.Visible = false;
			}
			this.Cursor = Cursors.WaitCursor;
			// Signs sit 12 or 13 pixels below their row's top at dpiFactor 1, so dividing Top by
			// rowHeight recovers the visible row: the row-4 sign at 93 gives 4.
			int nRow = (int)Math.Floor(arrow.Top / (double)rowHeight);
			ClickRow = nRow + VScroll1.Value;
			if (expand == null || (bool)(expand) == true)
			{
				if (arrow.Image.Tag.ToString() == "plus")
				{
					_expandingClass = ClassNumber[DimIdx, ClickRow];
					_lastClass = ClassNumber[DimIdx, ClickRow];
					ExpandAmt = Expand_The_Branch(ClassNumber[DimIdx, ClickRow].ToString().Trim());
					if (ExpandAmt > 0)
					{
						Setup_Scroll();
						// When the new children run past the bottom, the tree scrolls so more of
						// them show, within the scroll range.
						if (nRow + ExpandAmt >= TreeRows - 1)
						{
							if (VScroll1.Value + ExpandAmt <= VScroll1.Maximum - (VScroll1.LargeChange + 1))
							{
								if (ExpandAmt < TreeRows)
								{
									VScroll1.Value = VScroll1.Value + ExpandAmt - (TreeRows - nRow) + 1;
								}
								else
								{
									VScroll1.Value += nRow;
								}
							}
							else
							{
								if (VScroll1.Maximum - (VScroll1.LargeChange + 1) > 0)
								{
									VScroll1.Value = VScroll1.Maximum - (VScroll1.LargeChange + 1) - 1;
								}
							}
						}
						// A highlight below the expanded row moves down with the rows inserted
						// above it.
						if (VisibleHighlightRow > ClickRow)
						{
							VisibleHighlightRow += ExpandAmt;
							MakeHighlightedRowVisible();
						}
					}
					ResyncUIRowIndexes();
				}
			}
			if (expand == null || (bool)(expand) == false)
			{
				if (arrow.Image.Tag.ToString() == "minus")
				{
					// Works out, before the rows are removed, whether the highlighted row lies
					// inside the branch; if it does, the highlight and the list filter move to the
					// collapsed class.
					bool isVisibleHighLightRowInSelectedClass = false;
					if (VisibleHighlightRow >= 0)
					{
						string parent = string.Empty;
						if (TryGetParentForClassAtSpecificLevel(DimIdx, VisibleHighlightRow, ClassLevel[DimIdx, ClickRow], out parent))
						{
							if (string.Compare(parent, ClassNumber[DimIdx, ClickRow], true) == 0)
							{
								isVisibleHighLightRowInSelectedClass = true;
							}
						}
					}
					ExpandAmt = Collapse_The_Branch();
					if (isVisibleHighLightRowInSelectedClass)
					{
						VisibleHighlightRow = ClickRow;
						SelectTheClass();
						MakeHighlightedRowVisible();
					}
					else
					{
						if (VisibleHighlightRow > ClickRow)
						{
							VisibleHighlightRow -= ExpandAmt;
							MakeHighlightedRowVisible();
						}
					}
					ResyncUIRowIndexes();
					Setup_Scroll();
				}
			}
			Update_Next_Object_Array();
			Draw_Tree();
			MakeHighlightedRowVisible();
		}

		/// <summary>
		/// Climbs from row through ClassParent links, one level per step, until it reaches
		/// parentLevel, and returns the class number there; a level-2 row with parentLevel 0 takes
		/// two steps. The starting level is read from VisibleHighlightRow. Returns false when a
		/// parent row is missing or an index fails.
		/// </summary>
		private bool TryGetParentForClassAtSpecificLevel(int dimIdx, int row, int parentLevel, out string parent)
		{
			bool retVal = false;
			parent = string.Empty;
			try
			{
				int rowLevel = ClassLevel[DimIdx, VisibleHighlightRow];
				if (rowLevel > 0)
				{
					for (int i = rowLevel; i > parentLevel; i--)
					{
						if (!TryGetIndexOfClass(ClassParent[dimIdx, row], dimIdx, out row))
						{
							return false;
						}
					}
				}
				parent = ClassNumber[dimIdx, row];
				retVal = true;
			}
			catch 
			{
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Case-insensitive linear search over rows 0 to GetUpperBound(1) - 1; row is -1 when no
		/// match is found.
		/// </summary>
		private bool TryGetIndexOfClass(string classNumber, int dimIdx, out int row)
		{
			bool retVal = false;
			row = -1;
			for (int r = 0; r < ClassNumber.GetUpperBound(1); r++)
			{
				if (string.Compare(ClassNumber[dimIdx, r], classNumber, true) == 0)
				{
					row = r;
					retVal = true;
					break;
				}
			}
			return retVal;
		}

	}
}
