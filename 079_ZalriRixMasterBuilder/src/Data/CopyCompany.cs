/*
 * Creates a new company folder and database, either as a copy of the open company with its
 * transactional data removed, or as a blank company seeded with standard cost types. StartCopy
 * checks the name, drive and folder access, makes the target folder and opens the progress form.
 * DoCopy or DoNewBlank then run on an instance whose source path, target path and progress
 * controls were set through Construct. Both copy the data files and build the folder tree, create
 * the target database, and make their database edits inside the one transaction in mTransaction.
 * That transaction is committed only when every step succeeds, and CloseTargetDatabase then closes
 * it, dropping the database when the work failed. A failing step stores its exception text for
 * GetErrorMessage, and KillCopyProcess removes the folders and files already copied.
 */
using System;
using PeriodHelper = ZalriRix.BusinessLogic.PeriodHelper;
using ProductEdition = ZalriRix.BusinessLogic.ProductEdition;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

using ZalriRix.DB;

namespace ZalriRix.MasterBuilder.Data
{
  /// <summary>
  /// Holds the paths, progress controls, target database and transaction shared by the copy steps,
  /// so DoCopy or DoNewBlank must run after Construct on the same instance.
  /// </summary>
  class CopyCompany
  {
    #region Attributes
    /// <summary>
    /// Text of the most recent failure; each failing step overwrites it, so GetErrorMessage reports
    /// only the last one.
    /// </summary>
    private string mErrorMessage = String.Empty;
    /// <summary>
    /// Source and target folders, kept with a trailing backslash so file names can be appended
    /// directly.
    /// </summary>
    private string mSourcePath   = String.Empty;
    private string mTargetPath   = String.Empty;
    /// <summary>
    /// Label and progress bar updated as each file or table is processed; they are set in Construct
    /// and must not be null when the copy steps run.
    /// </summary>
    private Label mProcess;
    private ProgressBar mPBar;
    // The new company's database, and the transaction its steps share.
    private NorveTor.SQL.Database mTargetDatabase;
    /// <summary>
    /// Null until CreateTargetDatabase succeeds and again after CloseTargetDatabase, which is why
    /// DoCopy checks it before committing.
    /// </summary>
    private NorveTor.SQL.Transaction mTransaction;
    #endregion
    
    #region Constructor
    public CopyCompany()
    {
    }
    #endregion
    #region Methods

    #region Public
    /// <summary>
    /// Both paths go through FormatPath, so "C:\MB7\Test" is stored as "C:\MB7\Test\" and later
    /// concatenations such as mTargetPath + fileName form valid paths.
    /// </summary>
    public void Construct(string sourcePath, string targetPath, Label process, ProgressBar pBar)
    {
      mSourcePath = FormatPath(sourcePath);
      mTargetPath = FormatPath(targetPath);
      mProcess = process;
      mPBar    = pBar;
    }//End of Construct()

    /// <summary>
    /// Validates the input and prepares the target folder only; the copying itself happens later
    /// through the progress form, which receives the data folder and target path. Each failed check
    /// shows a message and returns with nothing created.
    /// </summary>
    public void StartCopy(string CompanyName, string compDrive, bool copyCompany)
    {
      //Get the path for the data folder...
      string dataPath = String.Empty;
      if (copyCompany)
      {
        // A copy reads from the current company's data folder, while a new blank company takes its
        // files from the program's database folder.
        dataPath = GlobalConstants.DtaPth;
      }
      else
      {
        dataPath = ZalriRix.PathUtilities.PathHelper.DatabaseFolder;
      }

      // Trailing spaces are trimmed, then one trailing dot is removed, so "Test. " becomes "Test"
      // and "Test.." becomes "Test.". A name that is only "." becomes empty and is rejected by the
      // empty-name check below.
      CompanyName = CompanyName.Trim();
      if (CompanyName.EndsWith("."))
      {
        if (CompanyName.Length == 1)
        {
          CompanyName = string.Empty;
        }
        else
        {
          CompanyName = CompanyName.Substring(0, CompanyName.Length -1);
        }
      }

      //Verify the company name, and the target drive...
      if (CompanyName != "")
      {
        //Check for any invalid characters...
        if (!(FileIO.IsValidPathAndFileName(CompanyName)))
        {
          MBMessageBox.mbMsgBox("The company name holds characters that a name may not have.");
          return;
        }
      }
      else
      {
        MBMessageBox.mbMsgBox("You must enter a company name before continuing!");
        return;
      }//End of else

      if (!(FileIO.DirExists(compDrive)))
      {
        MBMessageBox.mbMsgBox("Unable to find " + compDrive + ".");
        return;
      }

      //Before trying to create folder, check user has access...
      string strMsg = String.Empty;
      // Read access to the source data folder is checked before anything is created, so a
      // permission problem is reported without leaving an empty company folder behind.
      if (!(ZalriRix.FileUtilities.MBFile.UserCanListFolderContents(dataPath, out strMsg)))
      {
        MBMessageBox.mbMsgBox(strMsg);
        return;
      }

      //Create dbf directory for new company if it doesn't exist...
      string targetPath = compDrive.ToUpper() + "MB7\\" + CompanyName;
      
      // When the data folder can not be made, the start is abandoned before any progress form
      // opens.
      try
      {
        MakeDirectory(targetPath);
      }
      catch (Exception ex)
      {
        MBMessageBox.mbMsgBox(ex.Message);
        return;
      }

      //Check to see if we need to exit this...
      if (!(FileIO.DirExists(targetPath)))
      {
        // If the folder still does not exist after MakeDirectory, the method returns without
        // opening the progress form and shows no message.
        return;
      }

      // The drive is joined directly to "MB7\" with no separator added, so a drive given as "c:\"
      // gives a target such as "C:\MB7\Test".
      CopyCompanyProgress form = new CopyCompanyProgress();
      form.SetOptionIsCopy(copyCompany);
      form.SetPaths(dataPath, targetPath);
      //Show the progress form...
      FormManager.Frm_Shw_Frm(form, 1);
    }//End of Sub(StartCopy)...

