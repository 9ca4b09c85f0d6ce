/*
 * Re-runs a saved report and shows it in a previewer. RunRefresh copies the selection criteria
 * from a RefreshData into static fields on ReportObjects and GlobalValues. It splits a delimited
 * header string to find the layout file and printer settings, reads that file into ReportLines,
 * and checks calculated fields when needed. It then runs the report on an open database connection
 * and passes control to OutputReport, which collects warnings, stops when there are no pages, sets
 * up the print document and shows the previewer. Because nearly all state is static, each run
 * overwrites the state left by the one before. PageObjectPropManager checks values entered by the
 * user and writes each one to a named property of a PageObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using GlobalConstants = ZalriRix.MasterBuilder.GlobalConstants;

namespace ZalriRix.MasterBuilder.Reporting
{
  /// <summary>
  /// Holds the layout lines and the form design loaded during one refresh run.
  /// </summary>
  public class ReportRefresher : IDisposable
  {
    /// <summary>
    /// RunRefresh replaces this array with a fresh 101-element one before Read_Rpf fills it, so
    /// lines from a previous run never carry over.
    /// </summary>
    public string[] ReportLines = new string[101];
    private ReportObjects ReptObjt = new ReportObjects();
    /// <summary>
    /// ReadFormDesign fills this list through a ref argument during RunRefresh.
    /// </summary>
    private List<PageObject> rptPageObjects = new List<PageObject>();

    #region ReportRun

    #region RunRefresh

    /// <summary>
    /// Loads the criteria, header and layout, checks calculations for real print jobs, runs the
    /// report and then calls OutputReport. It returns early, with PrintingStopLight set red, when a
    /// calculated field is invalid.
    /// </summary>
    public void RunRefresh(ReportPreviewer previewer, RefreshData refreshData)
    {
      // ReportObjects is reset first, so the refresh values copied in below are laid on top of the
      // reset state.
      ReportObjects.Initialize();

      GlobalValues.RptSql = refreshData.ReportQuery;
      GlobalValues.RepSel = refreshData.ReportSelect;
      
      ReportObjects.PeriodYearSelection1 = refreshData.PeriodYearSelection1;
      ReportObjects.PeriodYearSelection2 = refreshData.PeriodYearSelection2;
      ReportObjects.Selection1           = refreshData.Selection1;
      ReportObjects.Selection2           = refreshData.Selection2;
      ReportObjects.DataField1           = refreshData.DataField1;
      ReportObjects.DataField2           = refreshData.DataField2;
      ReportObjects.WhereType            = refreshData.WhereType;
      ReportObjects.AndOr                = refreshData.AndOr;
      ReportObjects.OpenParen            = refreshData.OpenParen;
      ReportObjects.CloseParen           = refreshData.CloseParen;
      ReportObjects.IsVisible1           = refreshData.IsVisible1;
      ReportObjects.IsVisible2           = refreshData.IsVisible2;
      GlobalValues.VarLst                = refreshData.VariableList;
      GlobalValues.VarDta                = refreshData.VariableData;

      // Build Report Pages
      ReportUtilities._reportPages = new ReportPages();

      // The image-not-found bitmap path is built from the programs folder.
      ReportUtilities._imageNotFoundPath = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProgramsFolder, "ImgNtFnd.bmp");

      // Initialize variables
      string prntNm = string.Empty;
      string HldPth = string.Empty;
      string HldPrnNm = string.Empty;
      string InpCmd = string.Empty;
      string ReportModule = string.Empty;
      string ReportName = string.Empty;
      string ReportKey = string.Empty;
      string ReportTitle = string.Empty;
      string ReportSize = string.Empty;
      string ReportOrientation = string.Empty;
      string AltReportSize = string.Empty;
      string AubFlt = string.Empty;
      string ReportForm = string.Empty;
      string RepFld = string.Empty;
      string RepClc = string.Empty;
      string RepCnd = string.Empty;
      string RepSrt = string.Empty;
      string FrmClc = string.Empty;
      string FrmCnd = string.Empty;
      string FrmDsc = string.Empty;
      int ReportVersion = 0;

      //------------- Variable for calc print status
      ReportFileReader rpbReport = new ReportFileReader();

      //------------- Cross reference used to define the Rpf fields
      GlobalValues.PgeNxt = 0;
      // The page counters restart at page 1, while RptPgn and RptObj restart at zero. RptObj is
      // passed to InvalidSqlCalcs further down.
      GlobalValues.DspPgn = 1;
      GlobalValues.PagNbr = 1;
      GlobalValues.PagRpc = 1;
      GlobalValues.RepPag = "1";
      GlobalValues.RptPgn = 0;
      GlobalValues.RptObj = 0;

      // The stop light is cleared for this run. It is set red again if validation fails or no
      // pages are produced, and OutputReport reads it before showing anything.
      ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;

      GlobalValues.UserSubjectToJobLevelSecurity = GlobalConstants.UserSubjectToJobLevelSecurity;
      // This Canada-edition test is made again when the drill-down controller is initialised.
      GlobalValues.IsCanadaVersion = GateKeeper.GetProductEdition() == ProductEdition.BCanada;

      ReportUtilities.ClearReportGUIDS();
      ReportUtilities.SetDollarRounding(false);
      ReportUtilities.SetParenthesisFormatting(false);

      // Parse the original data for report header values
      var OriginalReportData = refreshData.OriginalReportData;
      // Each Str_Nxt_Str call takes the next field, up to the given separator, off the front of
      // OriginalReportData by ref. The calls therefore must stay in this exact order: path, file
      // name, title, printer fields, form name, module, orientation and count.
      HldPth = MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t");
      GlobalValues.RptFnm = MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t");
      GlobalValues.RptClcNme = string.Empty;
      ReportName = MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t");
      GlobalValues.RepTtl = ReportName;
      // prntNm is rebuilt from the next several fields. Each field is joined back together with
      // CHR165, including the ones split on commas.
      prntNm = MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, ",") + GlobalValues.CHR165;
      // The result of this call is discarded, so that comma-separated field is consumed but left
      // out of prntNm.
      MBString.Str_Nxt_Str(1, ref OriginalReportData, ",");
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, ",") + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, ",") + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, ",") + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
      prntNm = prntNm + MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
      // HldPrnNm is the form name. It is used for the calculation check, for ReadFormDesign and
      // for the orientation test in OutputReport.
      HldPrnNm = MBString.Str_Nxt_Str(1, ref OriginalReportData, GlobalValues.CHR165);
      ReportModule = MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t");
      ReportOrientation = MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t");
      // ReportCount comes from the numeric value of the last tab-delimited header field.
      ReportObjects.ReportCount = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref OriginalReportData, "\t"));

      ReportLines = new string[101];
      // The file path is the plain concatenation of HldPth and RptFnm, so HldPth has to end with a
      // directory separator.
      StreamReader StreamReader1 = new StreamReader(HldPth + GlobalValues.RptFnm, Encoding.Default);

      // Read in the report layout file into the object array ReportLines
      ReportTitle = StreamReader1.ReadLine();
      // An optional version line comes first. Only the single character at index 9 is read as the
      // version. For a line "Version: 3", that index holds '3', and the next line is then read as
      // the title.
      if (ReportTitle.ToLower().Contains("version"))
      {
        ReportVersion = int.Parse(ReportTitle.Substring(9, 1));
        ReportUtilities.SetReportVersion(ReportVersion);
        ReportTitle = StreamReader1.ReadLine();
      }
      // These header lines are read in a fixed order that must match the layout file. Each
      // ReadLine moves forward one line, so inserting or dropping a read shifts every field after
      // it.
      ReportKey = StreamReader1.ReadLine();
      AubFlt = StreamReader1.ReadLine();
      AltReportSize = StreamReader1.ReadLine();
      GlobalValues.RepFld = StreamReader1.ReadLine();
      RepClc = StreamReader1.ReadLine();
      RepCnd = StreamReader1.ReadLine();
      GlobalValues.RepGrp = StreamReader1.ReadLine();
      GlobalValues.RepSrt = StreamReader1.ReadLine();
      FrmClc = StreamReader1.ReadLine();
      FrmCnd = StreamReader1.ReadLine();
      FrmDsc = StreamReader1.ReadLine();
      // Read_Rpf reads the rest of the file into ReportLines, using the version found above.
      rpbReport.Read_Rpf(ref StreamReader1, ref ReportLines, ReportVersion);
      // A copy of RptHdr is saved in ResetReportHdr as it stands after the layout has been read.
      GlobalValues.ResetReportHdr = GlobalValues.RptHdr;

      GlobalValues.RptCk1 = refreshData.RptCheck1;
      GlobalValues.RptCk2 = refreshData.RptCheck2;
      GlobalValues.RptCk3 = refreshData.RptCheck3;
      GlobalValues.RptCk4 = refreshData.RptCheck4;
      GlobalValues.RptCk5 = refreshData.RptCheck5;
      GlobalValues.RptOpt = refreshData.RptOption;

      
      // Basic information about the report form to be used.
      bool calculationsRequired = false;
      int rptFilenameModuleIndex = 0;
      // A module index is taken only from a 12-character file name whose first six characters
      // parse as an integer.
      if (GlobalValues.RptFnm.Length == 12)
      {
        int.TryParse(GlobalValues.RptFnm.Substring(0, 6), out rptFilenameModuleIndex);
      }

      if (rptFilenameModuleIndex > 0)
      {
        // This is a report produced by the new report layout process.
        GlobalValues.RptMn1 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(0, Math.Min(GlobalValues.RptFnm.Length, 2)));
        // Each pair of digits becomes one module number. For "010203AB.RPF", the index is 10203,
        // so RptMn1 = 1, RptMn2 = 2 and RptMn3 = 3.
        GlobalValues.RptMn2 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(2, 2));
        GlobalValues.RptMn3 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(4, 2));
        // For these layouts, IsCustomReportOrOldFormDesign decides whether the calculated-field
        // check below applies.
        calculationsRequired = rpbReport.IsCustomReportOrOldFormDesign(HldPrnNm, GlobalValues.RptFnm);
      }
      else
      {
        // Hardcoded information for iCalcs report form
        GlobalValues.RptMn1 = 13;
        GlobalValues.RptMn2 = 4;
        GlobalValues.RptMn3 = 0;
        // On this fallback path the calculated-field check always applies.
        calculationsRequired = true;
      }

      // RepOpt joins the three module numbers with dashes. It is "1-2-3" for the example above and
      // "13-4-0" on the fallback path.
      GlobalValues.RepOpt = GlobalValues.RptMn1 + "-" + GlobalValues.RptMn2 + "-" + GlobalValues.RptMn3;
      
      // Very odd hardcoding logic - if the RepOpt is 0-1-0 then ReportOpt is set to “”
      if (GlobalValues.RepOpt == "0-1-0")
      {
        GlobalValues.RepOpt = "";
      }
      

      // Read the report form design into rptPageObjects
      rpbReport.ReadFormDesign(GlobalConstants.CurUsr, HldPrnNm, ref rptPageObjects);

      // This reads the GlobalValues calculation fields, not the local RepClc and FrmClc read from
      // the layout file.
      string CalcProcs = GlobalValues.RepClc + GlobalValues.FrmClc;

      // Preview and Json jobs skip the calculation check. For other job types, one invalid
      // calculation stops the run before any printer setup or database work.
      if (GlobalValues.PrintJobType != PrintJobType.Preview && GlobalValues.PrintJobType != PrintJobType.Json)
      {
        if (calculationsRequired)
        {
          // InvalidSqlCalcs returns a non-empty string when it finds a bad calculation.
          // GetSqlErrorMessage turns that string into the text shown to the user.
          string badSqlCalc = ReportUtilities.InvalidSqlCalcs(GlobalValues.ObjDta, GlobalValues.RptObj, ReportLines);
          if (badSqlCalc.Length > 0)
          {
            string detailedSQLMessage = ReportUtilities.GetSqlErrorMessage(badSqlCalc);

            MBMessageBox.mbMsgBox("Unable to print the report. The following calculated " + detailedSQLMessage);

            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;

            return;
          }
        }
      }

      // The printer is configured only when a printer string was assembled.
      if (prntNm != null && prntNm.Length > 0)
      {
        ZalriRix.PrintingUtilities.PrinterSetup.SetUpPrinter(prntNm);
      }
      // The drill-down page range is taken from PrinterSetup after SetUpPrinter runs, so it
      // reflects any page range that setup supplied.
      ReportUtilities.SetDrillDownPageRange(PrinterSetup.FromPage, PrinterSetup.ToPage);

      // One connection covers ledger setup, the report run and OutputReport. It is disposed when
      // this block ends.
      using (NorveTor.SQL.Connection Connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        // Ledger setup writes its results into GlobalValues through the ref arguments.
        ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(Connection, ref GlobalValues.LgrDed, ref GlobalValues.FscYrd, ref GlobalValues.CmpPer);

        // The calculation arrays are reset to minimal sizes (one list entry, and 4-by-1 totals) so
        // results from a previous run do not carry over.
        GlobalValues.ClcLst = new string[1];
        GlobalValues.ClcTtl = new decimal[4, 1];
        GlobalValues.NonTtl = new string[4, 1];

        // CLEAR the warning manager to prepare for a new report run        
        ZalriRix.Reporting.WarningManager.Instance().Clear();

        // The SARA flag is reset along with the warning messages.
        ZalriRix.Reporting.WarningManager.Instance().SetIsSARAFlag(false);

        GlobalValues.IsExcelOutput = false;

        Controller ddDrillDownController = new Controller(DatabaseConnection.singleton.Database);

        // The controller is told whether this is the Canada edition.
        ddDrillDownController.Init(GateKeeper.GetProductEdition() == ProductEdition.BCanada);

        using (ReportInitializer Init = new ReportInitializer())
        {
          // RunTheReport builds the report pages from ReportLines, and OutputReport counts those
          // pages afterwards.
          Init.RunTheReport(Connection, ddDrillDownController, ReportLines);
        }

        // OutputReport runs inside the using block, so the connection is still open while the
        // previewer is initialised.
        OutputReport(previewer, ddDrillDownController, HldPrnNm);
      }
    }
    #endregion


    #region OutputReport

    // OutPutReport()
    // This method performs the function for a normal run of a report.

    public void OutputReport(ReportPreviewer previewer, Controller ddDrillDownController, string ReportForm)
    {
      string Message = "";

      // Obtain the messages from the WarningManager - singleton instance class used to contain flags that can be set
      // different places in the report run to determine certain conditions when reports are run
      var messages = ZalriRix.Reporting.WarningManager.Instance().GetMessages();

      // Each collected message has "Warning:" removed and is trimmed, then added on its own line
      // under a single heading.
      var warningMessage =
        "Warning: Running this report discovered the following issue(s):" + GlobalValues.CrtLnf;

      foreach (var pageMessage in messages)
      {
        var cleanedMessage = pageMessage;
        cleanedMessage = cleanedMessage.Replace("Warning:", "");
        warningMessage = warningMessage + cleanedMessage.Trim() + GlobalValues.CrtLnf;
      }

      // Nothing is shown when validation already set the stop light red.
      if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed == false)
      {
        var PgeCnt = ReportUtilities.GetReportPages();

        // An empty page list means no records matched. The stop light is set red so callers can
        // tell the run produced nothing.
        if (PgeCnt.Count == 0)
        {
          MBMessageBox.mbMsgBox("No matching records found.");

          ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;

          return;
        }
        
        string rptTtl = GlobalValues.RepTtl;

        // The title is cut at its first "~". For example, "Sales~2" becomes "Sales".
        if (rptTtl.IndexOf("~") > -1)
        {
          rptTtl = rptTtl.Substring(0, rptTtl.IndexOf("~"));
        }
        PrintDocument PrintDoc = ZalriRix.PrintingUtilities.PrinterSetup.GetDocument();
        // StandardPrintController prints without the status dialog that a PrintDocument's default
        // controller shows.
        PrintDoc.PrintController = new StandardPrintController();
        // The orientation follows the form and the page width and height held in GlobalValues.
        if (ReportInitializer.ReportOrientationIsPortrait(ReportForm, GlobalValues.PgeWdt, GlobalValues.PgeHgt))
        {
          PrintDoc.DefaultPageSettings.Landscape = false;
        }
        else
        {
          PrintDoc.DefaultPageSettings.Landscape = true;
        }

        ZalriRix.PrintingUtilities.PrinterSetup.SetDuplex(PrintDoc);
        // print the report
        GlobalValues.RptPgn = 0;
          
        // The previewer gets the drill-down controller before it is shown.
        previewer.InitForm(ddDrillDownController);
        previewer.Show();
      }
    }
    #endregion

    #endregion

    /// <summary>
    /// Returns false for report files that are excluded.
    /// </summary>
    /// <param name="rptFnm"></param>
    /// <returns></returns>
    internal bool IsValid(string rptFnm)
    {
      // Any file name starting with "70000" is rejected before the list check.
      if (rptFnm.StartsWith("70000"))
      {
        return false;
      }

      // The list check is an exact, case-sensitive string match against these names. Any name not
      // listed is valid.
      switch (rptFnm)
      {
        case "00010000":
        case "01010021":
        case "01020021":
        case "01050021":
        case "01060021":
        case "01060022":
        case "01060023":
        case "01060031":
        case "02080021":
        case "02090021":
        case "03030121":
        case "03030131":
        case "03030221":
        case "03030231":
        case "03040021":
        case "03040022":
        case "03040023":
        case "03040024":
        case "04030221":
        case "04030421":
        case "04030521":
        case "04030522":
        case "04030523":
        case "04030621":
        case "04030721":
        case "04030821":
        case "04070321":
        case "04070521":
        case "05010322":
        case "05010332":
        case "05010341":
        case "05010342":
        case "05020421":
        case "05020422":
        case "05020431":
        case "05020432":
        case "05020436":
        case "05020437":
        case "05020442":
        case "05020443":
        case "05020452":
        case "05020457":
        case "05020521":
        case "06120021":
        case "08050021":
        case "09010621":
        case "09050071":
        case "10010222":
        case "13050000":
          return false;
        default:
          return true;
      }
    }

    #region Dispose

    public void Dispose()
    {
    }
    #endregion
  }

  #region propertyManager
  /// <summary>
  /// Checks a user-entered value and applies it to one property of a PageObject. The property is
  /// chosen by a name that is compared case-insensitively.
  /// </summary>
  internal class PageObjectPropManager
  {
    /// <summary>
    /// A "path" value must name a file that exists. Every other property name needs text that
    /// parses as an integer, which is then sent to the int overload of SetNewValue. For example,
    /// "12" for "width" sets Width to 12, while "abc" shows a message and returns false. The method
    /// returns the setter's result otherwise.
    /// </summary>
    internal bool ResetPropertyValue(ZalriRix.ReportManager.PageObject pageObject, string valueText, string propName)
    {
      bool invalidEntry = false;
      bool success = false;
      if (propName.ToLower() == "path")
      {
        if (ZalriRix.FileUtilities.MBFile.Exist(valueText))
        {
          success = SetNewValue(pageObject, valueText, propName);
        }
        else
        {
          invalidEntry = true;
        }
      }
      else
      {
        int val = 0;
        if (int.TryParse(valueText, out val))
        {
          success = SetNewValue(pageObject, val, propName);
        }
        else
        {
          invalidEntry = true;
        }
      }

      if (invalidEntry)
      {
        MBMessageBox.mbMsgBox("The value you entered for the " + propName + " is invalid.");
        return false;
      }

      if (success)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// This overload forwards to SetNewValue, which acts only on "fontsize" and ignores other
    /// names.
    /// </summary>
    internal void ResetPropertyValue(ZalriRix.ReportManager.PageObject pageObject, float newValue, string propName)
    {
      SetNewValue(pageObject, newValue, propName);
    }

    internal void ResetPropertyValue(ZalriRix.ReportManager.PageObject pageObject, ZalriRix.ReportManager.PageObject.eAlignment newValue, string propName)
    {
      SetNewValue(pageObject, newValue, propName);
    }

    internal void ResetPropertyValue(ZalriRix.ReportManager.PageObject pageObject, System.Drawing.Color newValue, string propName)
    {
      SetNewValue(pageObject, newValue, propName);
    }

    internal void ResetPropertyValue(ZalriRix.ReportManager.PageObject pageObject, System.Drawing.Drawing2D.DashStyle newValue, string propName)
    {
      SetNewValue(pageObject, newValue, propName);
    }

    /// <summary>
    /// The value is checked by category. A negative top or left asks the user to confirm, and
    /// answering No returns false. A negative character length is rejected. Every other property
    /// needs a value of at least 1. A name that passes the check but has no case below returns true
    /// and changes nothing.
    /// </summary>
    internal bool SetNewValue(ZalriRix.ReportManager.PageObject pageObject, int newValue, string propName)
    {
      if (propName.ToLower() == "top" || propName.ToLower() == "left")
      {
        if (newValue < 0)
        {
          var Ans = MBMessageBox.mbMsgBox("Setting the location to a value of less than zero can cause the object to not print out on the page.\n\nDo you want to continue?", 32);
          if (Ans == (int)System.Windows.Forms.DialogResult.No)
          {
            return false;
          }
        }
      }
      else if (propName.ToLower() == "charlength" || propName.ToLower() == "characters")
      {
        if (newValue < 0)
        {
          MBMessageBox.mbMsgBox("The value you entered for the characters cannot be less than zero.");
          return false;
        }
      }
      else
      {
        // "linewidth" is reworded only for the error message text.
        string propertyToTest = propName.ToLower();
        if (propertyToTest == "linewidth")
        {
          propertyToTest = "line width";
        }

        if (newValue < 1)
        {
          MBMessageBox.mbMsgBox("The value you entered for the " + propertyToTest + " needs to be greater than zero.");
          return false;
        }
      }

        switch (propName.ToLower())
        {
          case "linewidth":
            pageObject.LineWidth = newValue;
            break;
          case "row":
            // The row is entered starting from 1 and stored starting from 0, so entering 1 stores
            // 0. The "page" case also writes Row, but uses the value exactly as entered.
            pageObject.Row = newValue - 1;
            break;
          case "page":
            pageObject.Row = newValue;
            break;
          case "top":
            pageObject.Top = newValue;
            break;
          case "left":
            pageObject.Left = newValue;
            break;
          case "width":
            {
              pageObject.Width = newValue;
            }
            break;
          case "height":
            pageObject.Height = newValue;
            break;
          case "charlength":
          case "characters":
            {
              // len field for field objects, used with chars
              pageObject.CharLength = newValue;
              // A length of 0 restores the defined width. For right-aligned objects, Left is
              // shifted by the current width minus the defined width, so the right edge stays
              // in place. For example, with Width 120 and DefinedWidth 80, Left moves right
              // by 40.
              if (newValue == 0)
              {
                if (pageObject.Alignment == ZalriRix.ReportManager.PageObject.eAlignment.Right)
                {
                  pageObject.Left += pageObject.Width - pageObject.DefinedWidth;
                }
                pageObject.Width = pageObject.DefinedWidth;
              }
            }
            break;
        }
      return true;
    }

    /// <summary>
    /// Only "fontsize" is applied. Any other name is ignored.
    /// </summary>
    internal void SetNewValue(ZalriRix.ReportManager.PageObject pageObject, float newValue, string propName)
    {
      string propertyToTest = propName.ToLower();
      if (propertyToTest == "fontsize")
      {
        pageObject.FontSize = newValue;
      }
    }

    /// <summary>
    /// Only "linetype" changes DashStyle. Any other name is ignored.
    /// </summary>
    internal void SetNewValue(ZalriRix.ReportManager.PageObject pageObject, System.Drawing.Drawing2D.DashStyle newValue, string propName)
    {
      string propertyToTest = propName.ToLower();
      if (propertyToTest == "linetype")
      {
        pageObject.DashStyle = newValue;
      }
    }

    /// <summary>
    /// Only "alignment" is applied. Any other name is ignored.
    /// </summary>
    internal void SetNewValue(ZalriRix.ReportManager.PageObject pageObject, ZalriRix.ReportManager.PageObject.eAlignment newValue, string propName)
    {
      string propertyToTest = propName.ToLower();
      if (propertyToTest == "alignment")
      {
        pageObject.Alignment = newValue;
      }
    }

    /// <summary>
    /// This always returns true, even for names it does not handle. For "path", the file-existence
    /// check is done by the caller.
    /// </summary>
    internal bool SetNewValue(ZalriRix.ReportManager.PageObject pageObject, string newValue, string propName)
    {
      switch (propName.ToLower())
      {
        case "path":
          pageObject.Path = newValue;
          break;
        case "text":
          pageObject.Text = newValue;
          break;
        case "fontname":
          pageObject.FontName = newValue;
          break;
        case "format":
          {
              pageObject.Format = newValue;
          }
          break;
      }
      return true;
    }

    /// <summary>
    /// Each recognised flag name sets the matching boolean. Any other name is ignored.
    /// </summary>
    internal void SetNewValue(ZalriRix.ReportManager.PageObject pageObject, bool newValue, string propName)
    {
      string propertyToTest = propName.ToLower();
      switch (propertyToTest)
      {
        case "bold":
          pageObject.IsBold = newValue;
          break;
        case "italic":
          pageObject.IsItalic = newValue;
          break;
        case "underline":
          pageObject.IsUnderline = newValue;
          break;
        case "noprint":
          pageObject.NoPrint = newValue;
          break;
        case "nototal":
          pageObject.Nototal = newValue;
          break;
        case "printzero":
          pageObject.PrintZero = newValue;
          break;
      }
    }

    /// <summary>
    /// Only "forecolor" and "backcolor" are applied. The method returns as soon as one of them
    /// matches.
    /// </summary>
    internal void SetNewValue(ZalriRix.ReportManager.PageObject pageObject, System.Drawing.Color newValue, string propName)
    {
      string propertyToTest = propName.ToLower();
      if (propertyToTest == "forecolor")
      {
        pageObject.ForeColor = newValue;
        return;
      }
      if (propertyToTest == "backcolor")
      {
        pageObject.BackColor = newValue;
        return;
      }
    }
  }

  #endregion
}
