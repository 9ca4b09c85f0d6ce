/*
 * Builds two coded reports through the ReportUtilities line-feeding routines. Rpt70000101 lays out
 * the dashboard panel bitmaps held in two static sorted lists onto one or more page images. It
 * saves each page as a temporary bitmap and feeds it to the report as a picture line. Before that,
 * BothColumnsHaveWidePanels and RestructureColumnsToNarrowAndWide may regroup the lists when
 * dpiFactor is not 1. Rpt13070099 reads objlib and prints each object that has field properties,
 * then its fields through DtlAPIObjRef, then two closing lists of other objects. DtlAPIObjRef
 * shortens prompt text with CleanDescription and FinalCleanDescription.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.Foundation;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.UIManagement;


namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    /// <summary>
    /// Has only static members, so the panel lists and spacing are shared by every caller and keep
    /// their contents between report runs. Rpt70000101 reads them, and
    /// RestructureColumnsToNarrowAndWide rewrites the two lists in place.
    /// </summary>
    class UtilityReports
    {
        /// <summary>
        /// Vertical gap added below each placed panel before the next one in the same column.
        /// Nothing in this class assigns it, so it stays 0 unless a caller sets it, and panels then
        /// touch edge to edge.
        /// </summary>
        public static int PanelVerticalSpacing;

        /// <summary>
        /// Left-column panels, keyed by display order. Each value is a comma-separated string of a
        /// bitmap file path, a height, a third number that the layout uses as the panel width, and
        /// a fourth number. Key 0 gets special handling: Rpt70000101 places it on the current page
        /// without checking whether it fits.
        /// </summary>
        public static SortedList<int, string> sortedPanelsColumnZero = new SortedList<int, string>();
        /// <summary>
        /// Right-column panels, in the same value format. Their x position is derived from the
        /// widest left-column panel.
        /// </summary>
        public static SortedList<int, string> sortedPanelsColumnOne = new SortedList<int, string>();

        /// <summary>
        /// Renders the dashboard panels to page bitmaps and prints each page as one picture line.
        /// RptLns is not read here, because the heading and detail line definitions are built
        /// inline.
        /// </summary>
        public static void Rpt70000101(string[] RptLns)
        {
            // The connection is only handed to the report-feeding calls and is disposed when the
            // block ends, after Rpt_End_Rpt.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                string PrtLne = String.Empty;
                int TxtHgt = 0;
                string CrtLnf = String.Empty, RptTtl = String.Empty;
                string[] FldDta = new string[7];

                // Fetches the dashboard label named lblLastRefreshDayDateTime by name through
                // reflection. Its text plus ", Period " and the ledger default period becomes the
                // report selection text, for example the label text followed by ", Period 5".
                var dtLastRefreshDayDateTime = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Label>(ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance, "lblLastRefreshDayDateTime");

                GlobalValues.RepSel = dtLastRefreshDayDateTime.Text + ", Period " + LedgerProps.DefaultPeriod.ToString();

                string HdgLne = "0" + GlobalConstants.Tab + "Heading" + GlobalConstants.Tab + "12" + GlobalConstants.Tab + "Line,7,1,959,0,Left" + GlobalConstants.Tab + "Arial,9,False,False,False,Color [Black],Color [White],"
                         + GlobalConstants.Tab + GlobalConstants.Tab + "0,,False,False,False,Solid,1,";
                RptTtl = HdgLne;

                CrtLnf = RptTtl;
                // Walks RptTtl line by line, reading the third tab-separated field as a number and
                // adding it to TxtHgt. With only the heading line present, TxtHgt ends at 12, the
                // height taken off each page below.
                while (CrtLnf.Length > 0)
                {
                    TxtHgt += (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CrtLnf, GlobalConstants.Tab)));
                    PrtLne = MBString.Str_Nxt_Str(2, ref CrtLnf, GlobalConstants.CrtLnf);
                }
                // Bottom margin is the part of the paper height outside the printable area, e.g.
                // 1100 - 1050 = 50.
                int BtmMgn = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                int PrtMgn = (int)(PrinterSetup.GetPrinterWidth() - PrinterSetup.GetPrintableAreaWidth());

                // Finds the detail object for page 1 in ObjDta. Its usable height is Height minus
                // Top, the bottom margin and the heading height. Example: Height 1100, Top 40,
                // BtmMgn 50 and TxtHgt 12 give 998.
                int PckPan1 = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                int CldPag1 = GlobalValues.ObjDta[PckPan1].Height - GlobalValues.ObjDta[PckPan1].Top - BtmMgn - TxtHgt;
                int CldPag1Wdh = GlobalValues.ObjDta[PckPan1].Width;


                // Same calculation for the second detail object, whose size is used for every page
                // after the first.
                int PckPan2 = ReportUtilities.Rpt_Fnd_Det(2, GlobalValues.ObjDta);
                int CldPag2 = GlobalValues.ObjDta[PckPan2].Height - GlobalValues.ObjDta[PckPan2].Top - BtmMgn - TxtHgt;
                int CldPag2Wdh = GlobalValues.ObjDta[PckPan2].Width;

                // Page 1 has its own canvas. All later pages share the second canvas, which is
                // cleared after each one is saved.
                System.Drawing.Bitmap imgPag1 = new Bitmap(CldPag1Wdh, CldPag1);
                System.Drawing.Graphics graphixPag1 = Graphics.FromImage(imgPag1);

                System.Drawing.Bitmap imgPag2 = new Bitmap(CldPag2Wdh, CldPag2);
                System.Drawing.Graphics graphixPag2 = Graphics.FromImage(imgPag2);

                graphixPag1.Clear(Color.White);
                graphixPag2.Clear(Color.White);

                // At a scale other than 1, if both columns hold at least one wide panel, the lists
                // are regrouped so narrow panels share column zero and wide ones share column one.
                // At scale 1 the columns stay as given.
                if (GlobalConstants.dpiFactor != 1.0 && BothColumnsHaveWidePanels() == true)
                {
                    RestructureColumnsToNarrowAndWide();
                }


                Dictionary<string, string> dPanelsPg = new Dictionary<string, string>();
                // pageCount is the page being filled in the current column, and totalPgs is the
                // highest page either column reaches.
                int pageCount = 1;
                int totalPgs = 1;
                // Start offsets are scaled by dpiFactor and truncated by the int casts. At 1.25,
                // locY is 37, locX is 18 and horzSpacing is 31.
                int locY = (int)(30 * GlobalConstants.dpiFactor);
                int locX = (int)(15 * GlobalConstants.dpiFactor);
                int horzSpacing = (int)(25 * GlobalConstants.dpiFactor);
                // locYSave is the running y position for the next panel in the current column.
                // locY stays as the top offset that each new page resets to.
                int locYSave = locY;

                //panel cache, page number, panelPath, panelWidth, posX, posY
                List<DashboardPageObject> listPanels = new List<DashboardPageObject>();

                // Largest third value seen in column zero. It decides where column one starts.
                int maxHtStartCol1 = 0;
                // First do column zero, region zero
                foreach (KeyValuePair<int, string> entry in sortedPanelsColumnZero)
                {
                    // Each Str_Nxt_Stx call takes the next comma field off bitmapInfo: the path,
                    // the height, then the third number (held in posX and stored as panelWidth),
                    // then the fourth number.
                    string bitmapInfo = entry.Value;
                    string strFilePath = MBString.Str_Nxt_Stx(ref bitmapInfo, ",");
                    int height = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ",")));
                    int posX = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ",")));
                    int width = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ",")));

                    int chkMaxHt = 0;

                    if (posX > maxHtStartCol1)
                    {
                        maxHtStartCol1 = posX;
                    }

                    // The fit limit depends on the page being filled: page 1 uses CldPag1 and any
                    // later page uses CldPag2.
                    if (pageCount == 1) { chkMaxHt = CldPag1; }
                    else { chkMaxHt = CldPag2; }

                    // The first panel of the column is placed at the current y without a fit
                    // check, so a panel taller than the page still lands on page 1.
                    if (entry.Key == 0)
                    {
                        //create first new panel obj wit page number, panel file path, x and y locations
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = locX;
                        dPO.locationY = locYSave;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                        continue;
                    }
                    // A panel fits only if its bottom stays strictly above the limit. Example with
                    // locYSave 30, heights of 400, spacing 20 and a limit of 998: panel 0 sits at
                    // 30 and moves y to 450. Panel 1 fits because 850 < 998 and moves y to 870.
                    // Panel 2 would reach 1270, so it starts the next page at the top offset.
                    if ((locYSave + height ) < chkMaxHt )
                    {
                        //create new panel
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = locX;
                        dPO.locationY = locYSave;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                    }
                    else
                    {
                        //create new panel obj wit page number, panel file path, x and y locations
                        pageCount++;
                        // Column zero is laid out first, so every overflow here adds a page. The y
                        // position restarts at the top offset.
                        totalPgs++;
                        locYSave = locY;
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = locX;
                        dPO.locationY = locY;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                    }
                }

                //reset page and Y loc
                pageCount = 1;
                // Column one starts again at page 1 and the top offset, so its panels sit beside
                // column zero's on the same pages.
                locYSave = locY;

                int panelLoc = 0;

                // If column zero gave no width (it is empty, or all its third values are 0),
                // column one starts at a fixed 325 scaled units past locX. Otherwise it starts
                // past the widest left panel. Example: locX 15, widest 400 and spacing 25 put
                // column one at x 440.
                if (maxHtStartCol1 == 0)
                {
                    panelLoc = locX + (int)(325 * GlobalConstants.dpiFactor) + horzSpacing;
                }
                else
                {
                    panelLoc = locX + maxHtStartCol1 + horzSpacing;
                }

                foreach (KeyValuePair<int, string> entry in sortedPanelsColumnOne)
                {
                    string bitmapInfo = entry.Value;
                    string strFilePath = MBString.Str_Nxt_Stx(ref bitmapInfo, ",");
                    int height = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ","));
                    int posX = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ",")));
                    int width = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref bitmapInfo, ",")));


                    int chkMaxHt = 0;

                    if (pageCount == 1) { chkMaxHt = CldPag1; }
                    else { chkMaxHt = CldPag2; }

                    // Key 0 of this column is also placed without a fit check, at the top offset
                    // of page 1.
                    if (entry.Key == 0)
                    {
                        //create first new panel obj wit page number, panel file path, x and y locations
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = panelLoc;
                        dPO.locationY = locYSave;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                        continue;
                    }

                    if ((locYSave + height) < chkMaxHt)
                    {
                        //create new panel
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = panelLoc;
                        dPO.locationY = locYSave;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                    }
                    else
                    {
                        // Page numbers are shared with column zero, so totalPgs grows only when
                        // column one runs past the pages column zero already made. Example: column
                        // zero used 3 pages and column one overflows onto page 2, so totalPgs
                        // stays 3.
                        pageCount++;     
                        if (pageCount > totalPgs)
                        {
                            totalPgs++;
                        }

                        locYSave = locY;
                        //create new panel obj wit page number, panel file path, x and y locations
                        DashboardPageObject dPO = new DashboardPageObject();
                        dPO.pageNumber = pageCount;
                        dPO.bmpPath = strFilePath;
                        dPO.panelWidth = posX;
                        dPO.panelHeight = height;
                        dPO.locationX = panelLoc;
                        dPO.locationY = locY;
                        listPanels.Add(dPO);
                        locYSave = locYSave + height + PanelVerticalSpacing;
                    }
                }

                // Draws and prints the pages in order. For each page the whole panel list is
                // scanned and only the panels tagged with that page number are drawn.
                for (int i = 1; i <= totalPgs; i++)
                {
                    foreach (DashboardPageObject entry in listPanels)
                    {
                        if (entry.pageNumber == i)
                        { 
                                int xPos = entry.locationX;
                                int yPos = entry.locationY;

                                // Each panel bitmap is loaded from its file and disposed right
                                // after drawing, which releases the file.
                                System.Drawing.Image drawing = Image.FromFile(entry.bmpPath);

                                if (entry.pageNumber == 1)
                                {
                                    graphixPag1.DrawImage(drawing, xPos, yPos);
                                }
                                else
                                {
                                    graphixPag2.DrawImage(drawing, xPos, yPos);
                                }

                                drawing.Dispose();
                        }
                    }

                    if (i == 1)
                    {
                        // Page 1 goes to a fresh temporary .bmp file, and that path is also kept
                        // in DashboardPrintPageBMPs.
                        string fullpageLoc = MBFile.CreateUniqueFileNameInTempfile(".bmp");
                        imgPag1.Save(fullpageLoc);

                        // The title text passed to Rpt_Pge_Fed is the heading line, a line break,
                        // and a Detail line of type Picture sized to the page's width and height
                        // that points at the saved file.
                        RptTtl = HdgLne + GlobalValues.CrtLnf;
                        RptTtl = RptTtl + "1" + GlobalConstants.Tab + "Detail" + GlobalConstants.Tab + CldPag1 + GlobalConstants.Tab + "Picture,0,0," 
                            + CldPag1Wdh + "," + CldPag1 + ",Left" + GlobalConstants.Tab + "Arial,9,False,False,False,Color [Black],Color [White],"
                            + GlobalConstants.Tab + GlobalConstants.Tab + "0,,False,False,False,Solid,0," + fullpageLoc;
                        ReportUtilities.Rpt_Pge_Fed(connection, -1, "", ref RptTtl, ref TxtHgt);
                        DashboardPanelManager.DefInstance.DashboardPrintPageBMPs.Add(fullpageLoc);
                    }
                    else
                    {
                        // Every page after the first is drawn on the shared second canvas and
                        // saved to its own temporary file.
                        string fullpageLoc = MBFile.CreateUniqueFileNameInTempfile(".bmp");
                        imgPag2.Save(fullpageLoc);

                        RptTtl = HdgLne + GlobalValues.CrtLnf;
                        RptTtl = RptTtl + "1" + GlobalConstants.Tab + "Detail" + GlobalConstants.Tab + CldPag2 + GlobalConstants.Tab + "Picture,0,0,"
                            + CldPag2Wdh + "," + CldPag2 + ",Left" + GlobalConstants.Tab + "Arial,9,False,False,False,Color [Black],Color [White],"
                            + GlobalConstants.Tab + GlobalConstants.Tab + "0,,False,False,False,Solid,0," + fullpageLoc;
                        // The page reaches the report only through the saved file path, so the
                        // canvas can be cleared afterwards for the next page without changing what
                        // was saved.
                        ReportUtilities.Rpt_Pge_Fed(connection, -1, "", ref RptTtl, ref TxtHgt);
                        //clear the image 
                        graphixPag2.Clear(Color.White);

                        DashboardPanelManager.DefInstance.DashboardPrintPageBMPs.Add(fullpageLoc);
                    }
                }

                Cursor.Current = Cursors.Default;
                // RptTtl here holds whatever the last Rpt_Pge_Fed call left in it.
                ReportUtilities.Rpt_End_Rpt(connection, ref RptTtl);
            }
        }
        /// <summary>
        /// Returns true only when both lists are non-empty and each holds at least one panel whose
        /// third comma field is above 400 scaled units, e.g. above 600 at a dpiFactor of 1.5. A
        /// value equal to the limit counts as narrow.
        /// </summary>
        private static bool BothColumnsHaveWidePanels()
        {
            bool blnDoBothColumnsHaveWidePanels = false;
            if (sortedPanelsColumnZero.Count > 0 && sortedPanelsColumnOne.Count > 0)
            {
                int maxWidthNarrowAsInt = (int)(400 * GlobalConstants.dpiFactor);
                bool blnStartWithWideColZero = false;
                bool blnStartWithWideColOne = false;

                foreach (KeyValuePair<int, string> entry in sortedPanelsColumnZero)
                {
                    string explodedInfo = entry.Value;
                    // Reads the third comma field, the same number that Rpt70000101 treats as the
                    // panel width.
                    int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref explodedInfo, ","));

                    if (width > maxWidthNarrowAsInt)
                    {
                        blnStartWithWideColZero = true;
                        break;
                    }
                }

                foreach (KeyValuePair<int, string> entry in sortedPanelsColumnOne)
                {
                    string explodedInfo = entry.Value;
                    int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref explodedInfo, ","));

                    if (width > maxWidthNarrowAsInt)
                    {
                        blnStartWithWideColOne = true;
                        break;
                    }
                }

                if (blnStartWithWideColZero == true & blnStartWithWideColOne == true)
                {
                    blnDoBothColumnsHaveWidePanels = true;
                }
            }

            return blnDoBothColumnsHaveWidePanels;
        }
        /// <summary>
        /// Regroups every panel by width. Narrow panels go to column zero and wide panels to column
        /// one, each group taking column zero's panels first and then column one's, in key order.
        /// Keys are renumbered from 0 in each group, so the first panel of each new column gets the
        /// unchecked key-0 placement. Example at a threshold of 500: column zero 300, 700 and
        /// column one 600, 200 become column zero 300, 200 and column one 700, 600.
        /// </summary>
        private static void RestructureColumnsToNarrowAndWide()
        {
            int maxWidthNarrowAsInt = (int)(400 * GlobalConstants.dpiFactor);
            SortedList<int, string> sortedPanelsColumnTemp = new SortedList<int, string>();
            SortedList<int, string> sortedPanelsColumnWide = new SortedList<int, string>();
            int count = 0;
            int wideCount = 0;


            foreach (KeyValuePair<int, string> entry in sortedPanelsColumnZero)
            {
                string explodedInfo = entry.Value;
                int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref explodedInfo, ","));

                if (width > maxWidthNarrowAsInt)
                {
                    // Wide panels take consecutive keys in the order they are met, so the original
                    // relative order is kept.
                    sortedPanelsColumnWide.Add(wideCount, entry.Value);
                    wideCount++;
                }
                else
                {
                    sortedPanelsColumnTemp.Add(count, entry.Value);
                    count++;
                }
            }

            foreach (KeyValuePair<int, string> entry in sortedPanelsColumnOne)
            {
                string explodedInfo = entry.Value;
                int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref explodedInfo, ","));

                if (width > maxWidthNarrowAsInt)
                {
                    sortedPanelsColumnWide.Add(wideCount, entry.Value);
                    wideCount++;
                }
                else
                {
                    sortedPanelsColumnTemp.Add(count, entry.Value);
                    count++;
                }
            }

            // The static lists are cleared and refilled rather than replaced, so the same list
            // objects stay in the fields. If no narrow panel exists, column zero ends up empty and
            // Rpt70000101 falls back to the fixed column-one offset.
            sortedPanelsColumnZero.Clear();
            foreach (KeyValuePair<int, string> entry in sortedPanelsColumnTemp)
            {
                sortedPanelsColumnZero.Add(entry.Key, entry.Value);
            }

            sortedPanelsColumnOne.Clear();
            foreach (KeyValuePair<int, string> entry in sortedPanelsColumnWide)
            {
                sortedPanelsColumnOne.Add(entry.Key, entry.Value);
            }
        }

        public static void Rpt13070099(string[] RptLns)
        {
            string[] PrtDta = new string[12];
            string DtlTxt = String.Empty;
            string TtlTxt = String.Empty;
            int TxtHgt = 0;
            string RptTtl = String.Empty;
            string CrtLnf = String.Empty;
            // The Canadian edition switches DtlAPIObjRef to the Canadian XML tags and prompts, the
            // prt199 limit and the Province label.
            bool isCanada = GateKeeper.GetProductEdition() == ProductEdition.Canada;

            try
            {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    DtlTxt = GlobalValues.RptHdr;
                    TtlTxt = GlobalValues.RptHdr;
                    // Adds the height field of every header line in RptHdr to TxtHgt, in the same
                    // way Rpt70000101 measures its heading.
                    while (TtlTxt.Length > 0)
                    {
                        TxtHgt += (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TtlTxt, GlobalConstants.Tab)));
                        RptTtl = MBString.Str_Nxt_Str(2, ref TtlTxt, GlobalValues.CrtLnf);
                    }

                    string objColNames = "objlib.objnam,objlib.tblnam,objlib.hdrnam,objlib.Addrq_,objlib.Modrq_,objlib.Delrq_,objlib.Qryrq_,objlib.Menu1_,objlib.Menu2_,objlib.Menu3_";

                    // objColNames is also the out argument, so after the read it holds the column
                    // names the call returned.
                    var rowData = connection.ReadData("Select " + objColNames + " from objlib Order By objlib.objnam", true, out objColNames, false, false);
                    List<string> fldData = rowData.GetFieldData();
                    int rowCount = fldData.Count;

                    // The column count is one more than the number of commas: ten names with 9
                    // commas give 10.
                    int numberOfObjCols = (MBString.Str_Ins_Cnt(objColNames, ",") + 1);

                    // Sized one larger so values can sit at indices 1 to 10. Each row replaces the
                    // array, and the indices used below follow the order of objColNames: 1 name, 2
                    // table, 3 header, 4 to 7 the add, modify, delete and query flags, 8 to 10 the
                    // menu levels.
                    string[] FldDta = new string[numberOfObjCols + 1];

                    // With no rows the user is told, the stop light is set red, and the method
                    // returns without Rpt_End_Rpt. The using block still disposes the connection.
                    if (rowCount == 0)
                    {
                        MBMessageBox.mbMsgBox("No matching records found!");
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Print the report header
                    for (int i = 1; i < 21; i++)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[i], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }

                    // Objects held back for the closing lists. dicCustFldObjects maps names ending
                    // in CF to their table. dicCustObjects maps other names to a tab-joined string
                    // of table, header, menu and support.
                    var dicCustFldObjects = new Dictionary<string, string>();
                    var dicCustObjects = new Dictionary<string, string>();

                    foreach (var row in fldData)
                    {
                        FldDta = MBString.ConvertToStringArray(row);

                        // Application.DoEvents() allows this loop to release control to the OS
                        System.Windows.Forms.Application.DoEvents();
                        // DoEvents lets the UI run, so a stop request can turn the stop light red.
                        // The report then returns at once, without Rpt_End_Rpt.
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Determine whether the table has field properties
                        bool isCustFld = MiddleMan.fieldProps.Count(s => s.Value.TblNme == FldDta[2]) > 0;

                        // An object is printed in full only when its table has field properties,
                        // the table is not atchmt, and the name does not end in CF. The fieldProps
                        // check compares the raw table name, while DtlAPIObjRef is given the
                        // lower-case name.
                        if (isCustFld && (FldDta[2].ToLower()) != "atchmt" && (!FldDta[1].EndsWith("CF")))
                        {
                            PrtDta[1] = FldDta[1];         // program name
                            PrtDta[2] = FldDta[2];         // table name
                            PrtDta[3] = FldDta[3];         // program description
                            // Menu Locations
                            int lvl1 = (int)MBString.Str_Num_Val(FldDta[8]);
                            StringBuilder sb = new StringBuilder(lvl1.ToString());
                            int lvl2 = (int)MBString.Str_Num_Val(FldDta[9]);
                            sb.Append("-" + lvl2.ToString());
                            int lvl3 = (int)MBString.Str_Num_Val(FldDta[10]);
                            if (lvl3 > 0)
                            {
                                sb.Append("-" + lvl3.ToString());
                            }
                            PrtDta[4] = sb.ToString();

                            // Support
                            StringBuilder sbSup = new StringBuilder();
                            // Support lists each Y flag among add, modify, delete and query in
                            // that order, comma-joined. Y, N, Y, Y gives Add,Del,Qry, and no Y
                            // gives an empty string.
                            if (FldDta[4] == "Y")
                            {
                                sbSup.Append("Add");
                            }
                            if (FldDta[5] == "Y")
                            {
                                if (sbSup.ToString().Length > 0)
                                {
                                    sbSup.Append(",");
                                }
                                sbSup.Append("Mod");
                            }
                            if (FldDta[6] == "Y")
                            {
                                if (sbSup.ToString().Length > 0)
                                {
                                    sbSup.Append(",");
                                }
                                sbSup.Append("Del");
                            }
                            if (FldDta[7] == "Y")
                            {
                                if (sbSup.ToString().Length > 0)
                                {
                                    sbSup.Append(",");
                                }
                                sbSup.Append("Qry");
                            }
                            PrtDta[5] = sbSup.ToString();

                            ReportUtilities.Rpt_Usg_Str(connection, "fldlib*objnme,fldlib*tblnme,fldlib*header,fldlib*menuid,fldlib*suport", RptLns[21], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

                            // Print field data in detail
                            DtlAPIObjRef(connection, FldDta[2].ToLower(), isCanada, RptLns, ref DtlTxt, ref TxtHgt);
                        }
                        else if ((FldDta[2].ToLower()) != "atchmt")
                        {
                            // Objects without printable fields are only collected here, and atchmt
                            // objects are dropped entirely. Dictionary.Add throws on a repeated
                            // object name, and the general catch turns that into a
                            // CustomErrorException.
                            if (FldDta[1].EndsWith("CF"))
                            {
                                dicCustFldObjects.Add(FldDta[1], FldDta[2]);
                            }
                            else
                            {
                                // The values are tab-joined here and split back in the same order
                                // when the closing list is printed.
                                string strVal = FldDta[2] + '\t' + FldDta[3] + '\t';

                                // Menu Locations
                                int lvl1 = (int)MBString.Str_Num_Val(FldDta[8]);
                                StringBuilder sb = new StringBuilder(lvl1.ToString());
                                int lvl2 = (int)MBString.Str_Num_Val(FldDta[9]);
                                sb.Append("-" + lvl2.ToString());
                                int lvl3 = (int)MBString.Str_Num_Val(FldDta[10]);
                                if (lvl3 > 0)
                                {
                                    sb.Append("-" + lvl3.ToString());
                                }
                                strVal = strVal + sb.ToString() + '\t';
                                
                                // Support
                                StringBuilder sbSup = new StringBuilder();
                                if (FldDta[4] == "Y")
                                {
                                    sbSup.Append("Add");
                                }
                                if (FldDta[5] == "Y")
                                {
                                    if (sbSup.ToString().Length > 0)
                                    {
                                        sbSup.Append(",");
                                    }
                                    sbSup.Append("Mod");
                                }
                                if (FldDta[6] == "Y")
                                {
                                    if (sbSup.ToString().Length > 0)
                                    {
                                        sbSup.Append(",");
                                    }
                                    sbSup.Append("Del");
                                }
                                if (FldDta[7] == "Y")
                                {
                                    if (sbSup.ToString().Length > 0)
                                    {
                                        sbSup.Append(",");
                                    }
                                    sbSup.Append("Qry");
                                }
                                strVal = strVal + sbSup.ToString();

                                dicCustObjects.Add(FldDta[1], strVal);
                            }
                        }

                        // clear FldDta tokens
                        FldDta = new String[FldDta.GetUpperBound(0) + 1];

                        // A separator line follows every row, including rows that were only
                        // collected or skipped. PrtDta is not reset, so it still holds the last
                        // printed object's values.
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[20], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }


                    if (dicCustObjects.Count > 0)
                    {
                        // Print info to omitted custom fields
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[20], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        PrtDta[1] = "Other Possible Custom Field API Objects Not Currently Supported by this Company:";
                        ReportUtilities.Rpt_Usg_Str(connection, "cstfld*object", RptLns[24], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        // Each stored value is split on tabs back into table, header, menu and
                        // support, filling PrtDta slots 2 to 5 under the object name.
                        foreach (KeyValuePair<string, string> entry in dicCustObjects)
                        {
                            PrtDta[1] = entry.Key;
                            string explodedInfo = entry.Value;
                            PrtDta[2] = MBString.Str_Nxt_Stx(ref explodedInfo, "\t");
                            PrtDta[3] = MBString.Str_Nxt_Stx(ref explodedInfo, "\t");
                            PrtDta[4] = MBString.Str_Nxt_Stx(ref explodedInfo, "\t");
                            PrtDta[5] = MBString.Str_Nxt_Stx(ref explodedInfo, "\t");
                            ReportUtilities.Rpt_Usg_Str(connection, "fldlib*objnme,fldlib*tblnme,fldlib*header,fldlib*menuid,fldlib*suport", RptLns[25], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        }
                    }

                    if (dicCustFldObjects.Count > 0)
                    {
                        // Print info on existing objects that supports adding Custom Fields
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[20], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        PrtDta[1] = "API Objects That Support Adding Custom Fields:";
                        ReportUtilities.Rpt_Usg_Str(connection, "cstfld*object", RptLns[24], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        // Slots 3 to 5 are blanked so values from earlier lines do not print. Slot
                        // 2 then takes the table, and slot 3 a shortened name.
                        PrtDta[3] = string.Empty;
                        PrtDta[4] = string.Empty;
                        PrtDta[5] = string.Empty;
                        foreach (KeyValuePair<string, string> entry in dicCustFldObjects)
                        {
                            PrtDta[1] = entry.Key;
                            PrtDta[2] = entry.Value;
                            // Drops the two-character CF suffix, which is always present here,
                            // e.g. JobCF gives Job.
                            PrtDta[3] = entry.Key.Substring(0, entry.Key.Length - 2);
                            ReportUtilities.Rpt_Usg_Str(connection, "fldlib*objnme,fldlib*tblnme,fldlib*header,fldlib*menuid,fldlib*suport", RptLns[25], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        }
                    }

                    // Print the report footer
                    ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
                }
            }
            catch (CustomErrorException errEx)
            {
                Sage.Diagnostics.Log.Exception(errEx, "", "");
                throw errEx;
            }
            catch (NoRecordsFoundException noRecs)
            {
                Sage.Diagnostics.Log.Exception(noRecs, "", "");
                throw noRecs;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a repeated dictionary key, is logged and rethrown as
                // a CustomErrorException carrying the method name and the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt13070099. " + ex.Message);
            }
        }

        /// <summary>
        /// This subroutine will handle printing of each field associated with the table being written.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="table"></param>
        /// <param name="isCanada"></param>
        /// <param name="RptLns"></param>
        /// <param name="DtlTxt"></param>
        /// <param name="TxtHgt"></param>
        private static void DtlAPIObjRef(NorveTor.SQL.Connection connection, string table, bool isCanada, string[] RptLns, ref string DtlTxt, ref int TxtHgt)
        {
            // Holds reqinf fields keyed by XML tag, so they can be printed in a fixed order after
            // the loop instead of in field-number order.
            var dictEditableTag = new Dictionary<string, string>();
            var fields = string.Empty;

            if (isCanada)
            {
                fields = "canxml,";
            }
            else
            {
                fields = "xmltag,";
            }
            fields += "fldnme,fldtyp,fldlen,flddec,lowval,hghval,usredt,flddsc,candsc,prompt,canprm,fldreq";

            var StrCmd = "select " + fields + " from fldlib Where  tblnam = '" + table + " ' Order by fldnum";

            // Reads the cached field properties of this table in field-number order. TblNme must
            // equal the table name exactly, and the caller passes that name in lower case.
            var propsData = from prop in MiddleMan.fieldProps
                            where prop.Value.TblNme == table
                            orderby prop.Value.FldNum
                            select new { XmlTag = prop.Value.XmlTag, CanXml = prop.Value.CanXml, FldNme = prop.Value.FldNme, FldTyp = prop.Value.FldTyp, FldLen = prop.Value.FldLen, FldDec = prop.Value.FldDec, LowVal = prop.Value.LowVal, HghVal = prop.Value.HghVal, UsrEdt = prop.Value.UsrEdt, FldDsc = prop.Value.FldDsc, CanDsc = prop.Value.CanDsc, Prompt = prop.Value.Prompt, CanPrm = prop.Value.CanPrm, FldReq = prop.Value.FldReq };

            foreach (var prop in propsData)
            {
                string[] PrtDta = new string[12];
                // Fields with neither an XML tag nor a Canadian XML tag are skipped. In the
                // Canadian edition, a field with only an XmlTag still prints, with CanXml in slot
                // 1 even when it is empty.
                if ((prop.XmlTag.Length > 0) || (prop.CanXml.Length > 0))
                {
                    //PrtDta
                    //'1 xmltag
                    //'2 field name
                    //'3 data type
                    //'4 validation type
                    //'5 required
                    //'6 length
                    //'7 decimals
                    //'8 min val
                    //'9 max val
                    //'10 edit
                    //'11 description

                    if (isCanada == true)
                    {
                        PrtDta[1] = prop.CanXml;
                    }
                    else
                    {
                        PrtDta[1] = prop.XmlTag;
                    }
                    PrtDta[2] = prop.FldNme;
                    string valType = string.Empty;
                    bool otherType = false;
                    // Maps the stored type to a data type code. C becomes S, D, N and M keep their
                    // letter, and any other type prints as S with the upper-cased original in the
                    // validation slot, e.g. l gives S and L.
                    switch (prop.FldTyp.ToUpper())
                    {
                        case "C":
                            valType = "S"; //string
                            break;
                        case "D":
                            valType = "D"; //date
                            break;
                        case "N":
                            valType = "N"; //numeric
                            break;
                        case "M":
                            valType = "M";
                            break;
                        default: //string
                            valType = "S";
                            otherType = true;
                            break;
                    }
                    PrtDta[3] = valType;
                    if (otherType == true)
                    {
                        PrtDta[4] = prop.FldTyp.ToUpper();
                    }
                    // Required is marked X only when FldReq is exactly 1; otherwise slot 5 stays
                    // null.
                    if (prop.FldReq == 1)
                    {
                        PrtDta[5] = "X";
                    }
                    PrtDta[6] = prop.FldLen.ToString();
                    PrtDta[7] = prop.FldDec.ToString();
                    // A zero high value means no range is printed. For prt199 in the Canadian
                    // edition the high value is forced to 3, so its range always prints with a
                    // maximum of 3.
                    decimal hghVal = prop.HghVal;
                    if ((prop.FldNme.ToLower() == "prt199") & isCanada == true)
                    {
                        hghVal = 3;
                    }
                    if (hghVal != 0)
                    {
                        // The low value uses a custom format with one required digit and no
                        // decimal places, so 0 prints as 0 and any fraction is rounded away.
                        PrtDta[8] = prop.LowVal.ToString("########0");
                        PrtDta[9] = hghVal.ToString();
                    }
                    // UsrEdt 0, 1 and 2 map to RW, RO and New. Any other value leaves slot 10
                    // null.
                    switch (prop.UsrEdt)
                    {
                        case 0:
                            PrtDta[10] = "RW";
                            break;
                        case 1:
                            PrtDta[10] = "RO";
                            break;
                        case 2:
                            PrtDta[10] = "New";
                            break;
                    }
                    // In attdtl every field except target and dscrpt is shown read-only,
                    // overriding UsrEdt.
                    if (table == "attdtl" && prop.FldNme.ToLower() != "target" && prop.FldNme.ToLower() != "dscrpt")
                    {
                        PrtDta[10] = "RO";
                    }
                    string description = string.Empty;
                    // The Canadian edition tries CanPrm, then Prompt, then FldDsc; otherwise the
                    // order is Prompt, then FldDsc. Prompts are cleaned of their leading verb
                    // phrase, but FldDsc is used as stored.
                    if (isCanada == true)
                    {
                        if (prop.CanPrm.Length > 0)
                        {
                            description = CleanDescription(prop.CanPrm);
                        }
                        else if (prop.Prompt.Length > 0)
                        {
                            description = CleanDescription(prop.Prompt);
                        }
                        else
                        {
                            description = prop.FldDsc;
                        }
                    }
                    else
                    {
                        if (prop.Prompt.Length > 0)
                        {
                            description = CleanDescription(prop.Prompt);
                        }
                        else
                        {
                            description = prop.FldDsc;
                        }
                    }

                    // Both day-first and month-first date patterns in the text are rewritten to
                    // yyyy-mm-dd.
                    description = description.Replace("mm/dd/yyyy", "yyyy-mm-dd");
                    description = description.Replace("dd/mm/yyyy", "yyyy-mm-dd");
                    PrtDta[11] = description;
                    // reqinf fields are held back for the ordered print, while every other table
                    // prints each field line right away. Dictionary.Add throws on a repeated tag.
                    if (table != "reqinf")
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, "flblib*xmltag,fldlib*fldnme,fldlib*dattyp,fldlib*vldtyp,fldlib*requir,fldlib*length,fldlib*decmal,fldlib*minval,flblib*maxval,fldlib*redwrt,fldlib*dscrpt",
                            RptLns[22], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        // Slots 2 to 11 are tab-joined in order. Null slots join as empty strings,
                        // so they come back as empty text when split.
                        dictEditableTag.Add(PrtDta[1], PrtDta[2] + '\t' + PrtDta[3] + '\t' + PrtDta[4] + '\t' + PrtDta[5] + '\t' + PrtDta[6] + '\t' + PrtDta[7] + '\t' + PrtDta[8] + '\t' + PrtDta[9] + '\t' + PrtDta[10] + '\t' + PrtDta[11]);
                    }
                }
            }
            //fix the display order for edit tags in production for RFI type
            if (dictEditableTag.Count > 0)
            {
                // Index 0 is unused so the indices line up with the loop from 1 to 35. Tags
                // missing from this list are never printed, and slot 7 depends on the edition.
                string[] fixedOrderPrint = new string[36];
                fixedOrderPrint[1] = "VendorRef";
                fixedOrderPrint[2] = "ClientRef";
                fixedOrderPrint[3] = "Attention";
                fixedOrderPrint[4] = "Addr1";
                fixedOrderPrint[5] = "Addr2";
                fixedOrderPrint[6] = "City";
                if (isCanada)
                {
                    fixedOrderPrint[7] = "Province";
                }
                else
                {
                    fixedOrderPrint[7] = "State";
                }
                fixedOrderPrint[8] = "PostalCode";
                fixedOrderPrint[9] = "JobRef";
                fixedOrderPrint[10] = "PhaseRef";
                fixedOrderPrint[11] = "CostDivisionRef";
                fixedOrderPrint[12] = "Desc";
                fixedOrderPrint[13] = "SubmittedDate";
                fixedOrderPrint[14] = "RFINumber";
                fixedOrderPrint[15] = "RFITypeRef";
                fixedOrderPrint[16] = "RequestCompletedDate";
                fixedOrderPrint[17] = "EmployeeRef";
                fixedOrderPrint[18] = "CompletedBy";
                fixedOrderPrint[19] = "UserDefined1";
                fixedOrderPrint[20] = "UserDefined2";
                fixedOrderPrint[21] = "RFIStatus";
                fixedOrderPrint[22] = "ReturnedDate";
                fixedOrderPrint[23] = "ApprovedDate";
                fixedOrderPrint[24] = "InformationRequestedMemo";
                fixedOrderPrint[25] = "InformationSuppliedMemo";
                fixedOrderPrint[26] = "EntryDate";
                fixedOrderPrint[27] = "UserName";
                fixedOrderPrint[28] = "InHotList";
                fixedOrderPrint[29] = "LockEdit";
                fixedOrderPrint[30] = "CanBeUpdated";
                fixedOrderPrint[31] = "ChangeOrderRequired";
                fixedOrderPrint[32] = "PlanChangeRequest";
                fixedOrderPrint[33] = "UserDefinedYesNo1";
                fixedOrderPrint[34] = "UserDefinedYesNo2";
                fixedOrderPrint[35] = "Memo";

                // Prints only the tags that were collected, in list order, splitting each stored
                // string back into PrtDta slots 2 to 11.
                for (int i = 1; i < 36; i++)
                {
                    string s = string.Empty;
                    if (dictEditableTag.TryGetValue(fixedOrderPrint[i], out s))
                    {
                        string[] PrtDta = new string[12];
                        PrtDta[1] = fixedOrderPrint[i];
                        for (int j = 2; j < 12; j++)
                        {
                            PrtDta[j] = MBString.Str_Nxt_Stx(ref s, GlobalConstants.Tab);
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "flblib*xmltag,fldlib*fldnme,fldlib*dattyp,fldlib*vldtyp,fldlib*requir,fldlib*length,fldlib*decmal,fldlib*minval,flblib*maxval,fldlib*redwrt,fldlib*dscrpt",
                        RptLns[22], PrtDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }
                }
            }

        }

        /// <summary>
        /// This subroutine will cleanup current column descriptions for proper use as edit descriptions
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        private static string CleanDescription(string prompt)
        {
            string retVal = String.Empty;

            // Longer prefixes are tested before shorter ones that share their start, so "Enter the
            // job number" becomes "Job number" rather than "The job number". "Enter an amount"
            // matches only "Enter " and becomes "An amount". Text with none of these prefixes is
            // returned unchanged.
            if (prompt.StartsWith("Enter a "))
            {
                return FinalCleanDescription(prompt, 8);
            }
            if (prompt.StartsWith("Enter the "))
            {
                return FinalCleanDescription(prompt, 10);
            }
            if (prompt.StartsWith("Enter "))
            {
                return FinalCleanDescription(prompt, 6);
            }
            if (prompt.StartsWith("Select the "))
            {
                return FinalCleanDescription(prompt, 11);
            }
            if (prompt.StartsWith("Select if "))
            {
                return FinalCleanDescription(prompt, 10);
            }
            if (prompt.StartsWith("Select a "))
            {
                return FinalCleanDescription(prompt, 9);
            }
            if (prompt.StartsWith("Select "))
            {
                return FinalCleanDescription(prompt, 7);
            }
            return prompt;
        }

        /// <summary>
        /// This function does the final cleanup to remove the "Enter a", etc. strings and capitalize the first letter
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static string FinalCleanDescription(string prompt, int startIndex)
        {
            string retVal = String.Empty;

            // Drops the first startIndex characters and upper-cases the first remaining one with
            // the current culture. If nothing remains, as for a prompt that is exactly "Select ",
            // Substring(0, 1) throws ArgumentOutOfRangeException.
            retVal = prompt.Substring(startIndex);
            return retVal.Substring(0, 1).ToUpper() + retVal.Substring(1);
        }
    }
}