    //================================================================================================
    public bool DoNewBlank(Label lblTitle)
    {
      // Any exception is stored in mErrorMessage and drops the new database. The finally block
      // always runs CloseTargetDatabase(false); after the catch has already closed everything, it
      // finds both fields null and does nothing.
      try
      {
        string str             = string.Empty;
        decimal rcdNum         = 0;
        lblTitle.Text          = "Copying files...";
        lblTitle.Refresh();

        // The files are copied before the database is created; if CopyFiles fails,
        // CreateTargetDatabase is never called because the && short-circuits.
        if (CopyFiles() && CreateTargetDatabase(false))
        {
          //Now add standard types into the csttyp table...
          for (int i = 1; i <= 9; i++)
          {
            // Loop values map to csttyp records 1 to 9: 1 Material, 2 Labor or Labour, 3
            // Equipment, 4 Subcontract, 5 Other, and 6 to 9 "User Def Type 6" through "User Def
            // Type 9".
            switch (i)
              {
                case 1:
                  str            = "Material";
                  break;
                case 2:
                  // The Canada edition gets the "Labour" spelling; every other edition gets
                  // "Labor".
                  if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                  {
                    str            = "Labour";
                  }
                  else
                  {
                    str            = "Labor";
                  }
                  break;
                case 3:
                  str            = "Equipment";
                  break;
                case 4:
                  str            = "Subcontract";
                  break;
                case 5:
                  str            = "Other";
                  break;
                case 6:
                case 7:
                case 8:
                case 9:
                  str            = "User Def Type " + i.ToString();
                  break;
                default:
                  break;
              }//End of switch
            // rcdNum runs from 1 to 9 in step with i, so each type's record number equals its
            // position in the switch.
            rcdNum += 1;
            using (NorveTor.SQL.Command command = mTransaction.CreateCommand())
            {
              command.SetParameter("recnum", rcdNum);
              command.SetParameter("typnme", str);
              command.ExecuteNonQuery("INSERT INTO [csttyp] ([recnum], [typnme]) VALUES (@recnum, @typnme)");
            }
          }//End of for (int i = 1; i <= 9; i++)
          // The uppsyr flag is set inside the same transaction just before the commit, so it is
          // saved only together with the cost types.
          SetUppsyrFlag();
          mTransaction.Commit();

          // Element 0 is left unset and the values start at index 1, the same layout used for
          // headerData in SaveAttachmentRecord.
          String[] msctblData = new String[3];
          msctblData[1] = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("UPDGRIDVIEW", 30, false);
          msctblData[2] = "DONE";
          // This MscTbl record is written through CBFunctions to the target folder after the
          // commit, outside the shared transaction.
          CBFunctions.Dbs_New_Rcd(mTargetPath, "MscTbl", msctblData);

          return true;
        }
        else
        {
          // A failure in CopyFiles or CreateTargetDatabase removes the copied folders and files;
          // their reason is already stored in mErrorMessage.
          KillCopyProcess();
          return false;
        }
      }
      catch (Exception ex)
      {
        mErrorMessage = ex.Message;
        CloseTargetDatabase(true);
        return false;
      }
      finally
      {
        // Runs on every exit, so the transaction and connection are released even after a
        // successful commit.
        CloseTargetDatabase(false);
      }
    }//End of Function(DoNewBlank)...


    //================================================================================================
    public bool DoCopy(Label lblTitle)
    {
      // rtnSts works inverted: true means a step failed. Each failure branch runs KillCopyProcess
      // and sets it, and the method returns its negation.
      bool rtnSts = false;
      
      lblTitle.Text = "Copying company, step 1 of 4...";
      lblTitle.Refresh();

      // Step 1 copies the files and makes a database copy of the open company; both must succeed
      // before any table is changed.
      if (CopyFiles() && CreateTargetDatabase(true))
      {
        lblTitle.Text = "Copying company, step 2 of 4...";
        lblTitle.Refresh();
        // The in-progress marker is written inside the transaction right after creation, before
        // the data is stripped, and is cleared again below before the commit.
        SetCopyInProgressFlag(true);
        
        if (RemoveTransactionalData())
        {
          lblTitle.Text = "Copying company, step 3 of 4...";
          lblTitle.Refresh();
          // Attachments are copied only when the zap succeeded; a zap failure removes the copied
          // files and marks the copy as failed.
          if (!ZapTheTables())
          {
            KillCopyProcess();
            rtnSts = true;
          }
          else
          {
            //Copy attachments here...step 4
            lblTitle.Text = "Copying company, step 4 of 4...";
            lblTitle.Refresh();
            // CopyAttachments catches and reports its own errors, so a problem with attachment
            // files never sets rtnSts and the company is still committed.
            CopyAttachments();
          }
        }
        else
        {
          KillCopyProcess();
          rtnSts = true;
        }
      }
      else
      {
        KillCopyProcess();
        rtnSts = true;
      }
      
      // The in-progress flag is cleared with the other changes; they are committed only when
      // every step went through, else the transaction is dropped uncommitted.
      try
      {
        if (mTransaction != null)
        {
          // The flag is cleared even on failure, but without a commit that change is dropped
          // together with the rest of the transaction.
          SetCopyInProgressFlag(false);
          if (!rtnSts)
          {
            // Order matters here: the uppsyr flag must be set before the commit so it is saved
            // with the stripped data.
            SetUppsyrFlag();
            mTransaction.Commit();
          }
        }
      }
      catch (Exception ex)
      {
        mErrorMessage = ex.Message;
        rtnSts = true;
      }
      // Passing rtnSts drops the half-made database whenever any step or the commit failed; a
      // commit exception also turns the result into false.
      CloseTargetDatabase(rtnSts);

      if (rtnSts)
      {
        return false;
      }//End of if (rtnSts)

      return true;
    }//End of Function(DoCopy)...

