/*
 * Builds one sales-tax report from service invoices and accounts-receivable invoices. Two queries
 * are filtered by the screen's selection and feed a single list of CombinedSalesTax records. Each
 * record carries a district rate, cached per district, and the per-entity TaxDetail rows read by
 * one follow-up query per invoice. The list is printed grouped by tax district: the district
 * heading comes first, then entity rate lines, then invoice rows when RptCk1 is 1, then district
 * subtotals and grand totals. A summary by tax entity and rate follows. Output accumulates in
 * detailRows, the line count in crtLnrCount is passed by ref to every row writer, and
 * PrintingStopLight can stop the run between rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using eRowType = ZalriRix.ReportManager.PageObject.eRowType;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ServiceReports
    {
        /// <summary>
        /// RptLns holds the layout lines by index: 1 district heading, 2 invoice row, 3 and 5
        /// separators, 4 subtotal, 6 grand total, 7 blank, 8 entity row, 9 to 12 summary headings.
        /// The method ends in one of three ways: it finishes through Rpt_End_Rpt, it returns early
        /// with PrintingStopLight red, or it throws.
        /// </summary>
        public static void Rpt11011041(string[] RptLns, Controller drillDownController) {
            String str_SQL_Statement = "";
            String str_Field_Calculations = "";
            String str_Where_Field = "";
            String str_Screen_Where = "";
            String str_Data_Fields = "";
            // str_Field_Names is overwritten by every ReadData call, including the per-invoice
            // detail queries, so it only describes the most recent query.
            String str_Field_Names = "";

            int int_Row_Height = 0;
            String str_Curr_Page = "";
            String str_Rpt_Ns1 = "";
            String str_Rpt_Ns2 = "";
            int rowCount = 0;
            // Running line count that every Rpt_Usg_Str and Rpt_Wid_Orp call updates by ref; it
            // starts from the count taken from the header below, not from zero.
            int crtLnrCount = 0;
            String detailRows = String.Empty;

            // Stored in the class-level field so the CodedReportMiracleWorker calls below can
            // attach drill-down targets to the rows they are given.
            mDrillDownController = drillDownController;

            try {
                // One connection serves every query and rate lookup in the run, including the
                // per-invoice detail queries, and the using block disposes it on early return and
                // on exceptions as well.
                using (NorveTor.SQL.Connection dbConnectionSched = DatabaseConnection.singleton.Database.CreateConnection()) {

                    // *** Reset variables
                    detailRows = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // The header is walked through a working copy because Str_Nxt_Str shortens
                    // str_Rpt_Ns2 through ref, while detailRows keeps the full header as the start
                    // of the output.
                    str_Rpt_Ns2 = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    while (str_Rpt_Ns2.Length > 0) {
                        // Each pass takes a tab-separated piece of the current header line and
                        // adds its numeric value to crtLnrCount, then moves past the line end
                        // (CrtLnf) into str_Curr_Page; the loop ends when the copy is used up.
                        crtLnrCount = (int)(crtLnrCount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref str_Rpt_Ns2, "\t")));
                        str_Curr_Page = MBString.Str_Nxt_Str(2, ref str_Rpt_Ns2, GlobalValues.CrtLnf);
                    }

                    // ************************************************** SERVICE
                    // *** Taxes
                    str_SQL_Statement = @"Select taxdst.recnum,taxdst.dstnme,taxdst.entty1,taxdst.entty2,taxdst.entty3,taxdst.entty4,taxdst.entty5,srvinv.recnum,srvinv.invnum,srvinv.invdte,reccln.clnnme,srvinv.nontax,srvinv.taxabl,srvinv.slstax,srvinv.taxdst,reccln.recnum " +
                        "From srvinv,taxdst,reccln,srvinv " +
                        "inner join reccln on srvinv.clnnum = reccln.recnum," +
                        "srvinv " +
                        "inner join taxdst on srvinv.taxdst = taxdst.recnum  ";
                    // Slots 1 to 4 of DataField1 and DataField2 tell Rpt_Whr_Rpt which invoice
                    // columns the screen's date, district, period and status selections apply to.
                    // They must be set before that call, and the receivables pass overwrites the
                    // same slots.
                    ReportObjects.DataField1[1] = "srvinv.invdte";
                    ReportObjects.DataField2[1] = "srvinv.invdte";
                    ReportObjects.DataField1[2] = "srvinv.taxdst";
                    ReportObjects.DataField2[2] = "srvinv.taxdst";
                    ReportObjects.DataField1[3] = "srvinv.actper";
                    ReportObjects.DataField2[3] = "srvinv.actper";
                    ReportObjects.DataField1[4] = "srvinv.status";
                    // Builds the filter into str_Where_Field, which is appended after the joins
                    // together with an order on district and invoice record.
                    ReportUtilities.Rpt_Whr_Rpt(dbConnectionSched, "srvinv.invdte,srvinv.taxdst,srvinv.actper,srvinv.status", ref str_Where_Field, true);
                    str_SQL_Statement += "Where " + str_Where_Field + " Order By srvinv.taxdst, srvinv.recnum";

                    // str_Data_Fields goes only to Rpt_Chk_Scr below, not to the query. It lists
                    // the columns of both invoice sources, the entity table and both detail
                    // tables, and the screen's calculation and where fields are appended to it.
                    str_Data_Fields = "taxdst.recnum,taxdst.dstnme,taxdst.entty1,taxdst.entty2,taxdst.entty3,taxdst.entty4,taxdst.entty5,srvinv.recnum,srvinv.invnum,srvinv.invdte,reccln.clnnme,srvinv.nontax,srvinv.taxabl,srvinv.slstax,srvinv.taxdst,reccln.recnum";
                    str_Data_Fields += ",taxent.taxrt1, taxent.entnme";
                    str_Data_Fields += ",artxdt.taxent,artxdt.sbjtax,artxdt.taxrte,artxdt.taxamt";
                    str_Data_Fields += ",srtxdt.taxent,srtxdt.sbjtax,srtxdt.taxrte,srtxdt.taxamt";

                    // *** Get Sales Tax for each tax district
                    str_Field_Calculations = StandardReports.Rpt_Fld_Clc();
                    str_Screen_Where = StandardReports.Rpt_Whr_Fld();
                    str_Data_Fields = str_Data_Fields + str_Field_Calculations + str_Screen_Where;
                    // A result of -1 ends the run before any data is read, with the stop light set
                    // red so the caller sees an aborted print.
                    if (StandardReports.Rpt_Chk_Scr(ref str_Data_Fields) == -1) {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The query text is sent as built; str_Field_Names receives the returned
                    // column names, and their comma count (plus one) sizes serviceFlds below.
                    RowData readResult = dbConnectionSched.ReadData(str_SQL_Statement, false, out str_Field_Names, false, false);
                    List<string> service_taxes = readResult.GetFieldData();
                    rowCount = service_taxes.Count;

                    // *** initialize array to store report data
                    int count = MBString.Str_Ins_Cnt(str_Field_Names, ",") + 1;
                    // Row fields are read by their position in the Select list, counting from 1,
                    // which is why the array has one slot beyond the column count.
                    String[] serviceFlds = new String[count + 1];

                    // *** tax collection
                    List<CombinedSalesTax> grabCollection = new List<CombinedSalesTax>();
                    // Caches the summed entity rate per district so the five taxent lookups run
                    // once per district across both invoice sources. A district of 0 or less is
                    // stored with rate 0 and no lookups.
                    Dictionary<int, decimal> taxDistrictRate = new Dictionary<int, decimal>();

                    foreach (string serviceTax in service_taxes) {
                        // *** Get row data
                        serviceFlds = MBString.ConvertToStringArray(serviceTax);

                        // *** Keep from locking up the program
                        System.Windows.Forms.Application.DoEvents();
                        // *** Are we supposed to abort
                        if (PrintingStopLight.IsRed) {
                            // Returning here leaves the report unfinished: Rpt_End_Rpt is not
                            // reached and nothing is thrown.
                            return;
                        }

                        decimal totTaxRate = 0;
                        // Positions follow the Select list: [2] district name, [3] to [7] the five
                        // entity columns, [8] invoice record, [9] invoice number, [10] date, [11]
                        // client name, [12] to [14] non-taxable, taxable and sales tax, [15] the
                        // invoice's district, [16] client record.
                        int taxDist = (int)MBString.Str_Num_Val(serviceFlds[15]);
                        if (!taxDistrictRate.ContainsKey(taxDist)) {
                            if (taxDist > 0) {
                                // Adds taxrt1 of each entity in the district. For example,
                                // entities at 6.0, 1.5 and 0.5, with the other two columns
                                // contributing 0, cache 8.0 for the district.
                                for (int t = 3; t <= 7; t++) {
                                    totTaxRate = totTaxRate + MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(dbConnectionSched, "taxent", "taxrt1", MBString.Str_Num_Val(serviceFlds[t]).ToString(), "recnum"));
                                }
                            }
                            taxDistrictRate.Add(taxDist, totTaxRate);
                        }


                        decimal foundPreviousTotal = 0;
                        List<TaxDetail> taxDetails = new List<TaxDetail>();
                        // The key was ensured just above, so this lookup always succeeds and
                        // yields the cached district rate, which is passed into the
                        // CombinedSalesTax below.
                        if (taxDistrictRate.TryGetValue(taxDist, out foundPreviousTotal)) {
                            if (taxDist > 0) {
                                // One query per invoice reads its service tax detail rows joined
                                // to the entity name. clientTaxData then holds [1] entity, [2]
                                // entity name, [3] subject amount, [4] rate and [5] tax amount.
                                String clientTxSQLStatement = "Select srtxdt.taxent,taxent.entnme,srtxdt.sbjtax,srtxdt.taxrte,srtxdt.taxamt " +
                                                        "From srtxdt,taxent,srtxdt " +
                                                        "inner join taxent on srtxdt.taxent = taxent.recnum " +
                                                        "where srtxdt.recnum = " + MBString.Str_Num_Val(serviceFlds[8]).ToString() + " Order By srtxdt.recnum";
                                RowData clientTaxExecuteReader = dbConnectionSched.ReadData(clientTxSQLStatement, false, out str_Field_Names, false, false);
                                List<string> clientTaxes = clientTaxExecuteReader.GetFieldData();
                                String[] clientTaxData = new String[6];
                                foreach (string clientTax in clientTaxes) {
                                    // *** Get row data
                                    clientTaxData = MBString.ConvertToStringArray(clientTax);
                                    // The trailing true marks the detail as from a service
                                    // invoice; the summary later pairs this flag with the invoice
                                    // record to find the invoice again.
                                    TaxDetail detail = new TaxDetail(
                                        taxDist,
                                        MBString.Str_Num_Val(serviceFlds[8]),
                                        (int)MBString.Str_Num_Val(clientTaxData[1]),
                                        clientTaxData[2],
                                        MBString.Str_Num_Val(clientTaxData[3]),
                                        MBString.Str_Num_Val(clientTaxData[4]),
                                        MBString.Str_Num_Val(clientTaxData[5]),
                                        true
                                        );
                                    taxDetails.Add(detail);
                                }
                            }
                        }
                        // Service rows fill the client slots (name from [11], number from [16])
                        // and put empty and zero in the job slots. The receivables pass does the
                        // reverse, and the printing code chooses client or job by IsServiceRecord.
                        CombinedSalesTax ct = new CombinedSalesTax(taxDist, serviceFlds[2], foundPreviousTotal, true, MBString.Str_Num_Val(serviceFlds[8]), String.Empty, serviceFlds[11], decimal.Zero, MBString.Str_Num_Val(serviceFlds[16]), serviceFlds[9], serviceFlds[10], MBString.Str_Num_Val(serviceFlds[12]), MBString.Str_Num_Val(serviceFlds[13]), MBString.Str_Num_Val(serviceFlds[14]), taxDetails);
                        grabCollection.Add(ct);
                    }

                    // ************************************************** ACCOUNTS RECEIVABLE
                    // *** Taxes
                    str_SQL_Statement = @"Select taxdst.recnum,taxdst.dstnme,taxdst.entty1,taxdst.entty2,taxdst.entty3,taxdst.entty4,taxdst.entty5,acrinv.recnum,acrinv.invnum,acrinv.invdte,actrec.jobnme,acrinv.nontax,acrinv.taxabl,acrinv.slstax,acrinv.taxdst,actrec.recnum " +
                        "From acrinv,taxdst,actrec,acrinv " +
                        "inner join actrec on acrinv.jobnum = actrec.recnum," +
                        "acrinv " +
                        "inner join taxdst on acrinv.taxdst = taxdst.recnum  ";
                    // The same DataField slots now point at acrinv columns, so the screen's
                    // selection is rebuilt for this source instead of being combined with the
                    // service filter.
                    ReportObjects.DataField1[1] = "acrinv.invdte";
                    ReportObjects.DataField2[1] = "acrinv.invdte";
                    ReportObjects.DataField1[2] = "acrinv.taxdst";
                    ReportObjects.DataField2[2] = "acrinv.taxdst";
                    ReportObjects.DataField1[3] = "acrinv.actper";
                    ReportObjects.DataField2[3] = "acrinv.actper";
                    ReportObjects.DataField1[4] = "acrinv.status";
                    ReportUtilities.Rpt_Whr_Rpt(dbConnectionSched, "acrinv.invdte,acrinv.taxdst,acrinv.actper,acrinv.status", ref str_Where_Field, true);
                    // Ordered only by district; order within a district comes later from sorting
                    // the combined list by invoice record.
                    str_SQL_Statement += "Where " + str_Where_Field + " Order By acrinv.taxdst";

                    RowData readServicesResult = dbConnectionSched.ReadData(str_SQL_Statement, false, out str_Field_Names, false, false);
                    List<string> receivables = readServicesResult.GetFieldData();
                    // rowCount adds both sources, so the report goes on when either query returns
                    // rows.
                    rowCount += receivables.Count;

                    // *** initialize array to store report data
                    count = MBString.Str_Ins_Cnt(str_Field_Names, ",") + 1;
                    String[] receivableFlds = new String[count + 1];

                    // *** No records were found
                    if (rowCount == 0) {
                        // Both queries were empty. The stop light is set, and
                        // NoRecordsFoundException passes through its own catch below, which logs
                        // it and rethrows it.
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    foreach (string receivable in receivables) {
                        // *** Get row data
                        receivableFlds = MBString.ConvertToStringArray(receivable);

                        // *** Keep from locking up the program
                        System.Windows.Forms.Application.DoEvents();
                        // *** Are we supposed to abort
                        if (PrintingStopLight.IsRed)
                            return;

                        decimal totTaxRate = 0;
                        // Same positions as the service row, except that [11] is the job name and
                        // [16] the job record.
                        int taxDist = (int)MBString.Str_Num_Val(receivableFlds[15]);

                        #region ***** Sum the tax rate from all of the tax entities
                        // Districts already seen in the service pass reuse their cached rate here,
                        // so each district's rate is looked up only once.
                        if (!taxDistrictRate.ContainsKey(taxDist)) {
                            if (taxDist > 0) {
                                for (int t = 3; t <= 7; t++) {
                                    totTaxRate = totTaxRate + MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(dbConnectionSched, "taxent", "taxrt1", MBString.Str_Num_Val(receivableFlds[t]).ToString(), "recnum"));
                                }
                            }
                            taxDistrictRate.Add(taxDist, totTaxRate);
                        }
                        #endregion

                        decimal foundPreviousTotal = 0;
                        List<TaxDetail> taxDetails = new List<TaxDetail>();
                        if (taxDistrictRate.TryGetValue(taxDist, out foundPreviousTotal)) {
                            if (taxDist > 0) {
                                #region ******* Get each tax entity rent
                                // Unlike the service detail query, this one keeps only rows with
                                // taxent > 0. Each detail is flagged false as a receivable detail.
                                String clientTxSQLStatement = "Select artxdt.taxent,taxent.entnme,artxdt.sbjtax,artxdt.taxrte,artxdt.taxamt " +
                                                        "From artxdt,taxent,artxdt " +
                                                        "inner join taxent on artxdt.taxent = taxent.recnum " +
                                                        "where artxdt.recnum = " + MBString.Str_Num_Val(receivableFlds[8]).ToString() + " And artxdt.taxent > 0 Order By artxdt.recnum";
                                RowData clientTaxExecuteReader = dbConnectionSched.ReadData(clientTxSQLStatement, false, out str_Field_Names, false, false);
                                List<string> clientTaxes = clientTaxExecuteReader.GetFieldData();
                                String[] clientTaxData = new String[6];
                                foreach (string clientTax in clientTaxes) {
                                    // *** Get row data
                                    clientTaxData = MBString.ConvertToStringArray(clientTax);
                                    TaxDetail detail = new TaxDetail(
                                        taxDist,
                                        MBString.Str_Num_Val(receivableFlds[8]),
                                        (int)MBString.Str_Num_Val(clientTaxData[1]),
                                        clientTaxData[2],
                                        MBString.Str_Num_Val(clientTaxData[3]),
                                        MBString.Str_Num_Val(clientTaxData[4]),
                                        MBString.Str_Num_Val(clientTaxData[5]),
                                        false
                                        );
                                    taxDetails.Add(detail);
                                }
                                #endregion
                            }
                        }
                        // Receivable counterpart of the service record: job name and number are
                        // filled, and the client slots get empty and zero.
                        CombinedSalesTax tx = new CombinedSalesTax(taxDist, receivableFlds[2], foundPreviousTotal, false, MBString.Str_Num_Val(receivableFlds[8]), receivableFlds[11], String.Empty, MBString.Str_Num_Val(receivableFlds[16]), decimal.Zero, receivableFlds[9], receivableFlds[10], MBString.Str_Num_Val(receivableFlds[12]), MBString.Str_Num_Val(receivableFlds[13]), MBString.Str_Num_Val(receivableFlds[14]), taxDetails);
                        grabCollection.Add(tx);
                    }

                    // *** Get Sales Tax for each tax district
                    String[] RptFlds = new String[10];
                    // Sorting by district and then invoice record merges both sources into one
                    // sequence. GroupBy keeps the order in which keys first appear, so districts
                    // print in ascending number and each district's invoices print by record
                    // number.
                    List<CombinedSalesTax> groupedCollection = grabCollection.OrderBy(c => c.TaxDistrict).ThenBy(x=>x.InvoiceRecordNumber).ToList();
                    var groupingByDistrict = groupedCollection.GroupBy(u => u.TaxDistrict);

                    // *** Sales Tax totals
                    var computedGrandTotals = new decimal[4];

                    // *** Add 2 blank lines
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);

                    // *** Taxing entities
                    foreach (var gt in groupingByDistrict) {
                        // isNewTaxDistrict lets the heading and the entity-rate block print only
                        // for the first invoice of each district; later invoices print only their
                        // own rows and add to the totals.
                        bool isNewTaxDistrict = false;
                        // *** Store sales tax subtotals
                        var computedSubTotals = new decimal[4];
                        // *** District Total Printing
                        foreach (CombinedSalesTax c in gt) {
                            if (!isNewTaxDistrict) {
                                if (GlobalValues.RptCk1 == 1) {
                                    ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "1,2", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                                }
                                // *** Tax district tax entries
                                // *** Include the district number and name and tax rate
                                if (c.TaxDistrict > 0) {
                                    // The heading shows number, name and the cached summed rate. A
                                    // district of 0 or less prints as "0 - None" with no rate and
                                    // gets no drill-down target.
                                    RptFlds[1] = c.TaxDistrict.ToString() + " - " + c.DistrictName;
                                    RptFlds[2] = MBString.Str_Fmt_Num(c.TaxRate);
                                }
                                else {
                                    RptFlds[1] = "0 - None";
                                    RptFlds[2] = String.Empty;
                                }
                                ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "taxdst*dstnme,taxdst*taxrte", RptLns[1], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr, eRowType.cTaxDistrictName);
                                // *** Add the bottom detail rows
                                if (c.TaxDistrict > 0) {
                                    // The heading row just written is passed through
                                    // GetBottomDetailRows, which also fills int_Row_Height, and
                                    // then to CodedReportMiracleWorker keyed on taxdst.recnum.
                                    str_Rpt_Ns1 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, detailRows, ref int_Row_Height);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], str_Rpt_Ns1, mDrillDownController, ref int_Row_Height, "taxdst.recnum", "taxdst*dstnme", "", "", false);
                                }
                                isNewTaxDistrict = true;

                                int dist = c.TaxDistrict;
                                if (dist > 0) {
                                    // Collects tax details from every invoice of this district,
                                    // across both sources, ordered by entity and rate.
                                    var taxEntities = groupedCollection.Where(a => a.TaxDistrict == dist).SelectMany(a => a.TaxDetails).OrderBy(a => a.TaxEntity).ThenBy(a => a.TaxRate);

                                    if (taxEntities != null) {
                                        var onlyTaxes = taxEntities.ToList();
                                        // ********* totals and taxable and sales tax
                                        decimal[] computedTaxTotals = new decimal[3];
                                        var groupingTaxEntities = onlyTaxes.GroupBy(x => x.TaxEntity);

                                        decimal rate;
                                        // Each entity group is sorted by rate, so equal rates are
                                        // next to each other. previousTotal starts at -1 so that
                                        // only one row prints per distinct rate. Example: entity
                                        // 12 with details at 2.0, 2.0 and 2.5 prints a 2.0 row
                                        // summing the first two and a 2.5 row for the third.
                                        foreach (var gp in groupingTaxEntities) {
                                            rate = 0;
                                            decimal previousTotal = -1;
                                            // ********* Tax Entity Totals
                                            foreach (var te in gp) {
                                                // *** Include the tax entity number and name
                                                RptFlds[1] = te.TaxEntity.ToString() + " - " + te.EntityName;
                                                #region **** Sum the tax rate from all of the tax entities
                                                rate = te.TaxRate;
                                                if (rate != previousTotal) {
                                                    // *** Include the tax rate
                                                    RptFlds[2] = MBString.Str_Fmt_Num(rate);

                                                    #region **** Tax entity taxable and sales tax
                                                    // Sums over the whole entity group rather than only
                                                    // the rows seen so far, so the row carries the
                                                    // district's full taxable and tax amounts for this
                                                    // entity and rate.
                                                    decimal taxableAmount = gp.Where(x => x.TaxEntity == te.TaxEntity && x.TaxRate == rate).Select(x => x.SubjectTax).Sum();
                                                    // *** Include the tax entity taxable amount
                                                    RptFlds[3] = MBString.Str_Fmt_Num(taxableAmount);

                                                    decimal salesTaxAmount = gp.Where(x => x.TaxEntity == te.TaxEntity && x.TaxRate == rate).Select(x => x.TaxAmount).Sum();
                                                    // *** Include the tax entity sales tax amount
                                                    RptFlds[4] = MBString.Str_Fmt_Num(salesTaxAmount);

                                                    // *** Tax entity detail rows
                                                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "taxent*entnme,taxent*taxrte,taxent*taxabl,taxent*slstax", RptLns[8], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                                                    previousTotal = rate;
                                                    #endregion
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                            }

                            #region ****** invoices
                            // Invoice rows print only when RptCk1 is 1; the subtotals and grand
                            // totals below are gathered either way.
                            if (GlobalValues.RptCk1 == 1) {
                                // *** Include the invoice number
                                RptFlds[1] = c.InvoiceRecordNumber.ToString();
                                // *** Include the invoice number
                                RptFlds[2] = c.InvoiceNumber;
                                // *** Include the invoice date
                                RptFlds[3] = c.InvoiceDate;
                                // *** Include the client number and name
                                if (c.IsServiceRecord) {
                                    // Service invoices show the client; receivable invoices fall
                                    // to the else branch and show the job number and name.
                                    RptFlds[4] = c.ClientNumber.ToString() + " - " + c.ClientName;
                                }
                                else {
                                    RptFlds[4] = c.JobNumber.ToString() + " - " + c.JobName;
                                }
                                // *** Include the invoice non taxable amount
                                RptFlds[5] = MBString.Str_Fmt_Num(c.NonTaxable).ToString();
                                // *** Include the invoice taxable amount
                                RptFlds[6] = MBString.Str_Fmt_Num(c.Taxable).ToString();
                                // *** Include the invoice sales tax amount
                                RptFlds[7] = MBString.Str_Fmt_Num(c.SalesTax).ToString();

                                // *** Invoice detail rows
                                ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "srvinv*recnum,srvinv*invnum,srvinv*invdte,srvinv*clnnme,srvinv*nontax,srvinv*taxabl,srvinv*slstax", RptLns[2], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);

                                // *** Add the bottom detail rows
                                str_Rpt_Ns1 = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, detailRows, ref int_Row_Height);
                                // Drill-down keys follow the source tables: service invoice and
                                // client, or receivable invoice and job. The display field names
                                // stay the srvinv ones for both.
                                if (c.IsServiceRecord) {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], str_Rpt_Ns1, mDrillDownController, ref int_Row_Height, "srvinv.recnum,reccln.recnum", "srvinv*recnum,srvinv*clnnme", "", "", true);
                                }
                                else {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], str_Rpt_Ns1, mDrillDownController, ref int_Row_Height, "acrinv.recnum,actrec.recnum", "srvinv*recnum,srvinv*clnnme", "", "", true);
                                }
                            }
                            #endregion
                            // Index 0 of the total arrays is unused, so slots 1 to 3 match
                            // RptFlds[1] to [3]: non-taxable, taxable, sales tax. Subtotals
                            // restart with each district, while grand totals run across all
                            // districts.
                            computedSubTotals[1] = computedSubTotals[1] + c.NonTaxable;
                            computedSubTotals[2] = computedSubTotals[2] + c.Taxable;
                            computedSubTotals[3] = computedSubTotals[3] + c.SalesTax;

                            computedGrandTotals[1] = computedGrandTotals[1] + c.NonTaxable;
                            computedGrandTotals[2] = computedGrandTotals[2] + c.Taxable;
                            computedGrandTotals[3] = computedGrandTotals[3] + c.SalesTax;
                        }
                        // *** Add row separator
                        if (GlobalValues.RptCk1 == 1) {
                            // The separator lines print only when invoice rows were printed, so
                            // the condensed report goes straight from the entity lines to the
                            // subtotal.
                            ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "3,4", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                            ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[3], serviceFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        }

                        // *** Sales Tax subtotals
                        RptFlds[1] = MBString.Str_Fmt_Num(computedSubTotals[1]);
                        RptFlds[2] = MBString.Str_Fmt_Num(computedSubTotals[2]);
                        RptFlds[3] = MBString.Str_Fmt_Num(computedSubTotals[3]);
                        // The subtotal row is tagged cTaxDistrictTotal, just as the heading is
                        // tagged cTaxDistrictName and the grand total cGrandTotal; Rpt_Usg_Str
                        // receives the tag with the row.
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "srvinv*nontax,srvinv*taxabl,srvinv*slstax", RptLns[4], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr, eRowType.cTaxDistrictTotal);

                        // *** Add a blank line
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    }

                    // *** Create page and row headings
                    ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "5,6", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                    // Grand totals use the same slot order as the district subtotals and are
                    // written once, after every district.
                    RptFlds[1] = MBString.Str_Fmt_Num(computedGrandTotals[1]);
                    RptFlds[2] = MBString.Str_Fmt_Num(computedGrandTotals[2]);
                    RptFlds[3] = MBString.Str_Fmt_Num(computedGrandTotals[3]);
                    // *** Add row separator
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[5], serviceFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    // *** Grand total totals
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "srvinv*nontax,srvinv*taxabl,srvinv*slstax", RptLns[6], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr, eRowType.cGrandTotal);

                    // ********* NEW TABLES
                    #region *** For the report summary
                    var octAPI = grabCollection.SelectMany(a => a.TaxDetails).OrderBy(a => a.TaxEntity).ThenBy(a=>a.TaxRate).ThenBy(a=>a.InvoiceRecordNumber);

                    // *** Add 2 blank line
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    // Two blank rows set the summary apart from the grand total; its source,
                    // octAPI, holds every detail from both sources sorted by entity, rate and
                    // invoice record.
                    ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);

                    // *** Tax entities rates
                    if (GlobalValues.RptCk1 == 1) {
                        ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "9,11,12", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[9], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[11], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[12], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    }
                    else {
                        ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "9,10", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[9], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, string.Empty, RptLns[10], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                    }

                    decimal tempTotal;
                    int tempEntity;
                    int lastTempEntity = 0;
                    // tempTotal and lastTempTotal hold tax rates, not totals; the last pair
                    // carries the entity and rate of the next detail so it can be compared with
                    // the current batch.
                    decimal lastTempTotal = decimal.MinusOne;
                    decimal[] computedTaxTotals2 = new decimal[3];
                    // ********* Tax Listing
                    var taxes = octAPI.ToArray();
                    int tIndex = 0;
                    bool isGettingStarted = false;
                    while (tIndex < taxes.Length) {
                        // determines the total taxable amount and total tax amount for each entity
                        tempEntity = taxes[tIndex].TaxEntity;
                        tempTotal = taxes[tIndex].TaxRate;

                        //*** start a new batch
                        lastTempEntity = tempEntity;
                        lastTempTotal = tempTotal;

                        // The inner loop consumes details while the peeked entity and rate still
                        // match the batch's first detail.
                        while (tIndex < taxes.Length && lastTempEntity == tempEntity && lastTempTotal == tempTotal) {
                            var tax = taxes[tIndex];
                            // isGettingStarted is false only at the start of a batch, so each
                            // batch opens with one entity row showing the rate and blank amounts,
                            // and its totals restart there.
                            if (!isGettingStarted) {
                                // *** Include the tax entity number and name
                                RptFlds[1] = tempEntity.ToString() + " - " + tax.EntityName;
                                RptFlds[2] = MBString.Str_Fmt_Num(tempTotal);
                                RptFlds[3] = String.Empty;
                                RptFlds[4] = String.Empty;
                                // *** Taxing entities
                                ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "taxent*entnme,taxent*taxrte,taxent*taxabl,taxent*slstax", RptLns[8], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                                isGettingStarted = true;
                                computedTaxTotals2 = new decimal[3];
                            }

                            if (GlobalValues.RptCk1 == 1) {
                                RptFlds[1] = tax.InvoiceRecordNumber.ToString();
                                // The invoice is looked up by record number and source flag
                                // together, so a service invoice and a receivable invoice with the
                                // same record number are kept apart; the first match supplies
                                // number, date, and client or job.
                                var result = groupedCollection.Where(x => x.InvoiceRecordNumber == tax.InvoiceRecordNumber && x.IsServiceRecord == tax.IsServiceRecord).FirstOrDefault();
                                if (result != null) {
                                    RptFlds[2] = result.InvoiceNumber;
                                    RptFlds[3] = result.InvoiceDate;
                                    if (tax.IsServiceRecord) {
                                        RptFlds[4] = result.ClientNumber.ToString() + " - " + result.ClientName;
                                    }
                                    else {
                                        RptFlds[4] = result.JobNumber.ToString() + " - " + result.JobName;
                                    }
                                }
                                // Non-taxable is left blank; the taxable and tax columns show only
                                // this entity's share of the invoice.
                                RptFlds[5] = String.Empty;
                                RptFlds[6] = MBString.Str_Fmt_Num(tax.SubjectTax).ToString();
                                RptFlds[7] = MBString.Str_Fmt_Num(tax.TaxAmount).ToString();

                                // *** Invoice detail rows
                                ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "srvinv*recnum,srvinv*invnum,srvinv*invdte,srvinv*clnnme,srvinv*nontax,srvinv*taxabl,srvinv*slstax", RptLns[2], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);

                                // *** Add the bottom detail rows
                                str_Rpt_Ns1 = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, detailRows, ref int_Row_Height);
                                if (tax.IsServiceRecord) {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], str_Rpt_Ns1, mDrillDownController, ref int_Row_Height, "srvinv.recnum,reccln.recnum", "srvinv*recnum,srvinv*clnnme", "", "", true);
                                }
                                else {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], str_Rpt_Ns1, mDrillDownController, ref int_Row_Height, "acrinv.recnum,actrec.recnum", "srvinv*recnum,srvinv*clnnme", "", "", true);
                                }
                            }

                            // Batch totals: slot 1 sums subject amounts and slot 2 sums tax
                            // amounts for this entity and rate.
                            computedTaxTotals2[1] = computedTaxTotals2[1] + tax.SubjectTax;
                            computedTaxTotals2[2] = computedTaxTotals2[2] + tax.TaxAmount;
                            tIndex++;
                            // Peeks at the next detail so the inner loop stops when entity or rate
                            // changes. Past the end, tIndex fails the loop test, and -1 is stored
                            // in both values.
                            if (tIndex < taxes.Length) {
                                lastTempEntity = taxes[tIndex].TaxEntity;
                                lastTempTotal = taxes[tIndex].TaxRate;
                            }
                            else {
                                lastTempEntity = -1;
                                lastTempTotal = decimal.MinusOne;
                            }
                        }

                        if (GlobalValues.RptCk1 == 1) {
                            ReportUtilities.Rpt_Wid_Orp(dbConnectionSched, "3,4", RptLns, GlobalValues.RptHdr, ref detailRows, ref crtLnrCount);
                            ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[3], serviceFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        }
                        // Batch total row: the first column is blank, the taxable total goes in
                        // RptFlds[2] and the tax total in RptFlds[3].
                        RptFlds[1] = String.Empty;
                        RptFlds[2] = MBString.Str_Fmt_Num(computedTaxTotals2[1]);
                        RptFlds[3] = MBString.Str_Fmt_Num(computedTaxTotals2[2]);
                        // *** Total rows
                        ReportUtilities.Rpt_Usg_Str(dbConnectionSched, "srvinv*nontax,srvinv*taxabl,srvinv*slstax", RptLns[4], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        computedTaxTotals2 = new decimal[3];
                        isGettingStarted = false;
                        // A blank line separates batches, and none follows the last one.
                        if (tIndex < taxes.Length) {
                            // *** Add a blank line
                            ReportUtilities.Rpt_Usg_Str(dbConnectionSched, String.Empty, RptLns[7], RptFlds, ref detailRows, ref crtLnrCount, ref GlobalValues.RptHdr);
                        }
                    }
                    #endregion
                    // Closes the report from the accumulated detailRows. It is reached only when
                    // no abort or exception occurred.
                    ReportUtilities.Rpt_End_Rpt(dbConnectionSched, ref detailRows);
                }
            }
            catch (CustomErrorException ex) {
                // Logged and rethrown as the same exception object.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex) {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex) {
                // Any other exception is logged and replaced by a CustomErrorException carrying
                // the original message, so callers see one of the two exception types handled
                // above.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt11011141. " + ex.Message);
            }
        }
    }
}
