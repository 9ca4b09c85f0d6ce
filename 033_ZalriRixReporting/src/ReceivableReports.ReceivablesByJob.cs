using System;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        //**********************************************************************
        //@ Report Code            03010421
        //@ Report Description     GL Report Detail by Job
        //@ Module                 Accounts Receivable
        //@ Date Created:          12-4-1990
        //@ Revision Number        3.1a

        //* Purpose:
        //* To list in detail a range of or all General Ledger Accounts and print them showing beginning balance of the account
        //* and subsidiary or Job Cost Detail transactions which coincide with the zero within the range of periods
        //* showing a total at the end of the account list and a rolling balance.

        //* Criteria:
        //* 01 Start G/L account
        //* 02 End G/L account
        //* 03 Start Period
        //* 03 Start Year
        //* 04 End Period
        //* 04 End Year
        
        public static void Rpt03010421(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] RT = new string[3];  //- Report total return
            string F_Lst = String.Empty;       //- File list for report            '#OFF
            string W_Fld = String.Empty;       //- Criteria for report             '#OFF
            string Crt_Fld = String.Empty;     //- Criteria string for report      '#OFF
            string Hdr, TH;               //- Report heading 
            string Sv_Hdr = String.Empty;      //- Save std. header                '#OFF
            int Hdr_Vrt = 0;            //- Vert. pos. for std. header
            string H_Vrt = String.Empty;       //- Vert. pos. for std. header      
            string R_Val = String.Empty;       //- Holds return from CCR           
            string SQL_Com = String.Empty, SQL_Ps3 = String.Empty;  //- String separated statement for SQL server   '#OFF
            int Crt_Psn = 0, Qry_Ln = 0, Fld_Cnt = 0;  //- Counters                     
            string SQL_Val = String.Empty;     //- String seperated criteria SQL   
            string[] Sel_Crt = new string[12];   //- User selected criteria          '#OFF

            int StartPrd = 0, EndPrd = 0;
            int StartYr = 0, EndYr = 0;

            string Job_Nme;               //- For printing transactions    
            int Rfr_LnN = 0;            //- For continuation page
            string TRP_Cmp, JChk_Fle; //- For parameter check / update    
            int JChk_Ln;                //- For parameter check / update    
            int Job_Pag = 0;                  //- Job page break variable
            string Job_Lin = String.Empty;    //- Line break rows
            int JCk_Ln;                 //- For Job Cost check
            decimal Srt_Job = 0, Lst_Job;              //- Transaction with job info
            decimal Bgn_Bal = 0, End_Bal;

            string Dbt_Gst = String.Empty, Crd_Gst = String.Empty;

            decimal Tot_Dbt = 0;      //- For total of the transactions
            decimal Tot_Crd = 0;

            decimal Nxt_Rec;          //- Record number of the next transaction
            decimal Lst_Rec = 0;      //- Record number of the last transaction
            decimal Fnl_Tot_Dbt = 0;  //- For the report totals
            decimal Fnl_Tot_Crd = 0;
            string tmpField1, tmpField2, tmpField3, tmpField4, tmpField5, tmpField6;
            int BottomRowCount = 0;
            bool Stp_Flg = false;     //- Set when printing was stopped

            // Record the DrillDownController for use in this module.
            mDrillDownController = drillDownController;

            try
            {
                // The connection is disposed when the using block ends, including when an
                // exception is thrown.
                using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //*************-************-************-************
                    //- Begin Section A - Verify report parameters and setup

                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(ZalriRix.ReportManager.GlobalValues.RptCk1) != 0)
                        return;

                    Hdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    TH = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // Each header entry is consumed from TH. Its first field adds to the vertical
                    // position Hdr_Vrt, and its second field, up to the line break, is kept in
                    // Sv_Hdr. The loop ends once TH is empty.
                    while (TH.Length > 0)
                    {
                        Hdr_Vrt = (int)(Hdr_Vrt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref TH, "\t")));
                        Sv_Hdr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TH, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // ***********
                    // Get the periods from PeriodYearSelection1/2
                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1,
                        out StartPrd,
                        out StartYr);

                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2,
                        out EndPrd,
                        out EndYr);

                    // If period zero is requested, the period selections are set to zero.
                    // Otherwise, if the start period selected is 0, the start and end
                    // periods are changed to the accepted 1 thru 12.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // This is to hook into the period zero stuff
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = "0";
                        // With period zero selected, both selections become "0", so the criteria
                        // built below cover period zero only.
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (StartPrd == 0)
                    {
                        // Else it's filled in incorrectly. They must have it saved incorrectly
                        // So we just need to fix it to pick up all the transactions
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 =
                            ReportUtilities.SetPeriodYearSelection(1);
                        // A start period of 0 without the period-zero option is widened to periods
                        // 1 through 12 so that all transactions are picked up.
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 =
                            ReportUtilities.SetPeriodYearSelection(12);
                    }

                    string Qs = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,"
                                + "lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt "
                                + "from lgtnln,lgrtrn,lgtnln inner join lgrtrn on "
                                + "lgtnln.recnum = lgrtrn.recnum ";

                    // Save off the original DataFields and replace for the 
                    // SQL - This is ok since we don't use them again in this report
                    tmpField1 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                    tmpField2 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = "lgtnln.subact";
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = "lgtnln.subact";

                    tmpField3 = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                    tmpField4 = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrtrn.actprd";

                    tmpField5 = ZalriRix.ReportManager.ReportObjects.DataField1[3];
                    tmpField6 = ZalriRix.ReportManager.ReportObjects.DataField2[3];
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    // Get the period range and load it into W_Fld. Get the SQL string back
                    ReportUtilities.Rpt_Whr_Rpt(conn,
                        "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref W_Fld, true);

                    // Then determine the YearToDate - W_Fld has been modified through objects
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        ReportUtilities.GetPeriodZeroReportSubTitle();
                    }

                    // The rows must come ordered by job, then record, then line. The grouping
                    // loops below rely on this order for their subtotals and for blanking repeated
                    // record headings.
                    string SQL_Ps2 = "Where lgrtrn.status < 3 " +
                                      "and lgtnln.lgract = " +
                                      ZalriRix.ReportManager.GlobalValues.LgrDed[1].ToString() + " " +
                                      (W_Fld != "" ? "And " + W_Fld + " " : "") +
                                      "Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";

                    string SQL_Ps1 = Qs + SQL_Ps2;

                    SQL_Com = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,"
                                + "lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";

                    ZalriRix.ReportManager.GlobalValues.AllFld = SQL_Com;
                    SQL_Ps2 = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    SQL_Ps3 = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    SQL_Com += SQL_Ps2 + SQL_Ps3;

                    //- Check SQL script to determine whether to continue
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref SQL_Com) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        //- Construct view and initialize memory array
                        string recordOut;
                        RowData myRows = conn.ReadData(SQL_Ps1, false, out recordOut);

                        var gLstArr = myRows.GetFieldData();
                        int UB00 = gLstArr.Count;
                        int Fld_Cnt00 =
                            ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(recordOut, ",") + 1;
                        string[] lineArray = new string[Fld_Cnt00+1];

                        // When no rows are found, the stop light is set and
                        // NoRecordsFoundException is raised, which the handler below logs and
                        // rethrows.
                        if (UB00 == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ZalriRix.ReportManager.ReportObjects.DataField1[1] = tmpField1;
                            ZalriRix.ReportManager.ReportObjects.DataField2[1] = tmpField2;
                            ZalriRix.ReportManager.ReportObjects.DataField1[2] = tmpField3;
                            ZalriRix.ReportManager.ReportObjects.DataField2[2] = tmpField4;
                            ZalriRix.ReportManager.ReportObjects.DataField1[3] = tmpField5;
                            ZalriRix.ReportManager.ReportObjects.DataField2[3] = tmpField6;
                            throw new NoRecordsFoundException();
                        }

                        // The loop has no increment here. The inner while loop advances i past
                        // every row of the current job, so each pass of this loop handles one
                        // whole job group.
                        for (int i = 0; i < gLstArr.Count; )
                        {
                            lineArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(gLstArr[i]);

                            // DoEvents lets the user interface run so that a stop request can turn
                            // the stop light red. It is checked once per job group.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                // When printing is stopped, the grand total and the end of the
                                // report are skipped.
                                Stp_Flg = true;
                                break;
                            }

                            //- Print subsidiary heading
                            ReportUtilities.Rpt_Wid_Orp(conn,
                                "1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                ref Hdr, ref Hdr_Vrt);

                            //- Continuation
                            string[] sLdgArr = new string[11];

                            // GetField returns the job name followed by the client number. The two
                            // Str_Nxt_Str calls below take them off in that order, so these calls
                            // must not be reordered.
                            Job_Nme = ZalriRix.DataAccess.MiddleMan.GetField(conn,
                                "actrec", "jobnme,clnnum", lineArray[1], "recnum");

                            sLdgArr[1] = lineArray[1].Trim() + " - " + ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Job_Nme, "\t");

                            decimal val = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Job_Nme, "\t"));
                            // A client number of zero or less means no client, so the client name
                            // is left empty. This also decides whether a client drill-down link is
                            // added below.
                            if (val > decimal.Zero)
                            {
                                sLdgArr[2] = ZalriRix.DataAccess.MiddleMan.GetField(conn,
                                    "reccln", "clnnme", val.ToString(), "recnum");
                            }
                            else
                            {
                                sLdgArr[2] = "";
                            }

                            ReportUtilities.Rpt_Usg_Str(conn,
                                "lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], sLdgArr,
                                ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_SUBGROUP);

                            Job_Lin = ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr, ref BottomRowCount);

                            //- Miracle worker call job
                            if (sLdgArr[2].Length == 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                    mDrillDownController, ref BottomRowCount, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
                            }
                            else
                            {
                                // The following is the Miracle Worker Call for Client also.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                    mDrillDownController, ref BottomRowCount, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
                                // With a client present, the heading row gets a second drill-down
                                // link to the client record, keyed by the client number.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                mDrillDownController, ref BottomRowCount, "reccln.recnum", "lgrtrn*clnnme", "", "", true, val.ToString());
                            }

                            //* GL HEADING
                            //* Up until the next subsidiary account
                            Lst_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[1]);            
                            Srt_Job = Lst_Job;

                            // Fields are read from index 1 upward in the order of the select list:
                            // 1 job, 2 record number, 3 transaction number, 4 date, 5 description,
                            // 6 ledger account, 7 debit, 8 credit.
                            Bgn_Bal = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[2]);

                            while (Lst_Job == Srt_Job)  //- Until a new account
                            {
                                //- Print gl heading
                                ReportUtilities.Rpt_Wid_Orp(conn,
                                    "2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                    ref Hdr, ref Hdr_Vrt);

                                //- Transaction
                               sLdgArr[1] = lineArray[2];
                                sLdgArr[2] = lineArray[3];
                                sLdgArr[3] = lineArray[4];
                                sLdgArr[4] = lineArray[5];
                                sLdgArr[5] = lineArray[7];
                                sLdgArr[6] = lineArray[8];

                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt",
                                    RptLns[2], sLdgArr, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                Job_Lin = ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr, ref BottomRowCount);

                                //// Miracle worker here
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], Job_Lin,
                                    mDrillDownController, ref BottomRowCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                                // Account totals
                                Tot_Dbt += ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[7]);
                                Tot_Crd += ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[8]);

                                //- Move on to the next record
                                lineArray = new string[lineArray.GetUpperBound(0)+1];
                                i++;
                               
                                if (i < gLstArr.Count)
                                {
                                    lineArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(gLstArr[i]);
                                    // Srt_Job takes the next row's job number. When it differs
                                    // from Lst_Job, the inner loop ends and the job subtotal
                                    // prints.
                                    Srt_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[1]);

                                    //- Blank out the heading of a repeated transaction
                                    Nxt_Rec = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[2]);
                                    // Rows come ordered by job, record and line. When a row
                                    // belongs to the same record as the row before it, its record
                                    // number, transaction number and date are blanked so a
                                    // multi-line transaction shows them only once.
                                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[2]) == Lst_Rec)
                                    {
                                        lineArray[2] = "";
                                        lineArray[3] = "";
                                        lineArray[4] = "";
                                    }
                                    // Lst_Rec follows the record number of the row just read, so
                                    // the next row is compared against it.
                                    Lst_Rec = Nxt_Rec;
                                }
                                else
                                {
                                    //- That was the last record
                                    Srt_Job = -1;
                                }
                            }

                            //- Print total
                            ReportUtilities.Rpt_Usg_Str(conn, 
                                "", RptLns[3], lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // This format shows no leading zero, so 0.50 prints as ".50" and a
                            // zero total prints as ".00". The grand total below uses "##0.00",
                            // which gives "0.50" and "0.00".
                            RT[1] = Tot_Dbt.ToString("###,###,###.00");
                            RT[2] = Tot_Crd.ToString("###,###,###.00");

                            ReportUtilities.Rpt_Usg_Str(conn,
                                "lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[4], RT,
                                ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_SUBTOTAL);
                           
                            //*- Account balance
                            ReportUtilities.Rpt_Usg_Str(conn,
                                "", RptLns[5], lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            //- Initialize totals
                            Fnl_Tot_Dbt += Tot_Dbt;
                            // Each job's totals are added to the report totals, then cleared for
                            // the next job.
                            Fnl_Tot_Crd += Tot_Crd;

                            Tot_Dbt = 0;
                            Tot_Crd = 0;
                        }

                        if (!Stp_Flg)
                        {
                            // Unlike the job subtotals, these grand totals keep a leading zero:
                            // 0.50 prints as "0.50".
                            RT[1] = Fnl_Tot_Dbt.ToString("###,###,##0.00");
                            RT[2] = Fnl_Tot_Crd.ToString("###,###,##0.00");

                            ReportUtilities.Rpt_Wid_Orp(conn, 
                                "3,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                ref Hdr, ref Hdr_Vrt);

                            ReportUtilities.Rpt_Usg_Str(conn,
                                "", RptLns[3],
                                lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            ReportUtilities.Rpt_Usg_Str(conn,
                                "lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[6],
                                RT, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_GRANDTOTAL);

                            //**********
                            ReportUtilities.Rpt_End_Rpt(conn, ref Hdr);
                        }
                    }

                    // I need to restore the datafields
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = tmpField1;
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = tmpField2;
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = tmpField3;
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = tmpField4;
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = tmpField5;
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = tmpField6;
                }
            }
            catch (CustomErrorException e1)
            {
                Sage.Diagnostics.Log.Exception(e1, "", "");
                throw e1;
            }
            catch (NoRecordsFoundException e2)
            {
                Sage.Diagnostics.Log.Exception(e2, "", "");
                throw e2;
            }
            catch (Exception e3)
            {
                // Any other error is logged and wrapped as CustomErrorException with the report
                // code in its message. The two exception types above are logged and passed on
                // unchanged.
                Sage.Diagnostics.Log.Exception(e3, "", "");
                throw new CustomErrorException("Error in Rpt03010421. " + e3.Message);
            }
        }
 
        //**********************************************************************
        //@ Report Code            03010431
        //@ Report Description     GL Report Detail - Sales/Fees/Job Costs
        //@ Module                 Accounts Receivable
        //@ Date Created:          12-4-1990
        //@ Revision Number        3.1a

        //* Purpose:
        //* To list in detail a range of or all General Ledger Accounts and 
        //* print them showing beginning balance of the account and subsidiary or Job
        //* Cost Detail transactions which coincide with the zero within the range 
        //* of periods showing a total at the end of the account list and a rolling balance.

        //* Criteria:
        //* 01 Start G/L account
        //* 02 End G/L account
        //* 03 Start Period
        //* 03 Start Year
        //* 04 End Period
        //* 04 End Year

        public static void Rpt03010431(string[] RptLns)
        {
            // This overload runs the report with no drill-down controller.
            Rpt03010431(RptLns,null);
        }

        /// <summary>
        /// This prints one line per ledger line, showing its net amount (credit minus debit). Lines
        /// are grouped by job, with a subtotal for each job and a grand total at the end.
        /// </summary>
        public static void Rpt03010431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
	        string F_Lst = String.Empty, W_Fld =	String.Empty, Crt_Fld = String.Empty;          //'#OFF
	        string Hdr, TH, Sv_Hdr =	String.Empty;                                      //'#OFF
	        int Hdr_Vrt = 0;
	        string H_Vrt =	String.Empty;                       //- Vert. pos. for std. header		
	        string R_Val =	String.Empty;                       //- Holds return from CCR             
	        string SQL_Com =	String.Empty, SQL_Ps3 =	String.Empty;   //- String separated statement
	        int Crt_Psn, Qry_Ln, Fld_Cnt;           //- Counters                          
	        string SQL_Val =	String.Empty;                       //- String seperated criteria SQL     
	        string[] Sel_Crt = new string[13];                    //- User selected criteria            '#OFF
	        int Sv_Prd;                       //- Std. rpt. period to save
	        string Sv_Yrs = String.Empty;                       //- Std. rpt. year to save
	        string Job_Nme;                     //- For printing transactions         
	        int Rfr_LnN;                      //- For continuation page
	        string TRP_Cmp =	String.Empty;                       //- For parameter check / update      
	        int JChk_Ln;                      //- For parameter check / update      
	        int Job_Pag = 0;                    //- Job page break variable           
	        int JCk_Ln;                       //- For Job Cost check                
	        decimal Lst_Job = 0, Srt_Job;             //- Transaction with job info         


	        decimal Tot_Dbt = 0;                //- For total of the transactions     
	        decimal Fnl_Dbt = 0;                //- For total of the transactions     
	        int Trm_Flg = 0;                      //- Flag for last total               
	        int RcaOL;                        //- Used for Rpt_Usg_Str              
	        decimal Dbt_Amt, Crd_Amt, Bal;        //- Debit / Credit CDbl Std. Fld     

	        string Page_Count;               //- For page break void               
	        string[] Ret_Date = new string[2];                  //- Report date return                
	        int Trm_Psn;                      //- Position of the terminate         
	        string[] RT = new string[3], RA = new string[5], RL = new string[5];  //- Report total / acct balance return  
	        string SQL_Prd, SQL_Eop, SQL_Eyr;         //- String seperated selected period  
        
	        int StartPrd = 0, EndPrd = 0;
            int StartYr = 0, EndYr = 0;
            string StartEop, StartEyr, EndEop, EndEyr;
            string SQL_Prd2, SQL_Eop2, SQL_Eyr2; //- Just the holder for the Prd1 and Prd2
            int SP_Prd, EP_Prd;             //- Just the holder for the Prd1 and Prd2

	        int ch;
	        int JChk_n_Pos, Job_Pos, JL_Pos;   //- Pointers                           
            decimal Bgn_Bal = 0, End_Bal;         //- Account balance int(Dec_Max)     

	        int Sub_Pag;                      //- Subsidiary page break             
	        int ACt_Pag;                      //- Gl account page break             
	        string Job_Lin;                      //- Line break rows                
	        string[] Ret_Ldg = new string[11];                  //- Return for standard report header 
	        string Dtl_Rec, ECk_Num;                  //- Used to save the record exp

	        string Sub_Cmp =	String.Empty;              	//- Used to test subindicator entire  
	        string[] Clc_Ck = new string[2];                    //- CalcCheck string                  
	        string Clc_Rpt =	String.Empty;			//- Report expression to test         
	        string Cl_Dbt, Cl_Crd;               //- String for debit and credit       
	        decimal Fnl_Ln;                       //- Final line check for calc message 
	       
	        int JCk_Pag;                      //- For Job Cost check                
	        int A_Lin;                        //- Account page line break counter   

	        decimal Tot_Crd = 0;                //- For total of the transactions     
	        decimal Fnl_Crd = 0;                //- For total of the transactions     
	        decimal Sub_Tot;                      //- For subsidiary total              
	        decimal Acc_Tot = 0;
	        string OL_Med = " " + "\"" + " ";         //- OrderList medium                  
	        string TmpNum, R_Flg = "N";               //- Temporary Number varible          
	        int SP_Tok, EP_Tok;               //- Pointers for common InStr                  
	        string Str1;                      //- Saves off common str left         
	        string Str2;                      //- Saves off common str right        
	        string CJob = String.Empty;                //- Holds the current Job             
	        string JakCk;                     //- Job Cost Check message            
	        string Vt = String.Empty;                  //- vertical tab                      
	        int Pag_Lmt;                      //- PageLimit for page break          
	        int XCk_Pag;                      //- For JCk page break                
	        decimal High, CkD, Low;               //- Highest Acct#                     
	        int Trm_Chk;                      //- Flag for terminating next pass    
	        int StrTstP, EndTstP, Tst_Pr;     //- End Check with prd.-10,yr./prd.-10
	        int Pro_Day, Pro_Yrs;             //- Sep. date seprated prd.-10 for y2k
	        string TstCr;                     //- For Prd.-10 filter                
	        string h_Med, u_Med, d_Med;       //- Report Medium1 as string           
	        
	        int BottomRowCount = 0;
	        string tmpField1, tmpField2, tmpField3, tmpField4, tmpField5, tmpField6;
	        bool Stp_Flg = false;             //- Set when printing was stopped

	        DateTime Edt, DtTst;
	        string Ndat, Nper, Row_Ln;

	        string Ck_Rpt;
	        int Sub_Cnt;	

            // Record the DrillDownController for use in this module.
            mDrillDownController = drillDownController;

            try
            {
                using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //*************-************-************-************
                    //- Begin Section A - Verify report parameters and setup

                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(ZalriRix.ReportManager.GlobalValues.RptCk1) != 0)
                        return;

                    string[] RA_Frmt = new string[3];

                    //---- 
                    Hdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    TH = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // Each header entry is consumed from TH. Its first field adds to the vertical
                    // position Hdr_Vrt, and its second field, up to the line break, is kept in
                    // Sv_Hdr. The loop ends once TH is empty.
                    while(TH.Length > 0)
                    {
                        Hdr_Vrt = (int)(Hdr_Vrt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref TH, "\t")));
                        Sv_Hdr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TH, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // ***********
                    // Get the periods from PeriodYearSelection1/2
                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1,
                        out StartPrd,
                        out StartYr);

                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2,
                        out EndPrd,
                        out EndYr);

                    // If period zero is requested, the period selections are set to zero.
                    // Otherwise, if the start period selected is 0, the start and end
                    // periods are changed to the accepted 1 thru 12.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // This is to hook into the period zero stuff
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = "0";
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (StartPrd == 0)
                    {
                        // Else it's filled in incorrectly. They must have it saved incorrectly
                        // So we just need to fix it to pick up all the transactions
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 =
                            ReportUtilities.SetPeriodYearSelection(1);
                        // A start period of 0 without the period-zero option is widened to periods
                        // 1 through 12 so that all transactions are picked up.
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 =
                            ReportUtilities.SetPeriodYearSelection(12);
                    }

                    string Qs;

                    Qs = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,"
                        + "lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt "
                        + "from lgtnln,lgrtrn,lgtnln inner join lgrtrn on "
                        + "lgtnln.recnum = lgrtrn.recnum ";

                    // Save off the original DataFields and replace for the 
                    // SQL - This is ok since we don't use them again in this report
                    tmpField1 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                    tmpField2 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = "lgtnln.subact";
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = "lgtnln.subact";

                    tmpField3 = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                    tmpField4 = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrtrn.actprd";

                    tmpField5 = ZalriRix.ReportManager.ReportObjects.DataField1[3];
                    tmpField6 = ZalriRix.ReportManager.ReportObjects.DataField2[3];
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    // Get the period range and load it into W_Fld. Get the SQL string back
                    ReportUtilities.Rpt_Whr_Rpt(conn,
                        "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref W_Fld, true);

                    // Then determine the YearToDate - W_Fld has been modified through objects
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        ReportUtilities.GetPeriodZeroReportSubTitle();
                    }

                    if (W_Fld != "")
                    {
                        // The condition is prefixed only when it is not empty. An empty W_Fld
                        // leaves a WHERE clause that still ends cleanly before Order By.
                        W_Fld = " And " + W_Fld;
                    }

                    //- Save status
                    string SQL_Ps2 = "Where lgrtrn.status < 3 "
                                + "and lgtnln.lgract = " + ZalriRix.ReportManager.GlobalValues.LgrDed[1] + " "
                                + "And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30) "
                                + W_Fld + " "
                                + "Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";

                    string SQL_Ps1 = Qs + SQL_Ps2;

                    SQL_Com = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,"
                        + "lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";

                    ZalriRix.ReportManager.GlobalValues.AllFld = SQL_Com;
                    SQL_Ps2 = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    SQL_Ps3 = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    SQL_Com = SQL_Com + SQL_Ps2 + SQL_Ps3;

                    //- Check SQL script to determine whether to continue
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref SQL_Com) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        string recordOut;
                        RowData myRows = conn.ReadData(SQL_Ps1, false, out recordOut);
                        var gLstArr = myRows.GetFieldData();

                        int UB00 = gLstArr.Count;
                        int Fld_Cnt00 =
                            ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(recordOut, ",") + 1;
                        string[] lineArray = new string[Fld_Cnt00 + 1];

                        //- Count records and start new page if none found
                        if (UB00 == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ZalriRix.ReportManager.ReportObjects.DataField1[1] = tmpField1;
                            ZalriRix.ReportManager.ReportObjects.DataField2[1] = tmpField2;
                            ZalriRix.ReportManager.ReportObjects.DataField1[2] = tmpField3;
                            ZalriRix.ReportManager.ReportObjects.DataField2[2] = tmpField4;
                            ZalriRix.ReportManager.ReportObjects.DataField1[3] = tmpField5;
                            ZalriRix.ReportManager.ReportObjects.DataField2[3] = tmpField6;
                            throw new NoRecordsFoundException();
                        }

                        // The loop has no increment here. The inner while loop advances i through
                        // the rows of one ledger record, so each pass handles one record, and the
                        // job heading prints only when the job changes.
                        for (int i = 0; i < gLstArr.Count; )
                        {
                            lineArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(gLstArr[i]);

                            // DoEvents lets the user interface run so that a stop request can turn
                            // the stop light red. It is checked once per record.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                Stp_Flg = true;
                                break;
                            }

                            //- Check to see whether we are on a new account
                            decimal Tmp_Val = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[1]);
                            if (Lst_Job != Tmp_Val)
                            {
                                //- Print subsidiary heading
                                ReportUtilities.Rpt_Wid_Orp(conn,
                                    "1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                    ref Hdr, ref Hdr_Vrt);

                                string[] sLdgArr = new string[11];
                                // GetField returns the job name followed by the client number. The
                                // two Str_Nxt_Str calls below take them off in that order, so
                                // these calls must not be reordered.
                                Job_Nme = ZalriRix.DataAccess.MiddleMan.GetField(conn,
                                    "actrec", "jobnme,clnnum", lineArray[1], "recnum");
                                
                                sLdgArr[1] = lineArray[1].Trim() + " - " + ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Job_Nme, "\t");
                                decimal val = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Job_Nme, "\t"));
                                // A client number of zero or less means no client, so the client
                                // name is left empty. This also decides whether a client
                                // drill-down link is added below.
                                if (val > decimal.Zero)
                                {
                                    sLdgArr[2] = ZalriRix.DataAccess.MiddleMan.GetField(conn,
                                        "reccln", "clnnme", val.ToString(), "recnum");
                                }
                                else
                                {
                                    sLdgArr[2] = "";
                                }
                                
                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], sLdgArr,
                                    ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_SUBGROUP);

                                Job_Lin = ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr, ref BottomRowCount);

                                //- Miracle worker call job
                                if (sLdgArr[2].Length == 0)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                    mDrillDownController, ref BottomRowCount, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
                                }
                                else
                                {
                                    // The following is the Miracle Worker Call for Client also.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                        mDrillDownController, ref BottomRowCount, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
                                    // With a client present, the heading row gets a second
                                    // drill-down link to the client record, keyed by the client
                                    // number.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Job_Lin,
                                        mDrillDownController, ref BottomRowCount, "reccln.recnum", "lgrtrn*clnnme", "", "", true, val.ToString());
                                
                                }
                            }

                            Lst_Job = Tmp_Val;

                            Fnl_Crd = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[2]);
                            Srt_Job = Fnl_Crd;
                            ch = 0;

                            //* MAIN LOOP
                            //* For each new transaction or until a new account
                            while (Lst_Job == Tmp_Val && Fnl_Crd == Srt_Job)  //- Until a new account
                            {
                                // This is the net amount of the line, credit minus debit, taken
                                // from fields 8 and 7. For example, debit 0 and credit 250.00 give
                                // 250.00, and debit 40.00 with credit 0 gives -40.00.
                                Sub_Tot = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[8]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[7]);

                                //- Print gl heading
                                ReportUtilities.Rpt_Wid_Orp(conn,
                                    "2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                    ref Hdr, ref Hdr_Vrt);

                                //- Transaction
                                string[] sLdgArr = new string[11];

                                //- Clear the heading if this is another line of the same record.
                                if (ch == -1)
                                {
                                    sLdgArr[1] = "";
                                    sLdgArr[2] = "";
                                    sLdgArr[3] = "";
                                }
                                else
                                {
                                    sLdgArr[1] = lineArray[2];
                                    sLdgArr[2] = lineArray[3];
                                    sLdgArr[3] = lineArray[4];
                                }
                                sLdgArr[4] = lineArray[5];
                                sLdgArr[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Sub_Tot);

                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*dbtamt",
                                    RptLns[2], sLdgArr, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                Job_Lin = ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr, ref BottomRowCount);
                                //- Miracle worker here
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], Job_Lin,
                                    mDrillDownController, ref BottomRowCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);


                                // From here on, further lines of this record print without their
                                // heading fields.
                                ch = -1; //- If 2nd time through for report

                                // Fnl_Dbt holds the running net amount for the current job.
                                Fnl_Dbt += Sub_Tot;

                                //- Move on to the net record
                                lineArray = new string[lineArray.GetUpperBound(0)+1];
                                i++;

                                if (i < gLstArr.Count)
                                {
                                    lineArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(gLstArr[i]);

                                    Tmp_Val = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[1]);
                                    Fnl_Crd = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineArray[2]);
                                }
                                else
                                {
                                    // -1 is a sentinel that ends the inner loop after the last
                                    // row. It also makes the job-change test below true, so the
                                    // final job still gets its subtotal.
                                    Tmp_Val = -1;
                                    Fnl_Crd = -1;
                                }
                            }

                            // The job subtotal prints only when the next row belongs to a
                            // different job or the rows have run out. When the next row is a new
                            // record of the same job, the outer loop goes on under the same
                            // heading.
                            if (Lst_Job != Tmp_Val)
                            {

                                // Trm_Flg marks that at least one job subtotal was printed. The
                                // grand total below prints only when this is set.
                                Trm_Flg = -1;

                                //- Print total
                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "", RptLns[3], lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                RT[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Fnl_Dbt, 2);


                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "lgrtrn*dbtamt", RptLns[4], RT,
                                    ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_SUBTOTAL);

                                //*- Account balance
                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "", RptLns[5], lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                // The job's net total is added to the report total, then cleared
                                // for the next job.
                                Acc_Tot += Fnl_Dbt;

                                // This is the end of subtotal

                                // Reinitialize total
                                Fnl_Dbt = 0;
                            }

                        }

                        if (!Stp_Flg)
                        {
                            // The grand total prints only if at least one job subtotal was
                            // printed.
                            if (Trm_Flg == -1)
                            {
                                // ** Account totals
                                RT[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Acc_Tot, 2);

                                ReportUtilities.Rpt_Wid_Orp(conn,
                                    "3,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr,
                                    ref Hdr, ref Hdr_Vrt);
                            
                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "", RptLns[3],
                                    lineArray, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(conn,
                                    "lgrtrn*dbtamt", RptLns[6],
                                    RT, ref Hdr, ref Hdr_Vrt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.ROW_GRANDTOTAL);

                                //**********
                            }

                            //* Subrout End_Rpt

                            ReportUtilities.Rpt_End_Rpt(conn, ref Hdr);
                        }
                    }

                    // I need to restore the datafields
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = tmpField1;
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = tmpField2;
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = tmpField3;
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = tmpField4;
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = tmpField5;
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = tmpField6;
                }
            }
            catch (CustomErrorException e1)
            {
                Sage.Diagnostics.Log.Exception(e1, "", "");
                throw e1;
            }
            catch (NoRecordsFoundException e2)
            {
                Sage.Diagnostics.Log.Exception(e2, "", "");
                throw e2;
            }
            catch (Exception e3)
            {
                // Any other error is logged and wrapped as CustomErrorException with the report
                // code in its message. The two exception types above are logged and passed on
                // unchanged.
                Sage.Diagnostics.Log.Exception(e3, "", "");
                throw new CustomErrorException("Error in Rpt03010431. " + e3.Message);
            }
    }

        public static void Rpt03010441(string[] RptLns)
        {
            // This overload runs the report with no drill-down controller.
            Rpt03010441(RptLns, null);
        }
    }
}