    //================================================================================================
    public string GetErrorMessage()
    {
      // Produces a fixed heading, a GlobalConstants.CrtLnf line break, then the stored failure
      // text; if nothing failed, only the heading and break remain.
      StringBuilder sb = new StringBuilder();
      sb.Append("Unable to copy the company.");
      sb.Append(GlobalConstants.CrtLnf);
      sb.Append(mErrorMessage);
      return sb.ToString();
    }//End of Function(GetErrorMessage)...

    #endregion //End of Public

    #region Private

    //================================================================================================
    private bool CopyFiles()
    {
      try
      {
        int fldCnt;
        int count;
        string fileName;
        string dirName;
        string dirs;
        string[] ary;
        fldCnt         = 0;
        count          = 0;
        fileName       = string.Empty;
        dirName        = string.Empty;
        dirs           = string.Empty;
        ary            = null;

        // The file count is taken once for the progress bar. With zero files the loop body never
        // runs, so the division below never divides by zero.
        fldCnt = FileIO.GetFiles(mSourcePath, "*.*").Length;
        // Dbs_Cls_All runs before any file is copied; KillCopyProcess calls it too, before it
        // deletes files.
        CBFunctions.Dbs_Cls_All();
        ary = FileIO.GetFiles(mSourcePath, "*.*");
        foreach (string fqfn in ary)
        {
          count += 1;
          // Integer percentage of files seen: the 3rd of 12 files sets the bar to 25. Files with
          // skipped extensions still advance the count.
          mPBar.Value = (100 * count) / fldCnt;
          fileName = fqfn.Substring(fqfn.LastIndexOf(@"\") + 1);
          mProcess.Text = fileName;
          Application.DoEvents();

          //Check to make sure we have a file (DBF, CDX & FPT)...
          if (IsFileExtensionValid(fileName))
          {
            // Files whose names start with "lckcmp" are taken from the program's database folder
            // rather than the source company, so the new company gets that folder's version of
            // them.
            if (fileName.ToLower().StartsWith(@"lckcmp"))
            {
              FileIO.Fil_Cpy_Fle(FileIO.Combine(ZalriRix.PathUtilities.PathHelper.DatabaseFolder, fileName), ((mTargetPath + fileName)));
            }
            else
            {
              // Only data, index, memo and grid or takeoff files pass IsFileExtensionValid; any
              // other file in the source folder is not copied.
              FileIO.Fil_Cpy_Fle(((mSourcePath + fileName)), ((mTargetPath + fileName)));
            }
          }
        }//End of foreach(string fqfn in ary)

        //Create the Direct Deposit directories as well...
        MakeDirectory(mTargetPath + @"Direct Deposit");
        // MakeDirectory skips folders that already exist, so the parent "Direct Deposit" folder
        // and these subfolders can be requested in any order without error.
        MakeDirectory(mTargetPath + @"Direct Deposit\Payroll");
        MakeDirectory(mTargetPath + @"Direct Deposit\Vendors");
        MakeDirectory(mTargetPath + @"Reports");
        MakeDirectory(mTargetPath + @"Images");
        MakeDirectory(mTargetPath + @"Images\Jobs");
        MakeDirectory(mTargetPath + @"Images\Receivable Invoices");
        MakeDirectory(mTargetPath + @"Images\Work Orders");
        // These four image folders are created and filled with the source company's files, whereas
        // Jobs, Receivable Invoices and Work Orders above are created empty.
        dirs = "Assemblies,Employees,Equipment,Parts";
        while (dirs.Length > 0)
        {
          dirName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref dirs, ",");
          MakeDirectory(mTargetPath + @"Images\" + dirName);
          // A source company without one of these image folders still gets an empty folder in the
          // target.
          if (FileIO.DirExists(mSourcePath + @"Images\" + dirName))
          {
            ary = FileIO.GetFiles(mSourcePath + @"Images\" + dirName + @"\", "*.*");
            foreach (string fqfn in ary)
            {
              fileName = fqfn.Substring(fqfn.LastIndexOf(@"\") + 1);
              string fqsource = mSourcePath + @"Images\" + dirName + @"\" + fileName;
              FileIO.Fil_Cpy_Fle(fqsource, (mTargetPath + @"Images\" + dirName + @"\" + fileName));
            }
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        // Any failure while copying or creating folders ends the step with false; folders and
        // files made so far stay until KillCopyProcess removes them.
        mErrorMessage = ex.Message;
        return false;
      }
    }//End of Function(CopyFiles)...

    //================================================================================================
    private void MakeDirectory(string fullPath)
    {
      // Checking first makes the call idempotent, so rerunning the copy into an existing folder
      // does not fail here.
      if (!(FileIO.DirExists(fullPath)))
      {
        FileIO.CreateDirectory(fullPath);
      }//End of if
    }//End of Sub(MakeDirectory)...

    //================================================================================================
    private bool RemoveTransactionalData()
    {
      //Now we will remove transactional data from the new company...
      try
      {
        string tableName        = String.Empty;
        string removalTables    = String.Empty;
        string fieldsToClear    = String.Empty;
        int    totTables        = 0;
        int currentTableCount   = 0;
        
        // The path is reformatted because KillCopyProcess strips its trailing backslash; each step
        // re-applies FormatPath before building paths.
        mTargetPath                  = FormatPath(mTargetPath);
        removalTables                = GetTransactionRelatedTablesList();
        // Table count is commas plus one: the ten names in the list give totTables of 10, so the
        // third table sets the bar to 30.
        totTables                    = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(removalTables, ",") + 1);

        //Loop the csv table names...
        while (removalTables.Length > 0)
        {
          currentTableCount         += 1;
          tableName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref removalTables, ",");
          mPBar.Value = (100 * currentTableCount) / totTables;
          mProcess.Text = tableName;
          Application.DoEvents();
          // Tables missing from the new database are skipped, so the list can name tables that a
          // given company does not have.
          if (TableExists(tableName))
          {
            //Now process...
            //Based on the table name, grab the correct list of fields to clear.
            fieldsToClear           = GetFieldsToClearList(tableName);
            // Changes run through the shared transaction, so they are kept only if the final
            // commit in DoCopy happens.
            DoRemoval(mTargetPath, tableName, fieldsToClear);
          }
        }//End of while (removalTables.Length > 0)

        return true;
      }
      catch (Exception ex)
      {
        mErrorMessage = ex.Message;
        return false;
      }
    }//End of Function(RemoveTransactionalData)...

    //================================================================================================
    private bool ZapTheTables()
    {
      //Now zap the tables in zapList...
      try
      {
        string tableName        = String.Empty;
        string zapList          = String.Empty;
        int    totTables        = 0;
        int currentTableCount   = 0;
        
        // Reapplied so the path still ends in a backslash even if an earlier step trimmed it.
        mTargetPath             = FormatPath(mTargetPath);
        zapList                 = GetTablesToZapList();
      
        // Same progress scheme as RemoveTransactionalData: commas plus one entries, with an
        // integer percentage per table.
        totTables               = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(zapList, ",") + 1);
        //Loop the csv table names...
        while (zapList.Length > 0)
        {
          currentTableCount    += 1;
          tableName             = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref zapList, ",");
          mPBar.Value           = (100 * currentTableCount) / totTables;
          mProcess.Text         = tableName;
          Application.DoEvents();
          
          if (TableExists(tableName))
          {
            // Every row of each listed table that exists is deleted inside the shared transaction.
            ZapTable(mTargetPath, tableName);
          }
        }//End of while (zapList.Length > 0)

        //Initialise Period Status records...
        Dictionary<int, PeriodHelper.PeriodPostingStatus> periodStatusRecords = new Dictionary<int, PeriodHelper.PeriodPostingStatus>();
        // This must follow the zap loop: prdsts is emptied there, and period status records are
        // then initialised for the fiscal year read through the same transaction, with
        // GlobalConstants.CmpPer and an empty dictionary.
        PeriodHelper.InitializePeriodStatusRecords(mTransaction, PeriodHelper.GetCurrentFiscalYear(mTransaction), GlobalConstants.CmpPer, periodStatusRecords);

        return true;
      }
      catch (Exception ex)
      {
        mErrorMessage = ex.Message;
        return false;
      }
    }//End of Function(ZapTheTables)...
    
    //================================================================================================
    private string FormatPath(string path)
    {
      // Adds a trailing backslash only when missing, so "C:\MB7\Test" and "C:\MB7\Test\" both give
      // "C:\MB7\Test\".
      string logicalPath = path;

      if (!path.EndsWith("\\"))
      {
        logicalPath = path + "\\";
      }//End of if

      return logicalPath;
    }//End of Function(FormatPath)...
    
    //================================================================================================
    private string GetTablesToZapList()
    {
      // Comma-separated list of tables emptied completely in a copied company. The last entry has
      // no trailing comma, so the commas-plus-one count in ZapTheTables is exact. CopyAttachments
      // also uses this list to skip attachments of these tables.
      string tables;
      tables =  "acpinv,";
      tables += "acppmt,";
      tables += "acrinv,";
      tables += "acrpmt,";
      tables += "actrec,";
      tables += "aiafrm,";
      tables += "aialin,";
      tables += "alerts,";
      tables += "altscd,";
      tables += "apivln,";
      tables += "arivln,";
      tables += "artxdt,";
      tables += "atchmt,";
      tables += "attdtl,";
      tables += "bdglin,";
      tables += "biditm,";
      tables += "budget,";
      tables += "calend,";
      tables += "calnte,";
      tables += "coratc,";
      tables += "coresp,";
      tables += "cratax,";
      tables += "cscpln,";
      tables += "cstcmp,";
      tables += "dshdft,";
      tables += "dlypyr,";
      tables += "emllst,";
      tables += "eqpcst,";
      tables += "eqprvw,";
      tables += "faxlst,";
      tables += "fdrpeq,";
      tables += "fdrpin,";
      tables += "fdrpln,";
      tables += "fdrpmt,";
      tables += "fdrpor,";
      tables += "fdrpsb,";
      tables += "fdrpun,";
      tables += "fldrpt,";
      tables += "glbvar,";
      tables += "hrcpln,";
      tables += "hrscmp,";
      tables += "invhst,";
      tables += "invout,";
      tables += "invqty,";
      tables += "invser,";
      tables += "invbal,";
      tables += "invalc,";
      tables += "invtln,";
      tables += "jobcnt,";
      tables += "jobcst,";
      tables += "jobmnu,";
      tables += "jobpgp,";
      tables += "jobphs,";
      tables += "lgrbal,";
      tables += "lgrtrn,";
      tables += "lgtnln,";
      tables += "lonfrm,";
      tables += "lonlin,";
      tables += "mscfld,";
      tables += "payrec,";
      tables += "pchlst,";
      tables += "pchord,";
      tables += "pclsln,";
      tables += "pcorat,";
      tables += "pcorln,";
      tables += "plnrcd,";
      tables += "plnrcv,";
      tables += "pmcgat,";
      tables += "pmcgln,";
      tables += "pnrcln,";
      tables += "pralem,";
      tables += "prdsts,";
      tables += "prelen,";
      tables += "prgalt,";
      tables += "prichk,";
      tables += "pricrd,";
      tables += "privnd,";
      tables += "prmchg,";
      tables += "propsl,";
      tables += "prplin,";
      tables += "pstpyr,";
      tables += "ptotkf,";
      tables += "rcapeq,";
      tables += "rcapjb,";
      tables += "rcapln,";
      tables += "rcareq,";
      tables += "rcarjb,";
      tables += "rcarln,";
      tables += "rcccrd,";
      tables += "rcceqp,";
      tables += "rccjob,";
      tables += "rccpay,";
      tables += "rccrec,";
      tables += "rcctrn,";
      tables += "rctnln,";
      tables += "reqinf,";
      tables += "reqprp,";
      tables += "routin,";
      tables += "rptscd,";
      tables += "rqifat,";
      tables += "rqprat,";
      tables += "rqprln,";
      tables += "sbcgln,";
      tables += "sbcnat,";
      tables += "sbcnln,";
      tables += "sbmtln,";
      tables += "scdlen,";
      tables += "scdpay,";
      tables += "schdte,";
      tables += "schedl,";
      tables += "schemp,";
      tables += "scheqp,";
      tables += "schlin,";
      tables += "schprd,";
      tables += "schsub,";
      tables += "srcneq,";
      tables += "srcnlc,";
      tables += "srtxdt,";
      tables += "srvcnt,";
      tables += "srveqp,";
      tables += "srvinv,";
      tables += "srvlin,";
      tables += "srvpmt,";
      tables += "srvrte,";
      tables += "srvsch,";
      tables += "stetax,";
      tables += "subbal,";
      tables += "subcon,";
      tables += "submtl,";
      tables += "timmat,";
      tables += "tkflin,";
      tables += "tmcddd,";
      tables += "tmcdln,";
      tables += "tmcdtx,";
      tables += "tmplte,";
      tables += "tnmtln,";
      tables += "trnmtl,";
      tables += "uncpln,";
      tables += "unprln,";
      tables += "untbll,";
      tables += "untcmp,";
      tables += "untlin,";
      tables += "untprp,";
      tables += "vndbal,";
      tables += "vndytd";
      return tables;
    }//End of Function(GetTablesToZapList)...
    //================================================================================================
    private string GetTransactionRelatedTablesList()
    {
      // Tables that stay in the copy but have the fields listed in GetFieldsToClearList emptied;
      // the last name has no trailing comma so the count works.
      string tableNames;
      tableNames =   "actpay,";
      tableNames += "altqry,";
      tableNames += "cmpany,";
      tableNames += "employ,";
      tableNames += "empqtd,";
      tableNames += "eqpmnt,";
      tableNames += "lgract,";
      tableNames += "lgrsub,";
      tableNames += "reccln,";
      tableNames += "tkfprt";
      return tableNames;
    }//End of Function(GetTransactionRelatedTablesList)...


    //================================================================================================
    private string GetFieldsToClearList(string table)
    {
      string fieldsToClear = string.Empty;
      // Matching is case-insensitive; a table not listed here gets an empty field list, and
      // DoRemoval then does nothing for it.
      switch (table.ToLower())
      {
        case "actpay":
          fieldsToClear = "begbal,endbal";
          break;
        case "altqry":
          fieldsToClear  = "lstrun";
          break;
        case "cmpany":
          fieldsToClear  = "cmpnme,cmpad1,cmpad2,ctynme,state_,zipcde,licnum,fedtax,stetax,rslnum,phnnum,faxnum,usrdf1,usrdf2,";
          fieldsToClear += "e_mail,rccgrp,bnkact,rtnmbr,acttyp,lstbch,ntetxt,emlsvr,hrdrtn,filbch,svrprt,cmpdbt,dilout,";
          fieldsToClear += "ctcrec,orgbnk,dstbnk,optrtg,idcode,orgnme,dstnme,orgrtg,dstrtg,isarch,";
          fieldsToClear += "rtnvnd,bnkvnd,actvnd,orgvnd,dstvnd,optvnd,idcvnd,dbtvnd,hrdvnd,filvnd,ornmvn,dsnmvn,orrtvn,dsrtvn,depact,";
          fieldsToClear += "vndoid,vndctr,vndirt,vndrrt,vndart,vndist,vndsrt,vndast,vndtrc,vndhrd,vndeft,";
          fieldsToClear += "pyroid,pyrctr,pyrirt,pyrrrt,pyrart,pyrist,pyrsrt,pyrast,pyrhrd,pyrtrc,";
          fieldsToClear += "ccdmid,ccdmky,ccdact,archiv,pyrrbc,vndrbc";
          break;
        case "employ":
          fieldsToClear  = "advdue,accsck,accvac,qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med,lstroe,vacdue";
          break;
        case "empqtd":
          fieldsToClear = "fstqtr,scdqtr,thdqtr,fthqtr";
          break;
        case "eqpmnt":
          fieldsToClear = "lonnum,lender,nxtpay,lontyp,intrte,paymnt,deprte,depact,intact,depmnt,begcap,capend,begdep,depend,beglon,lonend,lstpst,lstprd";
          break;
        case "lgract":
          fieldsToClear = "begbal,endbal,nxtchk,nxtdep,strbal";
          break;
        case "lgrsub":
          fieldsToClear = "begbal,endbal,strbal";
          break;
        case "reccln":
          fieldsToClear = "begbal,endbal,pchnum";
          break;
        case "tkfprt":
          fieldsToClear = "avgcst,qtyohn";
          break;

        default:
          break;
      }//End of switch
      return fieldsToClear;
    }//End of Function(GetFieldsToClear)...

    //================================================================================================
    private void ZapTable(string strDataPath, string strTable)
    {
      using (NorveTor.SQL.Command command = mTransaction.CreateCommand())
      {
        // The table name is bracket-quoted with any "]" doubled, so a name such as "a]b" becomes
        // "[a]]b]".
        command.ExecuteNonQuery("DELETE FROM [" + strTable.Replace("]", "]]") + "]");
      }
    }//End of Sub(ZapTable)...

    //================================================================================================
    private void DoRemoval(string strDataPath, string strTable, string strFields)
    {
      string eData   = string.Empty;
      string sQuery  = string.Empty;
      
      // Unknown field names are dropped first, so the query below names only columns that exist in
      // this company's table.
      strFields      = ValidateFields(strTable, strFields);
      if (strFields.Length > 0)
      {
        // eData holds one empty slot per field; for "begbal,endbal" it is ",,".
        eData = CreateEmptyDataString(strFields);
        if (eData.Length > 0)
        {
          // The built query, such as "Select begbal,endbal from actpay", the field list and the
          // empty values go to Dbs_Upd_Qry through the shared transaction.
          sQuery = "Select " + strFields + " from " + strTable;
          ZalriRix.DataAccess.MiddleMan.Dbs_Upd_Qry(mTransaction, sQuery, strFields, eData);
        }
      }
    }//End of Function(DoRemoval)...

    //================================================================================================    
    private string ValidateFields(string strTable, string strFields)
    {
      string sSendBack = string.Empty;
      try
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(string.Empty);
        string delltr = string.Empty;
        string nextName = string.Empty;
        delltr = "";
        
        // Fields are consumed one at a time; with "begbal,endbal,strbal" and no strbal column, the
        // result is "begbal,endbal".
        while (strFields.Length > 0)
        {
          nextName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strFields, ",");
          // The existence check is made against the target path, field by field, and the separator
          // is added only after the first name kept.
          if (DBFunctions.Dbs_Field_Exists(mTargetPath, strTable, nextName))
          {
            sb.Append(delltr + nextName);
            delltr = ",";
          }//End of if (ZalriRix.DB.CBFunctions.Dbs_Vld_Fld(strTable + "." + nextName) != 0)
        }//End of while (strFields.Length > 0)

        return sb.ToString();
      }
      catch
      {
        // Any failure returns an empty list, which makes DoRemoval skip the table instead of
        // failing the copy.
        sSendBack = "";
      }//End of catch
      return sSendBack;
    }//End of Function(ValidateFields)...

    //================================================================================================    
    private string CreateEmptyDataString(string strFields)
    {
      // Emits one comma per field: "a,b,c" has 2 commas, the loop runs 3 times and returns ",,,".
      string sSendBack = string.Empty;
      StringBuilder sb = new StringBuilder();
      sb.Append(string.Empty);
      
      try
      {
        //Add one more since it ends in the character...
        for (int ctr = 1; ctr <= (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strFields, ",") + 1); ctr++)
        {
          sb.Append(",");
        }//End of for (int ctr = 1; ctr <= (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strFields, ",")+1); ctr++)
        return sb.ToString();
      }
      catch
      {
        sSendBack = "";
      }//End of catch
      return sSendBack;
    }//End of Function(CreateEmptyDataString)...

    //================================================================================================    
    private bool IsFileExtensionValid(string fileName)
    {
      // Extension comparison is case-insensitive, so "COMPANY.DBF" and "company.dbf" both match.
      string fileExtension    = GetFileExtension(fileName).ToLower();
      switch (fileExtension)
      {
        case ".dbf":
        case ".cdx":
        case ".fpt":
        case ".proposal_grid":
        case ".schedule_grid":
        case ".takeoff_grid":
        case ".takeoff":
          return true;

        default:
          break;
      }//End of switch

      // Files with no extension or any other extension are rejected, as GetFileExtension returns
      // "" for them.
      return false;
    }//End of Function(IsFileExtensionValid)...

    //================================================================================================
    private string GetFileExtension(string fileName)
    {
      // For "table.dbf", LastIndexOf is 5, p is 6, and Substring(5) returns ".dbf". With no dot,
      // LastIndexOf is -1, p is 0, and "" is returned.
      int p                   = fileName.LastIndexOf(".") + 1;
      if (p > 0)
      {
        return (fileName.Substring(p - 1));
      }
      
      return "";
    }//End of Function(GetFileExtension)...

    //================================================================================================
    private void KillCopyProcess()
    {
      //First we will kill images...
      string dirName          = string.Empty;
      string dirs             = string.Empty;

      // Called after a failed step, it removes what CopyFiles made. Every delete swallows its
      // exception so one locked file does not stop the remaining cleanup.
      mTargetPath = FormatPath(mTargetPath);

      // The three image folders that CopyFiles leaves empty are removed with DirectoryDelete.
      dirs = "Jobs,Receivable Invoices,Work Orders";
      while (dirs.Length > 0)
      {
        dirName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref dirs, ",");
        if (FileIO.DirExists(mTargetPath + @"Images\" + dirName))
        {
          try
          {
            FileIO.DirectoryDelete(mTargetPath + @"Images\" + dirName);
          }
          catch
          { }
        }
      }//End of while (dirs.Length > 0)

      // For the image folders that may hold copied files, their contents are deleted first, then
      // the folder itself.
      dirs = "Assemblies,Employees,Equipment,Parts";
      while (dirs.Length > 0)
      {
        dirName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref dirs, ",");       
        if (FileIO.DirExists(mTargetPath + @"Images\" + dirName))
        {
          try
          {
            FileIO.Delete(mTargetPath + @"Images\" + dirName + @"\*.*");
            FileIO.Delete(mTargetPath + @"Images\" + dirName);
          }
          catch
          { }
        }
      }//End of while (dirs.Length > 0)
      
      // The Images folder is removed only after its subfolders have been handled above.
      if (FileIO.DirExists(mTargetPath + @"Images"))
      {
        try
        {
          FileIO.Delete(mTargetPath + @"Images");
        }
        catch
        { }
      }

      //Now lets erase the other dirs...
      dirs = "Direct Deposit,Reports";

      while (dirs.Length > 0)
      {
        dirName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref dirs, ",");
        if (FileIO.DirExists(mTargetPath + dirName))
        {
          try
          {
            FileIO.DirectoryDelete(mTargetPath + dirName);
          }
          catch
          { }
        }
      }//End of while (dirs.Length > 0)

      //Now check and delete the files...
      CBFunctions.Dbs_Cls_All();
      // Files are deleted only when the target folder still exists and holds any; Dbs_Cls_All runs
      // just before, as in CopyFiles.
      if (FileIO.DirExists(mTargetPath))
      {
        if (FileIO.GetFiles(mTargetPath, "*.*").Length > 0)
        {
          try
          {
            FileIO.Delete(mTargetPath + @"*.*");
          }
          catch
          { }
        }
        // The trailing backslash is removed so the folder itself can be deleted; mTargetPath keeps
        // this trimmed form afterwards, which is why the other steps reapply FormatPath.
        mTargetPath = mTargetPath.Substring(0, mTargetPath.Length - 1);
        try
        {
          FileIO.Delete(mTargetPath);
        }
        catch
        { }
      }
    }//End of Sub(KillCopyProcess)...

    //================================================================================================    
    /// <summary>
    /// Makes the new company's database, named as its folder: a copy of the open company through
    /// CopyDatabase (as the administration program's copy does, attachments apart), or a new
    /// empty company. Its steps then share one transaction.
    /// </summary>
    private bool CreateTargetDatabase(bool copyCompany)
    {
      try
      {
        // The open company's database is both the copy source and the server on which a blank
        // company is created.
        NorveTor.SQL.Database source = ZalriRix.DataAccess.DatabaseConnection.singleton.Database;
        // The database name is the folder's last segment: "C:\MB7\Test\" is trimmed to
        // "C:\MB7\Test" and then cut to "Test".
        string name = mTargetPath.TrimEnd('\\');
        name = name.Substring(name.LastIndexOf('\\') + 1);
        List<string> errors = new List<string>();
        mTargetDatabase = copyCompany
          ? NorveTor.Database.Database_Extensions.CopyDatabase(source, name, false, false, errors)
          : NorveTor.Database.Server_Extensions.CreateNewRalviZoDatabase(source.Server, name, true, GateKeeper.GetProductEdition());
        // Only CopyDatabase fills errors; for a blank company the list stays empty and the generic
        // message is used.
        if (mTargetDatabase == null)
        {
          mErrorMessage = errors.Count > 0 ? errors[0] : "Unable to create the database " + name + ".";
          return false;
        }
        // The copy gets its own database GUID, so it is not taken for the source.
        mTargetDatabase.SetExtendedProperty("Sage.Common.DatabaseGuid", Guid.NewGuid().ToString());
        // The connection is opened here and owned through the transaction; CloseTargetDatabase
        // reaches it through mTransaction.Connection to dispose it.
        mTransaction = mTargetDatabase.CreateConnection().BeginTransaction();
        return true;
      }
      catch (Exception ex)
      {
        mErrorMessage = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Ends the steps' transaction (uncommitted changes are dropped) and, when the company
    /// failed, drops its half-made database.
    /// </summary>
    private void CloseTargetDatabase(bool dropDatabase)
    {
      if (mTransaction != null)
      {
        // The connection is read before the transaction is disposed, then disposed after it, so
        // neither leaks.
        NorveTor.SQL.Connection connection = mTransaction.Connection;
        mTransaction.Dispose();
        connection.Dispose();
        mTransaction = null;
      }
      if (mTargetDatabase != null)
      {
        // Name and server are read before Dispose because the drop below still needs them after
        // the database object is released.
        string name = mTargetDatabase.Name;
        NorveTor.SQL.Server server = mTargetDatabase.Server;
        mTargetDatabase.Dispose();
        mTargetDatabase = null;
        if (dropDatabase)
        {
          try
          {
            server.DropDatabase(name, true);
          }
          catch (Exception ex)
          {
            // A failed drop is only logged, so cleanup never throws back into DoCopy or
            // DoNewBlank.
            Sage.Diagnostics.Log.Exception(ex);
          }
        }
      }
    }

    /// <summary>
    /// Sets cmpany.uppsyr to 1 in the new company, on success only.
    /// </summary>
    private void SetUppsyrFlag()
    {
      using (NorveTor.SQL.Command command = mTransaction.CreateCommand())
      {
        // The UPDATE has no WHERE clause, so every cmpany row is set.
        command.SetParameter("uppsyr", 1);
        command.ExecuteNonQuery("UPDATE [cmpany] SET [uppsyr] = @uppsyr");
      }
    }

    /// <summary>
    /// Requires an open transaction, as it runs its query through mTransaction.
    /// </summary>
    private bool TableExists(string tableName)
    {
      using (NorveTor.SQL.Command command = mTransaction.CreateCommand())
      {
        command.SetParameter("table", tableName);
        // OBJECT_ID with type 'U' gives NULL unless a user table of that name exists; both null
        // and DBNull count as missing.
        object id = command.ExecuteScalar("SELECT OBJECT_ID(@table, 'U')");
        return id != null && !(id is DBNull);
      }
    }

    private void SetCopyInProgressFlag(bool Setting)
    {
      // The flag is kept in dbprps, the company's one-row properties table.
      using (NorveTor.SQL.Command command = mTransaction.CreateCommand())
      {
        // true writes "InProgress" and false writes an empty string to every row.
        command.SetParameter("docopy", Setting ? "InProgress" : "");
        command.ExecuteNonQuery("UPDATE [dbprps] SET [docopy] = @docopy");
      }
    }//End of Sub(SetCopyInProgressFlag)...
    //================================================================================================

    private void CopyAttachments()
    {
      // The label shows a fixed text for the whole step while the progress bar keeps its last
      // value.
      mProcess.Text = "Copying Attachments";
      string filePath               = string.Empty;
      
      string TablesToZap            = GetTablesToZapList();

      string atchmtFields           = "recnum,tblnme,tblrec,prntbl,prnrec";
      string query                  = "Select " + atchmtFields + " from atchmt";

      try
      {
        // The attachment headers are read from the open company, the copy's source.
        using (NorveTor.SQL.Connection source = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
        {
          // Each row comes back as one string and is split into an array; elements follow the
          // field order, with element 1 holding recnum and element 2 holding tblnme.
          foreach (string row in ZalriRix.DataAccess.MiddleMan.ReadData(source, query).GetFieldData())
          {
            string[] headerData = ZalriRix.StringUtilities.MBString.ConvertToStringArray(row);
            // The table name is searched for in the zap list text; attachments whose table is
            // listed are not copied, since ZapTheTables removed those records from the new
            // company.
            if (!(TablesToZap.Contains(headerData[2])))
            {
              //Get from attdtl
              SaveAttachmentRecord(source, headerData);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any error stops the remaining attachments and is shown to the user, but the method
        // returns normally, so the copy is still committed.
        filePath    = ex.Message;
        MBMessageBox.mbMsgBox("The new company has been created. However the following error occurred while attempting to copy the attachment files:\r\n" + filePath);
      }
    }

    //================================================================================================    
    private void SaveAttachmentRecord(NorveTor.SQL.Connection source, string[] headerData)
    {
      // The four attdtl fields come back as one tab-separated string in the order target, dscrpt,
      // attusr, attdte.
      string attdt = ZalriRix.DataAccess.MiddleMan.GetField(source, "attdtl", "target,dscrpt,attusr,attdte", headerData[1], "recnum");
      // The string is passed by value, so the consuming split inside ManageTheActualFile leaves
      // attdt whole for the fields read below.
      ManageTheActualFile(attdt);
      // headerData[1] is the source record number, used above to look up attdtl. Fields 2 to 5
      // (tblnme, tblrec, prntbl, prnrec) make the new atchmt record; its attdtl record follows
      // with the same record number, as the administration program's copy pairs them.
      List<ZalriRix.DataAccess.RecordDataInfo> atchmt = new List<ZalriRix.DataAccess.RecordDataInfo>();
      atchmt.Add(new ZalriRix.DataAccess.RecordDataInfo("tblnme", headerData[2]));
      atchmt.Add(new ZalriRix.DataAccess.RecordDataInfo("tblrec", headerData[3]));
      atchmt.Add(new ZalriRix.DataAccess.RecordDataInfo("prntbl", headerData[4]));
      atchmt.Add(new ZalriRix.DataAccess.RecordDataInfo("prnrec", headerData[5]));
      string idref;
      // idref from the new parent record is stored as _idref in the attdtl record, linking the
      // child to its header.
      decimal recnum = ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(mTransaction, "atchmt", atchmt, out idref);
      List<ZalriRix.DataAccess.RecordDataInfo> attdtl = new List<ZalriRix.DataAccess.RecordDataInfo>();
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", idref));
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", recnum.ToString()));
      // Each Str_Nxt_Stx call takes the next tab field from attdt, so these four lines must stay
      // in the target, dscrpt, attusr, attdte order.
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("target", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref attdt, "\t")));
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref attdt, "\t")));
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("attusr", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref attdt, "\t")));
      attdtl.Add(new ZalriRix.DataAccess.RecordDataInfo("attdte", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref attdt, "\t")));
      ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(mTransaction, "attdtl", attdtl);
    }

    //================================================================================================
    private void ManageTheActualFile(string recordDetails)
    {
      // Only the first tab field, the target reference, is needed here.
      string holdReference = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref recordDetails, "\t");
      // Only references beginning with "Attachments" are treated as files inside the company
      // folder; other targets keep their record but no file is copied.
      if (holdReference.StartsWith("Attachments"))
      {
        string strSource = mSourcePath + holdReference;
        if (FileIO.Exist(strSource))
        {
          string strTarget     = mTargetPath + holdReference;
          // For "Attachments\Jobs\plan.pdf" the subfolder is "Attachments\Jobs\", created under
          // the target before the copy; a missing source file is skipped quietly.
          string subFolder     = holdReference.Substring(0, (holdReference.LastIndexOf(@"\") + 1));
          FileIO.CreateDirectory(mTargetPath + subFolder);
          FileIO.Copy(strSource, strTarget);
        }
      }
    }
    //================================================================================================
    #endregion // End of Private
    #endregion // End of Methods
  }//End of Class...
}//End of NameSpace...
