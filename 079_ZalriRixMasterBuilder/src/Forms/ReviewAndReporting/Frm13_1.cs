/*
 * Charts income and expense balances per period for the current fiscal year, read from the ledger
 * tables when the window loads. The Print menu sets the report globals and opens ReportPrinting.
 * PrintChart builds a fresh PrintDocument for each call, and Chart_PrintPage draws the chart into
 * the page margins. DefInstance and the constructor share m_InitializingDefInstance so that the
 * form the getter creates registers itself as the shared instance. A form whose type declares the
 * entry point registers the same way.
 */
#region Imports

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    /// <summary>
    /// 13-1 Financial Review: the chart window that menu 13-1 opens. ReportPrinting prints its chart
    /// for report "13-1-1" through PrintChart.
    /// </summary>
    internal class Frm13_1 : VbxForm
    {
        private static Frm13_1 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is running the constructor, which tells the
        /// constructor to register itself.
        /// </summary>
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem mnu_printing;
        private System.Windows.Forms.ToolStripMenuItem _mnu_print_2;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;

        public static Frm13_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is set before new, because the constructor checks it to record this
                    // instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm13_1();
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

        public Frm13_1()
        {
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
                        // Outside the getter, a form becomes the shared instance only when its
                        // type declares the assembly's entry point. Otherwise the field stays null
                        // until the getter runs. An exception here, such as from a missing entry
                        // point, is logged and the form is still built.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
            InitializeComponent();
        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Charts income against expenses for each period of the current fiscal year, from the
        /// ledger balances of the income (11-12) and expense (13-17) accounts, as the dashboard's
        /// income and expense graph reads them.
        /// </summary>
        private void Frm13_1_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false);
            // Clearing series and legends first makes every load start from an empty chart that
            // ends with exactly two series.
            chart1.Series.Clear();
            chart1.Legends.Clear();
            chart1.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
            var income = chart1.Series.Add("Income");
            var expenses = chart1.Series.Add("Expenses");
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            using (NorveTor.SQL.Command command = connection.CreateCommand())
            {
                // The same year titles the window and filters the balances, so the caption always
                // names the year the chart shows.
                int year = ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection);
                this.Text = "13-1 Financial Review " + year.ToString();
                command.SetParameter("@p0", year);
                // Types 11 and 12 sum into the second column with their sign flipped, and types 13
                // to 17 into the third. Period 0 is left out, and rows come one per period in
                // period order.
                System.Data.DataTable balances = command.FillTable(
                    "SELECT lgrbal.actprd, SUM(CASE WHEN lgract.acttyp <= 12 THEN -lgrbal.balnce ELSE 0 END), SUM(CASE WHEN lgract.acttyp >= 13 THEN lgrbal.balnce ELSE 0 END) "
                    + "FROM lgrbal INNER JOIN lgract ON lgrbal.lgract = lgract.recnum "
                    + "WHERE lgract.acttyp BETWEEN 11 AND 17 AND lgrbal.actprd > 0 AND lgrbal.postyr = @p0 GROUP BY lgrbal.actprd ORDER BY lgrbal.actprd");
                foreach (System.Data.DataRow row in balances.Rows)
                {
                    // For example, a row for period 3 puts a point labelled "Period 3" on both
                    // series.
                    string period = "Period " + Convert.ToString(row[0]);
                    // SUM yields null when a period has no rows of that kind, and the chart draws
                    // that as 0.
                    income.Points.AddXY(period, row[1] == DBNull.Value ? 0m : Convert.ToDecimal(row[1]));
                    expenses.Points.AddXY(period, row[2] == DBNull.Value ? 0m : Convert.ToDecimal(row[2]));
                }
            }
        }

        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // The globals are set before ReportPrinting is shown, so they are already in place
            // when it opens.
            GlobalConstants.DlgOpt = 2;
            GlobalConstants.RptMn1 = 13;
            GlobalConstants.RptMn2 = 1;
            GlobalConstants.RptMn3 = 1;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
        }

        /// <summary>
        /// Prints the chart on a new document with the given settings.
        /// </summary>
        public void PrintChart(PrinterSettings printerSettings)
        {
            // A new document per call keeps settings from an earlier print from carrying over. Its
            // page settings come from the given printer settings, and they set the margins
            // Chart_PrintPage uses.
            chart1.Printing.PrintDocument = new PrintDocument();
            chart1.Printing.PrintDocument.PrinterSettings = printerSettings;
            chart1.Printing.PrintDocument.DefaultPageSettings = printerSettings.DefaultPageSettings;
            chart1.Printing.PrintDocument.PrintPage += new PrintPageEventHandler(Chart_PrintPage);
            try
            {
                chart1.Printing.PrintDocument.Print();
            }
            finally
            {
                // Removing the handler in finally keeps a failed Print from leaving it attached.
                chart1.Printing.PrintDocument.PrintPage -= new PrintPageEventHandler(Chart_PrintPage);
            }
        }

        private void Chart_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // HasMorePages is left false, so each print is a single page with the chart scaled
            // into the margin rectangle.
            Rectangle printBounds = new Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, ev.MarginBounds.Width, ev.MarginBounds.Height);
            chart1.Printing.PrintPaint(ev.Graphics, printBounds);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components is disposed only on an explicit dispose, not when called from a
            // finalizer.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// The chart is added before the menu, so the menu strip takes the top edge and the chart,
        /// docked Fill, takes the rest of the window.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            mnu_printing = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_print_2 = new System.Windows.Forms.ToolStripMenuItem();
            chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            MainMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
            this.SuspendLayout();
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, mnu_printing });
            MainMenu1.Name = "MainMenu1";
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Text = "&File";
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            mnu_printing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnu_print_2 });
            mnu_printing.Name = "mnu_printing";
            mnu_printing.Text = "&Print";
            _mnu_print_2.Name = "_mnu_print_2";
            _mnu_print_2.Text = "&Printer";
            _mnu_print_2.Click += new System.EventHandler(Mnu_Print_Click);
            chartArea1.Name = "ChartArea1";
            chart1.ChartAreas.Add(chartArea1);
            chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            chart1.Name = "chart1";
            this.ClientSize = new System.Drawing.Size(724, 481);
            this.Controls.Add(chart1);
            this.Controls.Add(MainMenu1);
            this.MainMenuStrip = MainMenu1;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MinimumSize = new System.Drawing.Size(600, 350);
            this.Name = "Frm13_1";
            this.Text = "13-1 Financial Review";
            this.Load += new System.EventHandler(Frm13_1_Load);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
