using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// Shows the pages that ReportManager has built for a report, one page at a time, drawn by
    /// ReportUtilities.Prt_Rvw as the printer would draw them. The report can be printed (or sent to
    /// the PDF/RTF export printers), refreshed with the same selection, and drilled into by clicking
    /// a value.
    /// </summary>
    public partial class ReportPreviewer : Form
    {
        // Report coordinates are hundredths of an inch; 0.96 shows 100 of them as 96 screen pixels.
        private const float ActualSize = 0.96f;
        private const int PageMargin = 10;

        private Controller _ddController;
        private ReportPages _pages;
        private int _reportVersion;
        private float _pageWidth;
        private float _pageHeight;
        private bool _landscape;
        private int _currentPage;
        private float _viewScale = ActualSize;
        private string _originalReportData = string.Empty;
        private bool _isSubReport;
        private RefreshData _refreshData;

        public ReportPreviewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the unparsed report data, so that Refresh can run the same report again. A
        /// drill-down report has no report data of its own to run again.
        /// </summary>
        public void SetOriginalReportData(string reportData, bool isSubReport)
        {
            _originalReportData = reportData ?? string.Empty;
            _isSubReport = isSubReport;
        }

        /// <summary>
        /// Takes over the pages that the report run has just built, with the page size, title and
        /// selection of that run, and shows the first page.
        /// </summary>
        public void InitForm(Controller ddDrillDownController)
        {
            _ddController = ddDrillDownController;
            // The page collection is kept, because the next report run starts a new one.
            _pages = ReportUtilities.GetPageCollection();
            _reportVersion = ReportUtilities.GetReportVersion();
            _pageWidth = GlobalValues.PgeWdt > 0 ? GlobalValues.PgeWdt : 8.5f;
            _pageHeight = GlobalValues.PgeHgt > 0 ? GlobalValues.PgeHgt : 11f;
            _landscape = !ReportInitializer.ReportOrientationIsPortrait(string.Empty, _pageWidth, _pageHeight);

            string title = GlobalValues.RepTtl;
            // Only the text before the first "~" is the title.
            if (title.IndexOf("~") > -1) title = title.Substring(0, title.IndexOf("~"));
            this.Text = title;

            _refreshData = null;
            if (!_isSubReport && _originalReportData.Length > 0)
            {
                _refreshData = new RefreshData();
                _refreshData.RecordCurrentSettings();
                _refreshData.OriginalReportData = _originalReportData;
            }
            btnRefresh.Enabled = _refreshData != null;

            if (cboZoom.SelectedIndex < 0) cboZoom.SelectedIndex = 0; // Page Width
            ShowPage(0);
        }

        private int PageCount
        {
            get { return _pages == null ? 0 : _pages.AllPages.Count; }
        }

        private float DpiFactor
        {
            get
            {
                // Read the same way Prt_Rvw reads it, so the page and the drawing agree.
                using (Bitmap graph = new Bitmap(10, 10))
                {
                    return graph.HorizontalResolution / 96f;
                }
            }
        }

        private void ShowPage(int pageIndex)
        {
            if (PageCount == 0) return;
            _currentPage = Math.Max(0, Math.Min(pageIndex, PageCount - 1));
            txtPage.Text = (_currentPage + 1).ToString();
            lblPageCount.Text = "of " + PageCount.ToString();
            btnFirst.Enabled = btnPrevious.Enabled = _currentPage > 0;
            btnNext.Enabled = btnLast.Enabled = _currentPage < PageCount - 1;
            LayoutPage();
            pnlView.AutoScrollPosition = new Point(0, 0);
            pnlPage.Invalidate();
        }

        private void LayoutPage()
        {
            float units = DpiFactor * 100f;
            switch (cboZoom.SelectedIndex)
            {
                case 0: // Page Width
                    _viewScale = (pnlView.ClientSize.Width - 2 * PageMargin - SystemInformation.VerticalScrollBarWidth) / (_pageWidth * units);
                    break;
                case 1: // Whole Page
                    _viewScale = Math.Min((pnlView.ClientSize.Width - 2 * PageMargin) / (_pageWidth * units),
                                          (pnlView.ClientSize.Height - 2 * PageMargin) / (_pageHeight * units));
                    break;
                case 2: _viewScale = ActualSize * 0.5f; break;
                case 3: _viewScale = ActualSize * 0.75f; break;
                case 5: _viewScale = ActualSize * 1.5f; break;
                case 6: _viewScale = ActualSize * 2f; break;
                default: _viewScale = ActualSize; break;
            }
            if (_viewScale <= 0.05f) _viewScale = 0.05f;
            pnlPage.Size = new Size((int)(_pageWidth * units * _viewScale), (int)(_pageHeight * units * _viewScale));
            int left = Math.Max(PageMargin, (pnlView.ClientSize.Width - pnlPage.Width) / 2);
            pnlPage.Location = new Point(left + pnlView.AutoScrollPosition.X, PageMargin + pnlView.AutoScrollPosition.Y);
        }

        private void pnlPage_Paint(object sender, PaintEventArgs e)
        {
            if (PageCount == 0) return;
            ReportUtilities._previewGraphics = e.Graphics;
            // Prt_Rvw counts the page it draws; the print counter is put back afterwards so a
            // preview never moves a print run along.
            int savedPageNumber = GlobalValues.RptPgn;
            GlobalValues.RptPgn = _currentPage;
            try
            {
                ReportUtilities.Prt_Rvw(_ddController, _pages.GetPage(_currentPage), _currentPage, _viewScale, _reportVersion);
            }
            finally
            {
                GlobalValues.RptPgn = savedPageNumber;
                ReportUtilities._previewGraphics = null;
            }
        }

        private MouseZone ZoneAt(Point location)
        {
            if (_ddController == null) return null;
            float scale = _viewScale * DpiFactor;
            // The zones are kept in report units for the page last drawn, numbered from 1.
            return _ddController.GetMouseZone((int)(location.X / scale), (int)(location.Y / scale), _currentPage + 1);
        }

        private void pnlPage_MouseMove(object sender, MouseEventArgs e)
        {
            pnlPage.Cursor = ZoneAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
        }

        private void pnlPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            MouseZone zone = ZoneAt(e.Location);
            if (zone != null && zone.mzDrillDownProperties != null)
            {
                DrillDownInitializer.ReportDrillDwn(zone.mzDrillDownProperties);
            }
        }

        private void btnFirst_Click(object sender, EventArgs e) { ShowPage(0); }

        private void btnPrevious_Click(object sender, EventArgs e) { ShowPage(_currentPage - 1); }

        private void btnNext_Click(object sender, EventArgs e) { ShowPage(_currentPage + 1); }

        private void btnLast_Click(object sender, EventArgs e) { ShowPage(PageCount - 1); }

        private void txtPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            int page;
            if (int.TryParse(txtPage.Text, out page)) ShowPage(page - 1);
            else txtPage.Text = (_currentPage + 1).ToString();
            e.SuppressKeyPress = true;
        }

        private void ReportPreviewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPage.Focused) return;
            switch (e.KeyCode)
            {
                case Keys.PageDown: ShowPage(_currentPage + 1); break;
                case Keys.PageUp: ShowPage(_currentPage - 1); break;
                case Keys.Home: if (e.Control) ShowPage(0); else return; break;
                case Keys.End: if (e.Control) ShowPage(PageCount - 1); else return; break;
                case Keys.Escape: Close(); break;
                default: return;
            }
            e.Handled = true;
        }

        private void cboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PageCount == 0) return;
            LayoutPage();
            pnlPage.Invalidate();
        }

        private void pnlView_Resize(object sender, EventArgs e)
        {
            if (PageCount == 0) return;
            LayoutPage();
            pnlPage.Invalidate();
        }

        /// <summary>
        /// Prints every page as a direct print run does. When the chosen printer is one of the
        /// PDF/RTF export printers, the file is asked for first, as the report screens do.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (PageCount == 0) return;
            PrintDocument printDoc = PrinterSetup.GetDocument();
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = printDoc;
                dialog.AllowSomePages = false;
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
            }
            // The document shares PrinterSetup's settings, so the chosen printer is now the one in use.
            PrintingStopLight.IsRed = false;
            string exporting = ReportInitializer.GetExportType();
            if (exporting == "PDF" || exporting == "RTF")
            {
                string exportFile = string.Empty;
                new ReportInitializer().InitializeExport(exporting, ref exportFile, this.Text);
                if (exportFile.Length == 0) return;
            }

            printDoc.PrintController = new StandardPrintController();
            printDoc.DefaultPageSettings.Landscape = _landscape;
            PrinterSetup.SetDuplex(printDoc);

            // PrintAllPages prints the current page collection from the first page.
            ReportPages runningPages = ReportUtilities.GetPageCollection();
            ReportUtilities.SetReportPages(_pages);
            ReportUtilities.ResetLastPagePrinted();
            GlobalValues.RptPgn = 0;
            Cursor = Cursors.WaitCursor;
            try
            {
                printDoc.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);
                printDoc.Print();
            }
            catch (Exception ex)
            {
                MBMessageBox.mbMsgBox("Unable to print the report: " + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                ReportUtilities.SetReportPages(runningPages);
                ReportUtilities.ResetLastPagePrinted();
                GlobalValues.RptPgn = 0;
            }
        }

        /// <summary>
        /// Runs the report again with the selection it was run with and shows the new pages here.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (_refreshData == null) return;
            // RunRefresh shows the new pages through InitForm, which records the settings again.
            RefreshData refreshData = _refreshData;
            Cursor = Cursors.WaitCursor;
            try
            {
                using (ReportRefresher refresher = new ReportRefresher())
                {
                    refresher.RunRefresh(this, refreshData);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
