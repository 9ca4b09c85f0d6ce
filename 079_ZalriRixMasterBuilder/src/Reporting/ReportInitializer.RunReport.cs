using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.Reporting;

#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Reporting
{
    public partial class ReportInitializer : IDisposable
    {
        /// <summary>
        /// This picks a print routine by report file name. Any name not listed falls to the default
        /// branch, which may warn about e-mail recipients before printing the generic report.
        /// NoVarVal and NoPrnRvw are reset to 0 on every exit.
        /// </summary>
        internal void RunTheReport(RENBEREN.SQL.Connection connection, VELNENIX.DrillDown.Controller ddDrillDownController, string[] reportLines)
        {
            // Upper-casing makes the match case-insensitive. A null RptFnm would throw before any
            // case runs.
            switch (ReportManager.GlobalValues.RptFnm.ToUpper())
            {
                case "01010021.RPF":

                    // Both flags are set to -1 before the coded report runs so that it can read
                    // them. They are cleared again after the switch.
                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    // This routine takes no report lines. It depends on the two flags set just
                    // above.
                    Reporting.CodedReports.GeneralLedger.Rpt01010021();
                    break;

                case "01020021.RPF":

                    Reporting.CodedReports.GeneralLedger.Rpt01020021(reportLines);
                    break;

                //Chart of Accounts	
                //This split out Chart of accounts Send to Printer and Preview/print in a class file.
                case "01030021.RPF":

                    GeneralLedgerReports.Rpt01030021(reportLines, ddDrillDownController);
                    break;
                //Payroll Accounts	
                //This split out Payroll accounts mapping Send to Printer and Preview/print in a class file.
                case "01050021.RPF":
                    Reporting.CodedReports.GeneralLedger.Rpt01050021(reportLines);
                    break;
                //G/L Distribution
                //This split out G/L Distribution Send to Printer and Preview/print in a class file.
                case "01060021.RPF":
                    GeneralLedgerReports.Rpt01060021(reportLines, ddDrillDownController);
                    break;

                //G/L Distribution
                //This split out G/L Distribution Print Totals Only Send to Printer and Preview/print in a class file.
                case "01060022.RPF":
                    GeneralLedgerReports.Rpt01060022(reportLines, ddDrillDownController);
                    break;

                //G/L Distribution
                //This split out G/L Distribution Print Totals & Distribution Sent to excel and print preview in class file.
                case "01060023.RPF":
                    GeneralLedgerReports.Rpt01060023(reportLines, ddDrillDownController);
                    break;

                //G/L Distribution-Detail
                //This split out G/L Distribution Detail Send to Printer and Preview/print in a class file.
                case "01060031.RPF":
                    GeneralLedgerReports.Rpt01060031(reportLines, ddDrillDownController);
                    break;

                //Currency Rates	
                //This split out Currency Rates Send to Printer and Preview/print in a class file.
                case "01080021.RPF":

                    GeneralLedgerReports.Rpt01080021(reportLines);
                    break;

                //Recurring Entries	
                //This split out Recurring Entries Send to Printer and Preview/print in a class file.
                case "01100021.RPF":                     
                    Reporting.CodedReports.GeneralLedger.Rpt01100021(reportLines);                     
                    break;

                //This split out Job Cost Phase Completion Report Printer and Preview/print in a class file.
                case "02010021.RPF":
                {
                    AccountingReports.Rpt02010021(reportLines, ddDrillDownController);
                    break;

                }

                //This split out Costs & Revenue Profile Report Printer and Preview/print in a class file.
                case "02010031.RPF":
                {
                    AccountingReports.Rpt02010031(reportLines, ddDrillDownController);
                    break;

                }

	            //This split out Payments and Receipts Printer and Preview/print in a class file.
                case "02020021.RPF":
                {
                    AccountingReports.Rpt02020021(reportLines, ddDrillDownController);
                    break;

                }
	            //This split out Cost Breakdown Printer and Preview/print in a class file.
                case "02020031.RPF":
                {   
                    AccountingReports.Rpt02020031(reportLines, ddDrillDownController);
                    break;
                }
                //This split out Job Cost Report Print Totals by Posting Date Printer and Preview/print in a class file.
                case "02030021.RPF":
                    AccountingReports.Rpt02030021(reportLines, ddDrillDownController);
                    break;

	            //This split out Job Cost Report	
                //Print All Transactions in Employee Number Order Printer and Preview/print in a class file.
                case "02030031.RPF":
                    AccountingReports.Rpt02030031(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report
                //Print All Transactions in Transaction No Order Printer and Preview/print in a class file.
                case "02030032.RPF":
                    AccountingReports.Rpt02030032(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report
                //Print All Transactions in Source Order Printer and Preview/print in a class file.
                case "02030033.RPF":
                    AccountingReports.Rpt02030033(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report Total Equipment Unit and Cost Code with Unit Cost and Unit Quantity Printer and Preview/print in a class file.
                case "02030034.RPF":
                    AccountingReports.Rpt02030034(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report Print Totals by Transaction Source Printer and Preview/print in a class file.
                case "02030041.RPF":
                    AccountingReports.Rpt02030041(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report Print Totals by Phase Printer and Preview/print in a class file.
                case "02030051.RPF":
                    AccountingReports.Rpt02030051(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report Print Phase Totals by Transaction Source Printer and Preview/print in a class file.
                case "02030053.RPF":
                    AccountingReports.Rpt02030053(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Report Print Totals
                case "02030061.RPF":
                    AccountingReports.Rpt02030061(reportLines);
                    break;

                //This split out Job Cost Report Print Job Cost Distribution Detail Report
                case "02030071.RPF":
                    AccountingReports.Rpt02030071(reportLines, ddDrillDownController);
                    break;

                //This split out Labor Cost	
                //Print Totals by Posting Date & Send to Printer and preview/print in a class file.
                case "02040021.RPF":
                    AccountingReports.Rpt02040021(reportLines, ddDrillDownController);
                    break;

                //This split out Labor Cost	
                //Print All Transactions in Employ No Order	& Send to Printer and preview/print in a class file.
                case "02040031.RPF":
                    AccountingReports.Rpt02040031(reportLines, ddDrillDownController);
                    break;

                //This split out Equipment Cost Report	
                //Print Totals by Posting Date & Send to Printer and preview/print in a class file.
                case "02040041.RPF":
                    AccountingReports.Rpt02040041(reportLines, ddDrillDownController);
                    break;

                //This split out Payable Cost Report	
                //Print Totals by Posting Date & Send to Printer and preview/print in a class file.
                case "02040051.RPF":
                    AccountingReports.Rpt02040051(reportLines, ddDrillDownController);
                    break;

                //This split out Payable Cost Report	
                //Print Totals Invoice Date & Send to Printer and preview/print in a class file
                case "02040053.RPF":
                    AccountingReports.Rpt02040053(reportLines, ddDrillDownController);
                    break;

                //This split out Other Cost Report	
                //Print Totals by Posting Date & Send to Printer and preview/print in a class file.
                case "02040061.RPF":
                    AccountingReports.Rpt02040061(reportLines, ddDrillDownController);
                    break;


                //This split out Job List Send to Printer and Preview/print in a class file.
                case "02050021.RPF":

                    AccountingReports.Rpt02050021(reportLines, ddDrillDownController);
                    break;
                //This Split Out and ran the custom PJL for the revenue and lookup report. Instead of it running in the ReportManager
                case "02050031.RPF":
                    AccountingReports.Rpt02050031(reportLines, ddDrillDownController);
                    break;

                //This split out Payable List Send to Printer and Preview/print in a class file.
                case "02060021.RPF":

                    AccountingReports.Rpt02060021(reportLines, ddDrillDownController);
                    break;

                //This split out Payable List Send to Printer and Preview/print in a class file.
                case "02060031.RPF":
                    AccountingReports.Rpt02060031(reportLines, ddDrillDownController);
                    break;

                //This split out Key Code List Send to Printer and Preview/print in a class file.
                case "02060041.RPF":
                    AccountingReports.Rpt02060041(reportLines, ddDrillDownController);
                    break;

                //Financial Statements - F/S Append Account	
                //This split out Financial Statements Header to print the pfl custom report file.
                case "02080021.RPF":

                    // Only NoVarVal is set for this report, and NoPrnRvw keeps its current value.
                    GlobalConstants.NoVarVal = -1;
                    Reporting.CodedReports.AccountingReports.Rpt02080021(reportLines);
                    break;                

                //InterCompany Distribution	
                //This split out InterCompany Distribution Report Send to Printer and Preview/print in a class file.
                case "02090021.RPF":

                    AccountingReports.Rpt02090021(reportLines, ddDrillDownController);
                    break;

                //This split out Budget Projection Send to Printer and Preview/print in a class file.
                case "02110021.RPF":

                    AccountingReports.Rpt02110021(reportLines, ddDrillDownController);                       
                    break;

                //This split out Job Status Send to Printer and Preview/print in a class file.
                case "02110022.RPF":

                    AccountingReports.Rpt02110022(reportLines, ddDrillDownController);
                    break;

                //This Split Out and ran the custom PJL for the burden report. Instead of it running in the ReportManager
                case "02110031.RPF":

                    AccountingReports.Rpt02110031(reportLines, ddDrillDownController);                                 
                    break;

                //This Split Out and ran the custom PJL for the Budget Projections within Date Range report. Instead of it running in the ReportManager
                case "02110032.RPF":

                    AccountingReports.Rpt02110032(reportLines, ddDrillDownController);
                    break;

                //This split out Work Order list Send to Printer and Preview/print in a class file.
                case "03010321.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010321(reportLines, ddDrillDownController); 
                    break;

                //This split out Work Order list Send to Printer and Preview/print in a class file.
                case "03010326.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010326(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Send to Printer and Preview/print in a class file.
                case "03010351.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010351(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Send to Printer and Preview/print in a class file.
                case "03010356.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010356(reportLines, ddDrillDownController);
                    break;

                //This split out Sales Order List Send to Printer and Preview/print in a class file.
                case "03010381.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010381(reportLines, ddDrillDownController);
                    break;

                //This split out Sales Order List Send to Printer and Preview/print in a class file.
                case "03010386.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010386(reportLines, ddDrillDownController);
                    break;

                //This split out Invoice List Send to Printer and Preview/print in a class file.
                case "03010391.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010391(reportLines, ddDrillDownController);
                    break;

                //This split out Invoice List Send to Printer and Preview/print in a class file.
                case "03010396.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010396(reportLines, ddDrillDownController);
                    break;

                //This split out Receipt List Send to Printer and Preview/print in a class file.
                case "03010421.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010421(reportLines, ddDrillDownController);
                    break;

                //This split out AR Aging	
                //Print Ending AR Amounts Send to Printer and Preview/print in a class file.
                case "03010431.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010431(reportLines, ddDrillDownController);
                    break;

                //This split out Customer Contact List Send to Printer and Preview/print in a class file.
                case "03010441.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010441(reportLines, ddDrillDownController);
                    break;

                //This split out Customer Contact List Send to Printer and Preview/print in a class file.
                case "03010451.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03010451(reportLines, ddDrillDownController);
                    break;

                //This split out Repair Order List Send to Printer and Preview/print in a class file.
                case "03011141.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11011041(reportLines, ddDrillDownController);
                    break;

                //This split out Receipts Send to Printer and Preview/print in a class file.
                case "03030121.RPF":

                    {
                        // The constant only selects drill-down. The 0301xx cases turn drill-down
                        // on, while the matching 0302xx cases below share the same layout routines
                        // with drill-down off.
                        const bool drilldownEnabled = true;
                        CodedReports.ReceivableReports.ReceiptsLandscape(connection, reportLines, drilldownEnabled);
                    }
                    break;

                //This split out Receipts Send to Printer and Preview/print in a class file.
                case "03030131.RPF":

                    {
                        const bool drilldownEnabled = true;
                        // Portrait layout, with drill-down enabled.
                        CodedReports.ReceivableReports.ReceiptsPortait(connection, reportLines, drilldownEnabled);
                    }
                    break;

                //This split out Receipts Send to Printer and Preview/print in a class file.
                case "03030221.RPF":

                    {
                        // Same landscape routine as 03030121, but with drill-down disabled.
                        const bool drilldownEnabled = false;
                        CodedReports.ReceivableReports.ReceiptsLandscape(connection, reportLines, drilldownEnabled);
                    }
                    break;

                //This split out Receipts Send to Printer and Preview/print in a class file.
                case "03030231.RPF":

                    {
                        // Same portrait routine as 03030131, but with drill-down disabled.
                        const bool drilldownEnabled = false;
                        CodedReports.ReceivableReports.ReceiptsPortait(connection, reportLines, drilldownEnabled);
                    }
                    break;

                //This split out Statement Reports Send to Printer and Preview/print in a class file.
                case "03040021.RPF":

                    // The four statement cases differ only in the StatementReport value they pass
                    // in.
                    GlobalConstants.NoVarVal = -1;
                    RunStatementReport(connection, ReportLines, CodedReports.ReceivableReports.StatementReport.Report21);
                    break;

                //This split out Statement Reports Send to Printer and Preview/print in a class file.
                case "03040022.RPF":

                    GlobalConstants.NoVarVal = -1;
                    RunStatementReport(connection, ReportLines, CodedReports.ReceivableReports.StatementReport.Report22);
                    break;

                //This split out Statement Reports Send to Printer and Preview/print in a class file.
                case "03040023.RPF":

                    GlobalConstants.NoVarVal = -1;
                    RunStatementReport(connection, ReportLines, CodedReports.ReceivableReports.StatementReport.Report23);
                    break;

                //This split out Statement Reports Send to Printer and Preview/print in a class file.
                case "03040024.RPF":

                    GlobalConstants.NoVarVal = -1;
                    RunStatementReport(connection, ReportLines, CodedReports.ReceivableReports.StatementReport.Report24);
                    break;

                //This split out Customer Profile Report Send to Printer and Preview/print in a class file.
                case "03100361.RPF":

                    ZalriRix.Reporting.ReceivableReports.Rpt03100361(reportLines);
                    break;

                //This split out Deposit Report Send to Printer and Preview/print in a class file.
                case "03100821.RPF":

                    ReceivableReports.Rpt03100821(reportLines);
                    break;

                //This split out Deposit Report Send to Printer and Preview/print in a class file.
                case "03100826.RPF":

                    ReceivableReports.Rpt03100826(reportLines);
                    break;

                //This split out Deposit Report Send to Printer and Preview/print in a class file.
                case "03100831.RPF":

                    ReceivableReports.Rpt03100831(reportLines);
                    break;

                //This split out Deposit Report Send to Printer and Preview/print in a class file.
                case "03100836.RPF":

                    ReceivableReports.Rpt03100836(reportLines);
                    break;

                //This split out Invoice Summary Send to Printer and Preview/print in a class file.
                case "04010161.RPF":
                    PayableReports.Rpt04010161(reportLines, ddDrillDownController);
                    break;

                //This split out PM Purchase Order Summary Report Send to Printer and Preview/print in a class file
                case "04010299.RPF":
                    CodedReports.PayableReports.Rpt04010299(reportLines, ddDrillDownController);
                    break;

                //This split out Commitments Send to Printer and Preview/print in a class file.
                case "04010321.RPF":
                    PayableReports.Rpt04010321(reportLines, ddDrillDownController);
                    break;

                //This split out Commitments Send to Printer and Preview/print in a class file.
                case "04010326.RPF":
                    PayableReports.Rpt04010326(reportLines, ddDrillDownController);
                    break;

                //This split out Commitment List Send to Printer and Preview/print in a class file.
                case "04010351.RPF":
                    PayableReports.Rpt04010351(reportLines, ddDrillDownController);
                    break;

                //This split out Commitment List Send to Printer and Preview/print in a class file.
                case "04010356.RPF":
                    PayableReports.Rpt04010356(reportLines, ddDrillDownController);
                    break;

                //This split out Payments Report - Print By Invoice Number Send to Printer and Preview/print in a class file.
                case "04010421.RPF":

                    PayableReports.Rpt04010421(reportLines, ddDrillDownController);
                    break;

                //This split out Payments Report - Print By Check Number Send to Printer and Preview/print in a class file.
                case "04010431.RPF":
                    PayableReports.Rpt04010431(reportLines, ddDrillDownController);
                    break;

                //This split out Payments Report - Print By Check Number Send to Printer and Preview/print in a class file.
                case "04010441.RPF":
                    PayableReports.Rpt04010441(reportLines, ddDrillDownController);
                    break;

                //This split out Payments Report Send to Printer and Preview/print in a class file.
                case "04010451.RPF":
                    PayableReports.Rpt04010451(reportLines, ddDrillDownController);
                    break;

                //This split out AP Aging Summary Send to Printer and Preview/print in a class file.
                case "04010521.RPF":
                    PayableReports.Rpt04010521(reportLines, ddDrillDownController);
                    break;

                //This split out AP Aging Detail Send to Printer and Preview/print in a class file.
                case "04010531.RPF":
                    PayableReports.Rpt04010531(reportLines, ddDrillDownController);
                    break;

                //This split out Vendor Contact List Send to Printer and Preview/print in a class file.
                case "04010561.RPF":
                    PayableReports.Rpt04010561(reportLines, ddDrillDownController);
                    break;

                //This split out 1099 Forms Send to Printer and Preview/print in a class file.
                case "04030221.RPF":
                    CodedReports.PayableReports.Rpt04030221(reportLines);
                    break;

                //This split out Payments Report - Payment Register Send to Printer and Preview/print in a class file.
                case "04030421.RPF":

                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayableReports.Rpt04030421(reportLines);
                    break;

                //This split out Checks Report - Preprinted AP Checks - 3 up Send to Printer and Preview/print in a class file.
                case "04030521.RPF":

                    // The check layouts set both flags before printing, like the other check and
                    // stub reports.
                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayableReports.Rpt04030521(reportLines);
                    break;

                //This split out Checks Report - Preprinted AP Checks with Stub Send to Printer and Preview/print in a class file.
                case "04030522.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayableReports.Rpt04030522(reportLines);                          
                    break;

                //This split out Checks Report - Blank Check Send to Printer and Preview/print in a class file.
                case "04030523.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayableReports.Rpt04030523(reportLines);
                    break;

                //This split out AP Checks Help & Template Guide Report Send to Printer and Preview/print in a class file.
                case "04030621.RPF":
                    CodedReports.PayableReports.Rpt04030621(reportLines);
                    break;

                //Vendor Direct Deposit Checklist	
                case "04030721.RPF":

                    // False and true select the two direct deposit report variants, 04030721 and
                    // 04030821.
                    RunAPDirectDepositReport(connection, reportLines, false);
                    break;

                    case "04030821.RPF":

                    RunAPDirectDepositReport(connection, reportLines, true);
                    break;

                        //This split out AP Form 649 Send to Printer and Preview/print in a class file.
                case "04070321.RPF":
                    PayableReports.Rpt04070321(reportLines); //bolt#3011532
                    break;

                        //This split out 1096-1099-MISC and 1096-1099-NEC Summary Report Send to Printer and Preview/print in a class file.
                    case "04070521.RPF":
                    CodedReports.PayableReports.Rpt04070521(reportLines);
                    break;

		        //This split out Payroll Journal Summary Report Send to Printer and Preview/print in a class file.
                case "05010161.RPF":
                    PayrollReports.Rpt05010161(reportLines, ddDrillDownController);
                    break;

		        //This split out Payroll Journal Details Report Send to Printer and Preview/print in a class file.
                case "05010162.RPF":
                    PayrollReports.Rpt05010162(reportLines, ddDrillDownController);
                    break;

                //This split out Timecard Cost Validation Send to Printer and Preview/print in a class file.
                case "05010221.RPF":
                    PayrollReports.Rpt05010221(reportLines, ddDrillDownController);
                    break;

                //This split out Time Entry Status Send to Printer and Preview/print in a class file.
                case "05010241.RPF":
                    PayrollReports.Rpt05010241(reportLines);
                    break;

                //This split out Employee Deductions & Benefits Report Send to Printer and Preview/print in a class file.
                case "05010321.RPF":
                    PayrollReports.Rpt05010321(reportLines, ddDrillDownController, false);
                    break;

                // The W-2 entity variant reuses the base report with the extra argument set to
                // true. The pairs 0331/0332, 0341/0342, 0421/0422 and 0431/0432 follow the same
                // pattern.
                case "05010322.RPF": //w-2 entity
                    PayrollReports.Rpt05010321(reportLines, ddDrillDownController, true);
                    break;

                //This split out Employee Contact List Report Send to Printer and Preview/print in a class file.
                case "05010331.RPF":
                    PayrollReports.Rpt05010331(reportLines, ddDrillDownController, false);
                    break;

                case "05010332.RPF": //w-2 entity
                    PayrollReports.Rpt05010331(reportLines, ddDrillDownController, true);
                    break;
                //This split out Employee Benefits Eligibility & Schedule Send to Printer and Preview/print in a class file.
                case "05010341.RPF":
                    PayrollReports.Rpt05010341(reportLines, ddDrillDownController, false);
                    break;

                case "05010342.RPF": //w-2 entity
                    PayrollReports.Rpt05010341(reportLines, ddDrillDownController, true);
                    break;

                //This split out Employee Master List Send to Printer and Preview/print in a class file.
                case "05010421.RPF":
                    PayrollReports.Rpt05010421(reportLines, ddDrillDownController, false);
                    break;

                case "05010422.RPF": //w-2 entity
                    PayrollReports.Rpt05010421(reportLines, ddDrillDownController, true);
                    break;

                //This split out Employee Pay History Lists Send to Printer and Preview/print in a class file.
                case "05010431.RPF":
                    PayrollReports.Rpt05010431(reportLines, ddDrillDownController, false);
                    break;

                case "05010432.RPF": //w-2 entity
                    PayrollReports.Rpt05010431(reportLines, ddDrillDownController, true);
                    break;

		        //This split out Taxable Benefits Report Send to Printer and Preview/print in a class file.
                case "05010471.RPF":
                    // This call passes false explicitly. No other file name here calls this report
                    // with true.
                    PayrollReports.Rpt05010471(reportLines, false);
                    break;

                case "05010521.RPF":
                        // Premium prints one report and Enhanced prints the Canada workers comp
                        // report. Any other edition prints nothing for this file name.
                        if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
                        {
                            PayrollReports.Rpt05010521(reportLines, ddDrillDownController);
                            break;
                        }
                        if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Enhanced)
                        {
                            PayrollReports.CanadaWorkersCompReport(reportLines);
                            break;
                        }
                        break;

                //This split out US Workers Compensation Detail Send to Printer and Preview/print in a class file.
                case "05010557.RPF":
                    PayrollReports.Rpt05010557(reportLines, ddDrillDownController);
                    break;

                    //This split out Certified Payroll Report Send to Printer and Preview/print in a class file.
                    case "05010582.RPF":
                    PayrollReports.Rpt05010582(reportLines);
                    break;

		        //This split out W-2 Report Send to Printer and Preview/print in a class file.
                case "05010583.RPF":
                    PayrollReports.Rpt05010583(reportLines, ddDrillDownController);
                    break;

		        //This split out W-3 Report Send to Printer and Preview/print in a class file.
                case "05010584.RPF":
                    PayrollReports.Rpt05010584(reportLines, ddDrillDownController);
                    break;

                case "05010586.RPF":
                    PayrollReports.Rpt05010586(reportLines, ddDrillDownController);
                    break;

                case "05010587.RPF":
                    PayrollReports.Rpt05010587(reportLines, ddDrillDownController);
                    break;

                case "05010596.RPF":
                    PayrollReports.Rpt05010596(reportLines, ddDrillDownController);
                    break;

                case "05010599.RPF":
                    PayrollReports.Rpt05010599(reportLines, ddDrillDownController);
                    break;

                case "05010621.RPF":
                    PayrollReports.Rpt05010621(reportLines);
                    break;

                case "05010651.RPF":
                    PayrollReports.Rpt05010651(reportLines);
                    break;

                case "05010661.RPF":
                    PayrollReports.Rpt05010661(reportLines);
                    break;

                case "05010641.RPF":
                    PayrollReports.Rpt05010641(reportLines);
                    break;

                case "05010631.RPF":
                    PayrollReports.Rpt05010631(reportLines);
                    break;

                case "05010721.RPF":
                    PayrollReports.Rpt05010721(reportLines);
                    break;

                case "05010726.RPF":
                    PayrollReports.Rpt05010726(reportLines);
                    break;

                case "05010731.RPF":
                    PayrollReports.Rpt05010731(reportLines);
                    break;

                case "05010736.RPF":
                    PayrollReports.Rpt05010736(reportLines);
                    break;

		        //This split out Payroll Authorization Report Send to Printer and Preview/print in a class file.
                case "05010841.RPF":
                    PayrollReports.Rpt05010841(reportLines, ddDrillDownController);
                    break;

                case "05010861.RPF":
                    PayrollReports.Rpt05010861(reportLines, ddDrillDownController);
                    break;

                case "05010881.RPF":
                    PayrollReports.Rpt05010881(reportLines, ddDrillDownController);
                    break;

                case "05010886.RPF":
                    PayrollReports.Rpt05010886(reportLines, ddDrillDownController);
                    break;


                case "05010961.RPF":
                    PayrollReports.Rpt05010961(reportLines, ddDrillDownController);
                    break;
                    case "05010971.RPF":

                    PayrollReports.Rpt05010971(reportLines, ddDrillDownController);
                    break;
                    case "05010981.RPF":

                    PayrollReports.Rpt05010981(reportLines, ddDrillDownController);
                    break;
		        //This split out Payroll Check Report Send to Printer and Preview/print in a class file.
                case "05020421.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayrollReports.Rpt05020421(reportLines);
                    break;

		        //This split out Direct Deposit Advice Report Send to Printer and Preview/print in a class file.
                case "05020422.RPF":
                case "05020442.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    // The stub layout is chosen by the DirectDepositStubReport value. Both flags
                    // are set first, the same as for the check reports.
                    RunDirectDepositReport(connection, reportLines, CodedReports.PayrollReports.DirectDepositStubReport.Report22);
                    break;

		        //This split out Payroll Checks Preprinted Checks Help & Template Guide Report Send to Printer and Preview/print in a class file.
                case "05020431.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayrollReports.Rpt05020431(reportLines);
                    break;

		        //This split out Direct Deposit form 469 Report Send to Printer and Preview/print in a class file.
                case "05020432.RPF":
                case "05020452.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    RunDirectDepositReport(connection, reportLines, CodedReports.PayrollReports.DirectDepositStubReport.Report32);
                    break;
                case "05020436.RPF"://call formerly known as Send to Printer, but now Preview/print
                    
                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    CodedReports.PayrollReports.Rpt05020436(reportLines);
                    break;

                case "05020443.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    RunDirectDepositReport(connection, reportLines, CodedReports.PayrollReports.DirectDepositStubReport.Report43);
                    break;
                case "05020437.RPF":
                case "05020457.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    RunDirectDepositReport(connection, reportLines, CodedReports.PayrollReports.DirectDepositStubReport.Report37);
                    break;


                case "05020521.RPF":

                    CodedReports.PayrollReports.Rpt05020521(reportLines);
                    break;

		        //This split out Payroll Checks Preprinted Checks Help & Template Guide Report Send to Printer and Preview/print in a class file.
                case "05020741.RPF":

                    PayrollReports.Rpt05020741(reportLines);
                    break;

		        //This split out Employee Deduction & Benefit Limit Report Send to Printer and Preview/print in a class file.
                case "05010461.RPF":

                    PayrollReports.Rpt05010461(reportLines, ddDrillDownController);
                    break;

                //This split out Employee Limit Determination Report Send to Printer and Preview/print in a class file.
                case "05010463.RPF":
                    {
                        PayrollReports.Rpt05010463(reportLines, ddDrillDownController);
                        break;
                    }
                //This split out Payroll Timecard Import Report Send to Printer and Preview/print in a class file.
                case "05010466.RPF":

                    PayrollReports.Rpt05010466(reportLines, ddDrillDownController);
                    break;

		        //This split out unions Send to Printer and Preview/print in a class file.
                case "05040321.RPF":
                    {
                        CodedReports.PayrollReports.Rpt05040321(reportLines, ddDrillDownController);
                        break;
                    }
                //This split out Fringe Benefits Send to Printer and Preview/print in a class file.
                case "05040331.RPF":
                    {
                        CodedReports.PayrollReports.Rpt05040331(reportLines,ddDrillDownController);
                        break;
                    }

                    //This split out Employee Loan Balance Report Send to Printer and Preview/print in a class file.
                case "05050221.RPF":

                    PayrollReports.Rpt05050221(reportLines, ddDrillDownController);
                    break;

                    //This split out Cost Code List Report Send to Printer and Preview/print in a class file.
                case "06010121.RPF":

                    ProjectManagementReports.Rpt06010121(reportLines, ddDrillDownController);
                    break;

                //This split out Equipment Unit Code List Report Send to Printer and Preview/print in a class file.
                case "06010131.RPF":
                    ProjectManagementReports.Rpt06010131(reportLines, ddDrillDownController);
                    break;

                //This split out Cost Code List Send to Printer and Preview/print in a class file.
                case "06010247.RPF":

                    ZalriRix.Reporting.ProjectManagementReports.Rpt06010247(reportLines);
                    break;

                //This split out Unit of Measure List Report Send to Printer and Preview/print in a class file.
                case "06010341.RPF":
                    ProjectManagementReports.Rpt06010341(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Report Send to Printer and Preview/print in a class file.
                case "06010421.RPF":
                    ProjectManagementReports.Rpt06010421(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Master Job List and Pocket Pad Report Send to Printer and Preview/print in a class file.
                case "06010431.RPF":
                    ProjectManagementReports.Rpt06010431(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary & Detail By Date Send to Printer and Preview/print in a class file.
                case "06010441.RPF":
                    ProjectManagementReports.Rpt06010441(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary By Key Code Send to Printer and Preview/print in a class file.
                case "06010451.RPF":
                    ProjectManagementReports.Rpt06010451(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary By Transaction Number Send to Printer and Preview/print in a class file.
                case "06010461.RPF":
                    ProjectManagementReports.Rpt06010461(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary By Actual Date Send to Printer and Preview/print in a class file.
                case "06010471.RPF":
                    ProjectManagementReports.Rpt06010471(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary By Actual Date Change Order Vendor Send to Printer and Preview/print in a class file.
                case "06010481.RPF":
                    ProjectManagementReports.Rpt06010481(reportLines, ddDrillDownController);
                    break;

                //This split out Job Cost Distribution Summary By Actual Date Change Order Owner Send to Printer and Preview/print in a class file.
                case "06010482.RPF":
                    ProjectManagementReports.Rpt06010482(reportLines, ddDrillDownController);
                    break;

                //This split out Equipment Billing Rate Table Send to Printer and Preview/print in a class file.
                case "06010521.RPF":
                    ProjectManagementReports.Rpt06010521(reportLines, ddDrillDownController);
                    break;

                //This split out Labor Rate Table Send to Printer and Preview/print in a class file.
                case "06010531.RPF":
                    ProjectManagementReports.Rpt06010531(reportLines);
                    break;

                //This split out Employee Rate Table Send to Printer and Preview/print in a class file.
                case "06010536.RPF":
                    ProjectManagementReports.Rpt06010536(reportLines);
                    break;

                //This split out Schedule of Values Send to Printer and Preview/print in a class file.
                case "06010721.RPF":
                    ProjectManagementReports.Rpt06010721(reportLines, ddDrillDownController);
                    break;

                //This split out Schedule of Values Send to Printer and Preview/print in a class file.
                case "06010731.RPF":
                    ProjectManagementReports.Rpt06010731(reportLines, ddDrillDownController);
                    break;

                //This split out Schedule of Values Send to Printer and Preview/print in a class file.
                case "06010821.RPF":

                    ProjectManagementReports.Rpt06010821(reportLines, ddDrillDownController);
                    break;

                case "06040621.RPF":
                    ProjectManagementReports.Rpt06040621(reportLines, ddDrillDownController);
                break;

                //This split out Purchase Order Cover Report Send to Printer and Preview/print in a class file.
                case "06011221.RPF":
                    CodedReports.ProjectManagementReports.Rpt06011221(reportLines, ddDrillDownController);
                    break;

                //This split out Commitment Cover Report Send to Printer Defaults and Preview/print in a class file.
                case "06011231.RPF":

                    ProjectManagementReports.Rpt06011231(reportLines, ddDrillDownController);
                    break;

                case "06011241.RPF":
                    ProjectManagementReports.Rpt06011241(reportLines, ddDrillDownController);
                    break;

                case "06011251.RPF":

                        ProjectManagementReports.Rpt06011251(reportLines, ddDrillDownController);
                        break;

                    case "06011261.RPF":
                        {
                            ProjectManagementReports.Rpt06011261(reportLines, ddDrillDownController);
                            break;
                        }

                    //This split out Purchase Order Cover Report Send to Printer Defaults and Preview/print in a class file.
                    case "06011299.RPF":
                        CodedReports.ProjectManagementReports.Rpt06011299(reportLines);
                        break;

                        //This split out Purchase Order Form Report Send to Printer and Preview/print in a class file.
                        case "06011321.RPF":

                            CodedReports.ProjectManagementReports.Rpt06011321(reportLines, ddDrillDownController);
                            break;

                        //This split out pmr post change order job summary custom report Send to Printer and Preview/print in a class file. bolt#3010114
                        case "06011326.RPF":

                            CodedReports.ProjectManagementReports.Rpt06011326(reportLines, ddDrillDownController);
                            break;

                //This split out Commitment Form Report
                case "06011331.RPF":
                    ProjectManagementReports.Rpt06011331(reportLines, ddDrillDownController);
                    break;

                    //This split out pmr commitment trade summary custom report Send to Printer and Preview/print in a class file. bolt#3009666
                    case "06011341.RPF":


                        CodedReports.ProjectManagementReports.Rpt06011341(reportLines, ddDrillDownController);
                        break;

                //This split out Change Order Cover Report Send to Printer and Preview/print in a class file.
                case "06011351.RPF":
                    ProjectManagementReports.Rpt06011351(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Report Send to Printer and Preview/print in a class file.
                case "06030041.RPF":
                    ProjectManagementReports.Rpt06030041(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Report Send to Printer and Preview/print in a class file.
                case "06030042.RPF":
                    ProjectManagementReports.Rpt06030042(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Report Send to Printer and Preview/print in a class file.
                case "06060321.RPF":
                    ProjectManagementReports.Rpt06060321(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order List Report Send to Printer and Preview/print in a class file.
                case "06060331.RPF":
                    ProjectManagementReports.Rpt06060331(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order Pending Subcontract Changes Reportt Send to Printer and Preview/print in a class file.
                case "06060341.RPF":
                    ProjectManagementReports.Rpt06060341(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order Pending Subcontract Changes Report Send to Printer and Preview/print in a class file.
                case "06060351.RPF":
                    ProjectManagementReports.Rpt06060351(reportLines, ddDrillDownController);
                    break;

                //This split out Change Order Forecast Send to Printer and Preview/print in a class file.
                case "12040021.RPF":
                    ProjectManagementReports.Rpt06060521(reportLines);
                    break;

                //This split out Job Cost Forcast Report Send to Printer and Preview/print in a class file.
                case "06070421.RPF":
                    ProjectManagementReports.Rpt06070421(reportLines, ddDrillDownController);
                    break;

                case "06070441.RPF":
                    ProjectManagementReports.Rpt06070441(reportLines, ddDrillDownController);
                    break;

                case "06070431.RPF":
                    ProjectManagementReports.Rpt06070431(reportLines, ddDrillDownController);
                    break;

                //This split out PM Misc Lists Report Send to Printer and Preview/print in a class file.
                case "06110621.RPF":
                    ProjectManagementReports.Rpt06110621(reportLines);
                    break;

                //This split out PM Misc Lists Report Send to Printer and Preview/print in a class file.
                case "06110622.RPF":
                    ProjectManagementReports.Rpt06110622(reportLines);
                    break;

                //This split out Release Log Report Send to Printer and Preview/print in a class file.
                case "06120021.RPF":
                    CodedReports.ProjectManagementReports.Rpt06120021(reportLines);
                    break;

                //Contract/Vendor List	
                //Equipment Unit List	
                //Equipment Cost Code List
                //Equipment Unit Code By Cost Code List
                case "08010321.RPF":
                    EquipmentReports.Rpt08010321(reportLines, ddDrillDownController);
                    break;
                case "08010331.RPF":
                    EquipmentReports.Rpt08010331(reportLines, ddDrillDownController);
                    break;

                //Equipment Transaction Listing	
                //This split out Equipment Transaction Listing. Send to Printer and Preview/print in a class file.
                case "08040021.RPF":
                    CodedReports.EquipmentReports.Rpt08040021(reportLines);
                    break;

                //Idled Equipment Listing	
                //This split out Idled Equipment Listing. Send to Printer and Preview/print in a class file.
                case "08050021.RPF":

                    GlobalConstants.NoPrnRvw = -1;
                    GlobalConstants.NoVarVal = -1;
                    // This routine takes no report lines. It depends on the two flags set just
                    // before the call.
                    CodedReports.EquipmentReports.Rpt08050021();
                    break;

                //Equipment Forcast	
                //This split out Equipment Forcast. Send to Printer and Preview/print in a class file.
                case "08060021.RPF":
                    CodedReports.EquipmentReports.Rpt08060021(reportLines);
                    break;


                            //This split out Estimate Summary & Estimate Custom Estimate Forms custom reports Send to Printer and Preview/print in a class file. bolt#3010247
                        case "09010621.RPF":


                            CodedReports.EstimatingReports.Rpt09010621(reportLines);
                    break;

                case "09010781.RPF":
                    ZalriRix.Reporting.EstimatingReports.Rpt09010781(reportLines);
                    break;

                case "09050071.RPF":
                    CodedReports.EstimatingReports.Rpt09050071(reportLines);
                    break;

                //This split out Sequence List Report Send to Printer and Preview/print in a class file.
                case "10010521.RPF":
                    SchedulingReports.Rpt10010521(reportLines);
                    break;
             	case "10010121.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010121(reportLines);
                    break;

		        //This split out Fee Template List Report Send to Printer and Preview/print in a class file.
                case "10010221.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010221(reportLines);
                    break;

                case "10010222.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010222(reportLines);
                    break;


                case "10010321.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010321(reportLines);
                    break;

                //This split out Project List Report Send to Printer and Preview/print in a class file.
                case "10010331.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010331(reportLines);
                    break;

                //This split out Scheduling Code List Report Send to Printer and Preview/print in a class file.
                case "10010341.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010341(reportLines);
                    break;

                //This split out Holiday List Report Send to Printer and Preview/print in a class file.
                case "10010421.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010421(reportLines);
                    break;

                //This split out A/R Balance Forcast by Month Cash Receipts Report Send to Printer and Preview/print in a class file.
                case "10010641.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010641(reportLines);
                    break;

                //This split out A/P Balance Forcast by Month Cash Disbursements Report Send to Printer and Preview/print in a class file.
                case "10010646.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010646(reportLines);
                    break;

                //This split out Job Cash Flow Forcast Send to Printer and Preview/print in a class file.
                case "10010647.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010647(reportLines, false, false, ddDrillDownController);
                    break;

                // The same cash flow routine serves three names. Here the first flag is true;
                // 70000144 sets the second flag instead, and 10010647 sets neither.
                case "70000143.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010647(reportLines, true, false, ddDrillDownController);
                    break;

                case "70000144.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010647(reportLines, false, true, ddDrillDownController);
                    break;


                //Projects & Employees Report
                case "10010721.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10010721(reportLines, ddDrillDownController);
                    break;

                //Schedule Reports
                case "10030021.RPF":
                    ZalriRix.Reporting.SchedulingReports.Rpt10030021(reportLines);
                    break;


		        //This split out Work Orders by Customer & Work Order Detail Send to Printer and Preview/print in a class file.2
                case "11010291.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010291(reportLines, ddDrillDownController);
                    break;

                //This split out Equipment Unit List Report Send to Printer and Preview/print in a class file.
                case "11010321.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010321(reportLines, ddDrillDownController);
                    break;

                case "11010326.RPF":

                    ZalriRix.Reporting.ServiceReports.Rpt11010326(reportLines, ddDrillDownController);
                    break;

                    //This split out Service Employee List Report Send to Printer and Preview/print in a class file.
                    case "11010351.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010351(reportLines, ddDrillDownController);
                    break;

                case "11010356.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010356(reportLines, ddDrillDownController);
                    break;

                case "11010381.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010381(reportLines, ddDrillDownController);
                    break;

                case "11010386.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010386(reportLines, ddDrillDownController);
                    break;

                case "11010391.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010391(reportLines, ddDrillDownController);
                    break;

                case "11010396.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010396(reportLines, ddDrillDownController);
                    break;

                //This split out Schedule of Values Service Agreement Send to Printer and Preview/print in a class file.
                case "11010421.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010421(reportLines, ddDrillDownController);
                    break;

                //This split out Schedule of Values Service Request Send to Printer and Preview/print in a class file.
                case "11010431.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010431(reportLines, ddDrillDownController);
                    break;

                //This split out Service Unit Warranty Print Service Agreement Send to Printer and Preview/print in a class file.
                case "11010441.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010441(reportLines, ddDrillDownController);
                    break;

                //This split out Service Unit Warranty Print Service Request Send to Printer and Preview/print in a class file.
                case "11010451.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010451(reportLines, ddDrillDownController);
                    break;

                //Service Stats	
                //This split out Service Stats Send to Printer and Preview/print in a class file.
                case "11010721.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11010721(reportLines);
                    break;

                //This split out Repair Order List Send to Printer and Preview/print in a class file
                case "11011041.RPF":
                    ZalriRix.Reporting.ServiceReports.Rpt11011041(reportLines, ddDrillDownController);
                    break;

		        //This split out Inventory Item List Report Send to Printer and Preview/print in a class file.
                case "12010321.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010321(reportLines, ddDrillDownController);
                    break;

                //This split out Inventory Item List Report Send to Printer and Preview/print in a class file.
                case "12010331.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010331(reportLines, ddDrillDownController);
                    break;

                //This split out Inventory Item List Report Send to Printer and Preview/print in a class file.
                case "12010341.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010341(reportLines, ddDrillDownController);
                    break;

                //This split out Unit of Measure Report Send to Printer and Preview/print in a class file.
                case "12010351.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010351(reportLines, ddDrillDownController);
                    break;

                //This split out Inventory Vendor Report Send to Printer and Preview/print in a class file.
                case "12010421.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010421(reportLines, ddDrillDownController);
                    break;

                //This split out Inventory Charge Code Report Send to Printer and Preview/print in a class file.
                case "12010431.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010431(reportLines, ddDrillDownController);
                    break;

                //This split out Physical Count Worksheet Report Send to Printer and Preview/print in a class file.
                case "12010441.RPF":
                    ZalriRix.Reporting.InventoryReports.Rpt12010441(reportLines);
                    break;

                //This split out File Maintenance Utility Re-Allocate Unallocated Batches/Period from Database Defaults Report Send to Printer and Preview/print in a class file.
                case "13060021.RPF":
                    UtilityReports.Rpt13060021(reportLines);
                    break;

                //This split out Fiscal Year Maintenance Utility Path 1 Final Summary Report Send to Printer and Preview/print in a class file.
                case "13070021.RPF":
                    UtilityReports.Rpt13070021(reportLines);
                    break;

                //This split out Fiscal Year Maintenance Path 2 Rollover Report Send to Printer and Preview/print in a class file.
                case "13070022.RPF":
                    UtilityReports.Rpt13070022(reportLines);
                    break;

                //This split out Fiscal Year Maintenance Path 3 Rollback Report Send to Printer and Preview/print in a class file.
                case "13070023.RPF":
                    UtilityReports.Rpt13070023(reportLines);
                    break;

                case "13070099.RPF":

                    CodedReports.UtilityReports.Rpt13070099(reportLines);
                    break;                    
                //This split out Send Notes To Me Send to Printer and Preview/print in a class file.
                case "13060026.RPF":
                    UtilityReports.Rpt13060026(reportLines);
                    break;

                //This split out Drill Down Back Check Send to Printer and Preview/print in a class file.
                case "70000001.RPF":
                    // The controller is passed by ref, so this report may replace the controller
                    // instance held by the caller.
                    DrillDownReports.Rpt70000001(reportLines, ref ddDrillDownController);
                    break;

                //This split out Drill Down Back History Labor Send to Printer and Preview/print in a class file.
                case "70000002.RPF":
                    DrillDownReports.Rpt70000002(reportLines, ref ddDrillDownController);
                    break;

                //This split out Drill Down Back History Equipment Send to Printer and Preview/print in a class file.
                case "70000003.RPF":
                    DrillDownReports.Rpt70000003(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Unemployment Send to Printer and Preview/print in a class file.
                case "70000004.RPF":
                    DrillDownReports.Rpt70000004(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Disability Send to Printer and Preview/print in a class file.
                case "70000005.RPF":
                    DrillDownReports.Rpt70000005(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History State Custom 1 Send to Printer and Preview/print in a class file.
                case "70000006.RPF":
                    DrillDownReports.Rpt70000006(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back History State Custom 2 Send to Printer and Preview/print in a class file.
                case "70000007.RPF":
                    DrillDownReports.Rpt70000007(reportLines, ddDrillDownController);
                   break;

                //This split out Drill Down Back History State Custom 3 Send to Printer and Preview/print in a class file.
                case "70000008.RPF":
                    DrillDownReports.Rpt70000008(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back History State Custom 4 Send to Printer and Preview/print in a class file.
                case "70000009.RPF":
                    // 70000009 and 70000010 share one routine, and the last argument is what tells
                    // them apart.
                    DrillDownReports.Rpt70000009(reportLines, ddDrillDownController, false);
                    break;

                //This split out Drill Down Back History State Custom 5 Send to Printer and Preview/print in a class file.
                case "70000010.RPF":
                    DrillDownReports.Rpt70000009(reportLines, ddDrillDownController, true);
                    break;

                //This split out Drill Down Back History Local Custom 2 Send to Printer and Preview/print in a class file.
                case "70000011.RPF":
                    DrillDownReports.Rpt70000011(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Local Custom 3 Send to Printer and Preview/print in a class file.
                case "70000012.RPF":
                    DrillDownReports.Rpt70000012(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back History Local Local Custom 4 Send to Printer and Preview/print in a class file.
                case "70000013.RPF":
                    DrillDownReports.Rpt70000013(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back History Local Local Custom 5 Send to Printer and Preview/print in a class file.
                case "70000014.RPF":
                    DrillDownReports.Rpt70000014(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back History Fringe Benefits Send to Printer and Preview/print in a class file.
                case "70000015.RPF":
                    DrillDownReports.Rpt70000015(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Workers Compensation Send to Printer and Preview/print in a class file.
                case "70000016.RPF":
                    DrillDownReports.Rpt70000016(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Employer Match 401k Send to Printer and Preview/print in a class file.
                case "70000017.RPF":
                    DrillDownReports.Rpt70000017(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History Adjusted Base for MWE Send to Printer and Preview/print in a class file.
                case "70000018.RPF":
                    DrillDownReports.Rpt70000018(reportLines,ddDrillDownController);
                    break;

                //This split out Drill Down Back History State Taxable Wage Cap Send to Printer and Preview/print in a class file.
                case "70000019.RPF":
                    DrillDownReports.Rpt70000019(reportLines, ddDrillDownController);
                    break;

                //This split out Match Mode Default Send to Printer and Preview/print in a class file.
                case "70000101.RPF":
                    CodedReports.UtilityReports.Rpt70000101(reportLines);
                    break;               

                //This split out Drill Down Back W2 Report Box Send to Printer and Preview/print in a class file.
                case "70000102.RPF":

                    DrillDownReports.Rpt70000102(connection, reportLines,ddDrillDownController);
                    break;

                case "70000103.RPF":
                    DrillDownReports.Rpt70000103(reportLines, ddDrillDownController);
                    break;
                case "70000104.RPF":
                    {
                        DrillDownReports.Rpt70000104(connection, reportLines, ddDrillDownController);
                        break;
                    }
                #region AR Back-Up
                //This split out Drill Down Back Invoice Trans-Summary Invoice No. Send to Printer and Preview/print in a class file.
                case "70000121.RPF":
                    // The two flags are false/false for 0121–0124, true/false for the credit
                    // invoice names 0125–0128, and false/true for the sequence number names
                    // 0133–0136.
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController,false,false);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Job-Sub Job Send to Printer and Preview/print in a class file.
                case "70000122.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Invoice Date Send to Printer and Preview/print in a class file.
                case "70000123.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Job-Sub Sob Send to Printer and Preview/print in a class file.
                case "70000124.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Invoice No. Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000125.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, true, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Job-Sub Job Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000126.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, true, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Invoice Date Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000127.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, true, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Job-Sub Job Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000128.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, true, false);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Invoice No. Credit Invoice By Sequence No Send to Printer and Preview/print in a class file.
                case "70000133.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, true);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Job-Sub Job Credit Invoice By Sequence No Send to Printer and Preview/print in a class file.
                case "70000134.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, true);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Invoice Date Credit Invoice By Sequence No Send to Printer and Preview/print in a class file.
                case "70000135.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, true);
                    break;

                //This split out Drill Down Back Invoice Trans-Detail Job-Sub Job Credit Invoice By Sequence No Send to Printer and Preview/print in a class file.
                case "70000136.RPF":
                    DrillDownReports.Rpt70000121(reportLines, ddDrillDownController, false, true);
                    break;

                //This split out Drill Down Back Jobs By Invoice Date-Open Invoice Transactions Send to Printer and Preview/print in a class file.
                case "70000129.RPF":
                    // The second flag is true only for the by-sequence variant, 70000130.
                    DrillDownReports.Rpt70000129(reportLines, ddDrillDownController, false,false);
                    break;

                //This split out Drill Down Back Invoice Trans-Summary Jobs By Invoice Date-Open Invoice Transactions by Seq Send to Printer and Preview/print in a class file.
                case "70000130.RPF":
                    DrillDownReports.Rpt70000129(reportLines, ddDrillDownController, false,true);
                    break;
                #endregion

                #region RetainageBackup
                //This split out Retention By Invoice Send to Printer and Preview/print in a class file.
                case "70000141.RPF":
                    DrillDownReports.Rpt70000141(reportLines, ddDrillDownController);
                    break;

                #endregion
                #region TMR Drill Downs
                //This split out T&M Rev By Invoice No. Job Detail Report Send to Printer and Preview/print in a class file.
                case "70000145.RPF":
                    DrillDownReports.Rpt70000145(reportLines, ddDrillDownController);
                    break;

                //This split out T&M Rev By Invoice No. Cost Detail Report Send to Printer and Preview/print in a class file.
                case "70000146.RPF":
                    DrillDownReports.Rpt70000146(reportLines, ddDrillDownController);
                    break;

                //This split out T&M Rev By Invoice No. Running Total Report Send to Printer and Preview/print in a class file.
                case "70000147.RPF":
                    DrillDownReports.Rpt70000147(reportLines, ddDrillDownController);
                    break;

                //This split out T&M Rev By Invoice No. Job Cost Detail Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000148.RPF":
                    DrillDownReports.Rpt70000148(reportLines, ddDrillDownController);
                    break;

                //This split out T&M Rev By Invoice No. Cost Detail Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000149.RPF":
                    DrillDownReports.Rpt70000149(reportLines, ddDrillDownController);
                    break;

                //This split out T&M Rev By Invoice No. Running Total Credit Invoice Send to Printer and Preview/print in a class file.
                case "70000150.RPF":
                    DrillDownReports.Rpt70000150(reportLines, ddDrillDownController);
                    break;
                #endregion

                //This split out Pay App Drill Down Send to Printer and Preview/print in a class file.
                case "70000151.RPF":
                    // Pay app drill-down uses false here. Credit documents go to a separate
                    // routine instead.
                    DrillDownReports.Rpt70000151(reportLines, ddDrillDownController, false);
                    break;

                //This split out Pay App Drill Down Credit Documents Send to Printer and Preview/print in a class file.
                case "70000152.RPF":
                    DrillDownReports.Rpt70000152(reportLines, ddDrillDownController);
                    break;

                case "70000153.RPF":
                    // Both 70000153 and 70000154 use the generic standard report.
                    ZalriRix.ReportManager.StandardReports.Rpt00020000(reportLines, ddDrillDownController);
                    break;

                case "70000154.RPF":
                    ZalriRix.ReportManager.StandardReports.Rpt00020000(reportLines, ddDrillDownController);
                    break;

                //This split out AR Drill Down Back Send to Printer and Preview/print in a class file.
                case "70000155.RPF":
                    DrillDownReports.Rpt7000155(reportLines,ddDrillDownController);
                    break;

                //This split out AR Drill Down Back Send to Printer and Preview/print in a class file.
                case "70000156.RPF":
                    DrillDownReports.Rpt70000156(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Customer Contact Info Send to Printer and Preview/print in a class file.
                case "70000158.RPF":
                    DrillDownReports.Rpt70000158(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Invoice Status by Sequence No. Report Send to Printer and Preview/print in a class file.
                case "70000159.RPF":
                    DrillDownReports.Rpt70000159(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Invoice Status by Sequence No. Report Send to Printer and Preview/print in a class file.
                case "70000160.RPF":
                    DrillDownReports.Rpt70000160(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Top 10 Projects for Current Year Send to Printer and Preview/print in a class file.
                case "70000161.RPF":
                    DrillDownReports.Rpt70000161(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Top 20 Projects for Current Year Send to Printer and Preview/print in a class file.
                case "70000162.RPF":
                    DrillDownReports.Rpt70000162(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Retainage by Customer Send to Printer and Preview/print in a class file.
                case "70000163.RPF":
                    DrillDownReports.Rpt70000163(reportLines, ddDrillDownController);
                    break;

                //This split out Drill Down Back Send to Printer and Preview/print in a class file.
                case "99999999.RPF":
                    // 99999999 prints notes through the standard reports and uses the connection
                    // directly.
                    ReportManager.StandardReports.PrintNotes(connection, reportLines);
                    break;

                default:
                    
                // Document e-mail mode sends the upper-cased file name along, so the e-mail
                // routine can choose its own handling.
                if (_isDocumentEmail)
                {
                    RunDocumentEmailReport(connection, reportLines, this, ddDrillDownController, ReportManager.GlobalValues.RptFnm.ToUpper());
                }
                else if (_isDocumentEmailAvaliable && !_sendToExcel && !_isEmailOrFax && !_isSendToOutlook)
                {
                    string customSql;
                    string filter;
                    string See;
                    string settingInput;
                    string rptFNM = ReportManager.GlobalValues.RptFnm.ToUpper();
                    // A name starting with "11" switches the prompt wording to "client" only. The
                    // same flag is also passed to the reminder and document queries.
                    bool first2chars = rptFNM.StartsWith("11");
                    // The prefixes are checked against the upper-cased file name. For example,
                    // "03010921.RPF" and "11011121.RPF" both count as reminder reports, and the
                    // second one also sets first2chars. None of these prefixes is a prefix of
                    // another, so a name matches at most one category.
                    bool wasReminderReport = rptFNM.StartsWith("030109") || rptFNM.StartsWith("110111");
                    bool wasLienWaiverReport = rptFNM.StartsWith("040303");
                    bool wasTandMReport = rptFNM.StartsWith("031003");
                    // "0307" is shorter than the other prefixes, so every file name from 0307xxxx
                    // onward counts as a progress billing report.
                    bool wasProgressReport = rptFNM.StartsWith("0307");
                    bool wasSubcontractReport = rptFNM.StartsWith("060601");
                    // Change order reports share the PO/subcontract query and list. The
                    // wasChangeOrderReport flag passed into that query is the only thing that
                    // tells them apart.
                    bool wasChangeOrderReport = rptFNM.StartsWith("060702");

                    // The report SQL is split into parts. Only filter and See are passed to the
                    // document queries; customSql and settingInput are not read here.
                    ZalriRix.DataAccess.JobSecurity.GetSQLParts(ReportManager.GlobalValues.RptSql, out customSql, out filter,
                        out See, out settingInput);

                    // Null means this category does not apply to the report. Every later block
                    // checks for null before touching its list.
                    List<ReminderDocumentData> reminderDocuments = null;
                    List<DocumentData> documentEmails = null;
                    List<LienWaiverDocumentData> LWDocuments = null;
                    List<TimeAndMaterialsDocumentData> TandMDocuments = null;
                    List<ProgressBillingDocumentData> ProgressDocuments = null;
                    List<POSubcontractDocumentData> SubBillingDocuments = null;


                    if (wasReminderReport)
                    {
                        //get Reminder Email Results
                        reminderDocuments = GetReminderDocumentsData(connection, first2chars, filter, See);

                        // Rows with an empty e-mail are dropped, so the prompt lists only
                        // recipients who can actually be e-mailed. A row with a null Email would
                        // throw here rather than being skipped.
                        if (reminderDocuments != null)
                            reminderDocuments = reminderDocuments.Where(x => x.Email.Length > 0).ToList();
                    }

                    if (wasLienWaiverReport)
                    {
                        //get Lien waiver Email Results
                        LWDocuments = GetLienWaiversDocumentsData(connection, filter, See);

                        if (LWDocuments != null)
                            LWDocuments = LWDocuments.Where(x => x.Email.Length > 0).ToList();
                    }

                    if (wasTandMReport)
                    {
                        //get Time and Material Invoice Email Results
                        TandMDocuments = GetTimeAndMaterialsDocumentsData(connection, filter, See);

                        if (TandMDocuments != null)
                            TandMDocuments = TandMDocuments.Where(x => x.Email.Length > 0).ToList();
                    }

                    if (wasProgressReport)
                    {
                        //get Progress Billing Email Results
                        ProgressDocuments = GetProgressBillingDocumentsData(connection, filter, See);

                        if (ProgressDocuments != null)
                            ProgressDocuments = ProgressDocuments.Where(x => x.Email.Length > 0).ToList();
                    }

                    if (wasSubcontractReport || wasChangeOrderReport)
                    {
                        //get PO-Subcontract Email Results
                        SubBillingDocuments = GetPOSubcontractDocumentsData(connection, wasChangeOrderReport, filter, See);

                        if (SubBillingDocuments != null)
                            SubBillingDocuments = SubBillingDocuments.Where(x => x.Email.Length > 0).ToList();
                    }

                    // This is the fallback for e-mail documents that fit none of the named
                    // categories. It runs only when every category flag is false.
                    if (!wasReminderReport && !wasLienWaiverReport && !wasTandMReport && !wasProgressReport && !wasSubcontractReport && !wasChangeOrderReport)
                    {
                        //get AR document Email Results, all other ar email document reports dont fit the above catagories.
                        documentEmails = GetEmailDocumentsData(connection, first2chars, filter, See);
                        if (documentEmails != null)
                            documentEmails = documentEmails.Where(x => x.Email.Length > 0).ToList();
                    }

                    // This stays empty unless one of the category blocks below finds rows with an
                    // e-mail address. The blocks assign the question with "=", not "+=". That is
                    // safe because the prefix tests are mutually exclusive: at most one list can
                    // be non-null, and the document list is fetched only when no other category
                    // matched.
                    string question = string.Empty;

                    //ar or rem
                    if (documentEmails != null && documentEmails.Count > 0)
                    {
                        // One row is kept per client and job pair, and the first row of each pair
                        // wins. For example, rows (C1,J1), (C1,J1) and (C1,J2) give two entries,
                        // which selects the plural wording.
                        List<DocumentData> distinctDocDatas = documentEmails.GroupBy(x => new { x.ClientNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "job or client has";

                        if (distinctDocDatas.Count > 1)
                            text = "jobs or clients have";

                        // With an "11" name, the wording says "client" rather than "job or
                        // client". The count rule for singular or plural still applies.
                        if (first2chars)
                        {
                            text = "client has";

                            if (distinctDocDatas.Count > 1)
                                text = "clients have";
                        }

                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";


                        foreach (DocumentData item in distinctDocDatas)
                        {
                            if (first2chars)
                                question += "Client: " + item.ClientName + "  " + item.Email + "\r\n";
                            else
                            {
                                string text2 = item.JobName;

                                // The client name is shown when it is non-empty; otherwise the job
                                // name is used. An empty client name therefore falls back to the
                                // job.
                                if (item.ClientName.Length > 0)
                                    text2 = item.ClientName;

                                question += "Job/Client:  " + text2 + "  " + item.Email + "\r\n";
                            }
                        }
                    }

                    //rem
                    if (reminderDocuments != null && reminderDocuments.Count > 0)
                    {
                        // Reminder rows are grouped by client and job in the same way as the
                        // document rows above. The first row of each pair is kept.
                        List<ReminderDocumentData> distinctDocDatas = reminderDocuments.GroupBy(x => new { x.ClientNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "job or client has";

                        if (distinctDocDatas.Count > 1)
                            text = "jobs or clients have";

                        if (first2chars)
                        {
                            text = "client has";

                            if (distinctDocDatas.Count > 1)
                                text = "clients have";
                        }

                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";

                        foreach (ReminderDocumentData item in distinctDocDatas)
                        {
                            if (first2chars)
                                question += "Client: " + item.ClientName + "  " + item.Email + "\r\n";
                            else
                            {
                                string text2 = item.JobName;

                                if (item.ClientName.Length > 0)
                                    text2 = item.ClientName;

                                question += "Job/Client:  " + text2 + "  " + item.Email + "\r\n";
                            }
                        }
                    }


                    //lw
                    if (LWDocuments != null && LWDocuments.Count > 0)
                    {
                        // Lien waiver rows are grouped by vendor and job. This means one vendor
                        // can still appear once per job at this point, which the name check below
                        // collapses.
                        List<LienWaiverDocumentData> distinctDocDatas = LWDocuments.GroupBy(x => new { x.VendorNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "vendor has";

                        if (distinctDocDatas.Count > 1)
                            text = "vendors have";


                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";

                        //to remove vendors that got duplicated in the list due to not multi job settings.
                        List<string> vendorNames = new List<string>();
                        foreach (LienWaiverDocumentData item in distinctDocDatas)
                        {
                            // Each vendor name is listed only once, even when it appears under
                            // several jobs. The e-mail shown is the one from the first row kept
                            // for that name.
                            if (!vendorNames.Contains(item.Name))
                            {
                                question += "Vendor:  " + item.Name + "  " + item.Email + "\r\n";
                                vendorNames.Add(item.Name);
                            }
                        }
                    }

                    //T and M
                    if (TandMDocuments != null && TandMDocuments.Count > 0)
                    {
                        // Time and materials rows always use the job-or-client wording. The "11"
                        // client-only override is not applied here.
                        List<TimeAndMaterialsDocumentData> distinctDocDatas = TandMDocuments.GroupBy(x => new { x.ClientNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "job or client has";

                        if (distinctDocDatas.Count > 1)
                            text = "jobs or clients have";

                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";


                        foreach (TimeAndMaterialsDocumentData item in distinctDocDatas)
                        {
                            string text2 = item.JobName;

                            if (item.ClientName.Length > 0)
                                text2 = item.ClientName;

                            question += "Job/Client:  " + text2 + "  " + item.Email + "\r\n";

                        }
                    }

                    //pb
                    if (ProgressDocuments != null && ProgressDocuments.Count > 0)
                    {
                        // Progress billing rows are grouped by client and job. Like time and
                        // materials, they always use the job-or-client wording.
                        List<ProgressBillingDocumentData> distinctDocDatas = ProgressDocuments.GroupBy(x => new { x.ClientNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "job or client has";

                        if (distinctDocDatas.Count > 1)
                            text = "jobs or clients have";

                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";


                        foreach (ProgressBillingDocumentData item in distinctDocDatas)
                        {
                            string text2 = item.JobName;

                            if (item.ClientName.Length > 0)
                                text2 = item.ClientName;

                            question += "Job/Client:  " + text2 + "  " + item.Email + "\r\n";
                        }
                    }

                    //sub
                    if (SubBillingDocuments != null && SubBillingDocuments.Count > 0)
                    {
                        // PO and subcontract rows, including change orders, are grouped by vendor
                        // and job. The vendor names are then reduced to one entry each below.
                        List<POSubcontractDocumentData> distinctDocDatas = SubBillingDocuments.GroupBy(x => new { x.VendorNumber, x.JobNumber }).Select(x => x.First()).ToList();
                        string text = "vendor has";

                        if (distinctDocDatas.Count > 1)
                            text = "vendors have";


                        question = "The following " + text + " a 'Primary Email' which indicates that this document should be emailed:\r\n\r\n";

                        //to remove vendors that got duplicated in the list due to not multi job settings.
                        List<string> vendorNames = new List<string>();

                        foreach (POSubcontractDocumentData item in distinctDocDatas)
                        {
                            // This is the same duplicate-vendor rule as for lien waivers. The
                            // first row kept for a vendor name decides which e-mail is shown.
                            if (!vendorNames.Contains(item.Name))
                            {
                                question += "Vendor:  " + item.Name + "  " + item.Email + "\r\n";
                                vendorNames.Add(item.Name);
                            }
                        }
                    }



                    // An empty question means no fetched row had a non-empty e-mail in any
                    // category. In that case the report prints without a prompt.
                    if (question.Length > 0)
                    {
                        // The question is phrased so that Yes keeps printing. Button1 (Yes) is the
                        // default button, so pressing Enter prints anyway.
                        question += "\r\nDo you want to print this document anyway?";
                        // The scrollable message box is disposed when this block ends, including
                        // on the cancel path that returns.
                        using (ZalriRix.Messaging.ScrollableMessage sMmsgbox = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                        {
                            DialogResult result = sMmsgbox.Show(question, ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Information, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.YesNo, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Button1, true);

                            // Only an explicit No cancels printing. Yes, or any other result,
                            // falls through to the generic report run below.
                            if (result == DialogResult.No)
                            {
                                GlobalConstants.NoVarVal = 0;
                                GlobalConstants.NoPrnRvw = 0;
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                // Returning here skips the reset after the switch, so both flags
                                // are cleared just above. The stop light is set to red so that the
                                // surrounding print code sees the job as cancelled.
                                return;
                            }
                        }
                    }

                    
                        // Both the Yes answer and the case with no prompt print through the
                        // generic standard report.
                        ReportManager.StandardReports.Rpt00020000(reportLines, ddDrillDownController);
                    
                        break;

                }
                else
                {
                    ReportManager.StandardReports.Rpt00020000(reportLines, ddDrillDownController);

                    break;
                }
                // This ends the document-e-mail path, which does not break on its own. The other
                // two paths break before reaching here.
                break;
            }

            // Every path that leaves the switch clears both flags. Cases that set them to -1
            // therefore affect only the report dispatched in this call.
            GlobalConstants.NoVarVal = 0;
            GlobalConstants.NoPrnRvw = 0;
        }
    }

}
