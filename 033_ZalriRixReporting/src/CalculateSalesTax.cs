/*
 * Computes the sales tax on a taxable amount for one tax district. It splits the district's entity
 * list, taxes the amount at each entity's rate under that entity's limit type, and returns the sum
 * of the entity taxes. Each non-empty entity also appends a detail line to GlobalValues.TaxDtl,
 * which is cleared at the start of every call. Limit types that cap the taxable amount go through
 * CalcSubjectSalesTax, which first subtracts taxable amounts already invoiced on the same job,
 * location or customer, read from acrinv and srvinv. The static district and entity caches are
 * read and extended only while BufferOn_Lgr_Clc_Stx is true, and they persist between calls.
 */
using System;

using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    internal class CalculateSalesTax
    {
        /// <summary>
        /// Gates both caches; while it is false, every district and entity is read from the
        /// database.
        /// </summary>
        private static Boolean BufferOn_Lgr_Clc_Stx = false;
        /// <summary>
        /// Number of entries in the district cache. Each addition reallocates the cache array one
        /// column larger and copies the old contents across.
        /// </summary>
        private static Int32 DistCnt_Lgr_Clc_Stx = 0;
        private static Int32 EntCnt_Lgr_Clc_Stx = 0;
        /// <summary>
        /// Two-row caches: row 0 holds the key and row 1 the value, one column per entry. A
        /// district key is the district number as text, and its value is the district's
        /// tab-separated entity list. An entity key joins the district number and entity code, and
        /// its value holds name, rate, limit and limit type separated by tabs.
        /// </summary>
        private static string[,] CachedDistricts_Lgr_Clc_Stx = new string[,] { };
        private static string[,] CachedEntities_Lgr_Clc_Stx = new string[,] { };
        
        /// <summary>
        /// Returns 0 without touching the database when Taxable is 0. Clnt is passed by reference
        /// because limit type 5 fills it from the job's actrec row when it arrives as 0. CallForm
        /// selects the form-specific paths: "3-2" for limit type 2 and "11-2" for types 3 and 4.
        /// PrdSet restricts the type 5 totals to one actper.
        /// </summary>
        public static decimal Lgr_Clc_Stx(Connection connection, decimal Taxable,
            decimal Job, decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc,
            ref decimal Clnt, int PrdSet)
        {
            decimal Lgr_Clc_Stx = default(decimal);
            int RecSet = 0;
            string TblNme = string.Empty;
            int PntDte = 0;
            string FldNme = string.Empty;
            string WrkSpc = string.Empty;
            string SQLStr = string.Empty;
            decimal Dbltxt = 0;
            decimal EntRt = default(decimal);
            decimal TtlJob = default(decimal);
            decimal TtlLoc = default(decimal);
            decimal Txble = default(decimal);
            decimal ETax = default(decimal);
            string Entities = string.Empty;
            int LmType = 0;
            decimal Limit1 = default(decimal);
            decimal Limit2 = default(decimal);
            decimal TtlCln = default(decimal);
            string ENtDsp = string.Empty;
            string ENtRec = string.Empty;
            string NtCde = string.Empty;
            string[] rc = new string[3];
            int[] dc = new int[3];

            bool bEofx, bEofxEnt;
            bEofx = false;
            bEofxEnt = false;

            string DefSlsTax = string.Empty;

            //Execute the Lgr_Clc_Stx function   
            GlobalValues.TaxDtl = "";
            if (Taxable != 0)
            {
                //First look in buffer before checking database
                //Determine if district is in cached district collection
                if (BufferOn_Lgr_Clc_Stx)
                {
                    if (DistCnt_Lgr_Clc_Stx > 0)
                    {
                        for (Int32 iCntrD = 0; iCntrD <= DistCnt_Lgr_Clc_Stx - 1; iCntrD++)
                        {
                            if (CachedDistricts_Lgr_Clc_Stx[0, iCntrD] == TxDst.ToString())
                            {
                                Entities = CachedDistricts_Lgr_Clc_Stx[1, iCntrD];
                                bEofx = true;
                                break;
                            }
                        }
                    }
                }

                if (!bEofx)
                {
                    // On a cache miss, the district's five entity columns come back as one
                    // tab-separated string. DefSlsTax keeps a copy for the district cache because
                    // the loop below consumes Entities.
                    Entities = MiddleMan.GetField( connection, "taxdst", "entty1,entty2,entty3,entty4,entty5", TxDst.ToString(), "recnum");
                    if (BufferOn_Lgr_Clc_Stx)
                    {
                        DefSlsTax = Entities;
                    }
                }

                // Each Str_Nxt_Str call takes the next tab-separated code off the front of
                // Entities by reference, so the loop ends once every code has been consumed.
                while (Entities.Length > 0)
                {       
                    // The job, location and customer totals start fresh for each entity.
                    TtlJob = default(decimal);
                    TtlLoc = default(decimal);
                    TtlCln = default(decimal);
                    NtCde = MBString.Str_Nxt_Str(1, ref Entities, "\t");

                    //Determine if entity is in cached entity collection
                    if (BufferOn_Lgr_Clc_Stx)
                    {
                        if (EntCnt_Lgr_Clc_Stx > 0)
                        {
                            for (Int32 iCntrE = 0; iCntrE <= EntCnt_Lgr_Clc_Stx - 1; iCntrE++)
                            {
                                // Entity entries are keyed by district number plus entity code, so
                                // the same entity under two districts is cached twice.
                                if (CachedEntities_Lgr_Clc_Stx[0, iCntrE] == TxDst.ToString() + NtCde)
                                {
                                    ENtRec = CachedEntities_Lgr_Clc_Stx[1, iCntrE];
                                    // The cached value fields come back in the order they were
                                    // stored: display name, rate, limit, limit type.
                                    ENtDsp = MBString.Str_Nxt_Str(1, ref ENtRec, "\t");
                                    EntRt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));
                                    Limit1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));
                                    LmType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));
                                    bEofxEnt = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!bEofxEnt)
                    {
                        TblNme = "taxent";
                        FldNme = "entnme";
                        ENtDsp = MiddleMan.GetField( connection, TblNme, FldNme, NtCde, "recnum");
                    }

                    // An empty entity code adds no tax and no detail line.
                    if (!NtCde.Equals(string.Empty))
                    {
                        if (!bEofxEnt)
                        {
                            ENtRec = MiddleMan.GetField( connection, "taxent", "taxrt1,limit1,lmtyp1", NtCde, "recnum");                                
                            EntRt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));                        
                            Limit1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));                        
                            LmType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ENtRec, "\t"));
                        }
                        //Now had this in cache also if not already there
                        if (BufferOn_Lgr_Clc_Stx && !bEofx)
                        {
                            DistCnt_Lgr_Clc_Stx = DistCnt_Lgr_Clc_Stx + 1;
                            string[ , ] Tmp_Cach = new string[2, DistCnt_Lgr_Clc_Stx];                        
                            Array.Copy(CachedDistricts_Lgr_Clc_Stx, Tmp_Cach, Math.Min(CachedDistricts_Lgr_Clc_Stx.Length, Tmp_Cach.Length));
                            CachedDistricts_Lgr_Clc_Stx = Tmp_Cach;  //new district cache collection
                            CachedDistricts_Lgr_Clc_Stx[0, DistCnt_Lgr_Clc_Stx - 1] = TxDst.ToString();
                            CachedDistricts_Lgr_Clc_Stx[1, DistCnt_Lgr_Clc_Stx - 1] = DefSlsTax;
                        }
                        //Now had this in cache also if not already there
                        if (BufferOn_Lgr_Clc_Stx && !bEofxEnt)
                        {
                            EntCnt_Lgr_Clc_Stx = EntCnt_Lgr_Clc_Stx + 1;
                            string[ , ] Tmp_Cach = new string[2, EntCnt_Lgr_Clc_Stx];
                            Array.Copy(CachedEntities_Lgr_Clc_Stx, Tmp_Cach, Math.Min(CachedEntities_Lgr_Clc_Stx.Length, Tmp_Cach.Length));
                            CachedEntities_Lgr_Clc_Stx = Tmp_Cach;  //new entity cache collection
                            CachedEntities_Lgr_Clc_Stx[0, EntCnt_Lgr_Clc_Stx - 1] = TxDst.ToString() + NtCde;
                            CachedEntities_Lgr_Clc_Stx[1, EntCnt_Lgr_Clc_Stx - 1] = ENtDsp + "\t" + EntRt + "\t" + Limit1 + "\t" + LmType;
                        }

                        // Each case sets Lgr_Clc_Stx to this entity's tax and Txble to the amount
                        // it was charged on, then adds the tax to the running total Dbltxt. An
                        // uncapped case taxes the whole amount at the rate as a percent, rounded
                        // to 2 places: Taxable 200 at rate 8.25 gives 16.50. A limit type with no
                        // case adds nothing to Dbltxt.
                        switch (LmType)
                        {
                            case 0:         //Only tax customers
                                Lgr_Clc_Stx = MBNumber.Rnd_Num((Taxable * EntRt) / 100, 2);
                                Txble = Taxable;
                                Dbltxt = Dbltxt + Lgr_Clc_Stx;
                                break;
                            case 1:         //Only tax job
                                // All three prior totals were reset to 0 for this entity, so the
                                // cap is just Limit1. With Limit1 = 5000 and Taxable = 8000, tax
                                // is charged on 5000.
                                CalcSubjectSalesTax(TtlJob, TtlLoc, TtlCln, Limit1, Taxable, ref Lgr_Clc_Stx, EntRt, ref Txble, ref Dbltxt);
                                break;
                            case 2:         //Tax all jobs
                                if (CallForm == "3-2")
                                {    //Check for active jobs for this district and this customer
                                    // On form 3-2, the job's acrinv rows in this district whose
                                    // status is not 5 are totalled into TtlJob, and that total
                                    // counts against the limit.
                                    SQLStr = "Select taxabl From acrinv where jobnum = " + Job + " and taxdst = " + TxDst + " and status <> 5";

                                    rc = new string[2];

                                    RowData rowData = connection.ReadData(SQLStr);
                                    foreach (string readValues in rowData.GetFieldData() )
                                    {
                                        rc = readValues.ConvertToStringArray();
                                        TtlJob = TtlJob + MBString.Str_Num_Val(Convert.ToString(rc[1]));
                                    }                                
                                    CalcSubjectSalesTax(TtlJob, TtlLoc, TtlCln, Limit1, Taxable, ref Lgr_Clc_Stx, EntRt, ref Txble, ref Dbltxt);               
                                }
                                else
                                {
                                    Lgr_Clc_Stx = MBNumber.Rnd_Num((Taxable * EntRt) / 100, 2);
                                    Txble = Taxable;
                                    Dbltxt = Dbltxt + Lgr_Clc_Stx;
                                }
                                break;
                            case 3:         //Tax lesser of job amount or tax amount
                                if (CallForm == "11-2" && SrvCntr == -1)
                                {
                                    //Only on the service write tax calc form (11-2), continuous service call will SrvCntr = -1,
                                    //if SrvCntr is not equal to -1 then this is a parts form tax calc and tax will calc on the form taxable
                                    if (Limit1 < Taxable)
                                    {
                                        // Tax is charged on the smaller of Limit1 and Taxable,
                                        // with no prior totals involved. Limit1 = 300 and Taxable
                                        // = 500 taxes 300.
                                        Lgr_Clc_Stx = MBNumber.Rnd_Num((Limit1 * EntRt) / 100, 2);
                                        Txble = Limit1;
                                        Dbltxt = Dbltxt + Lgr_Clc_Stx;
                                    }
                                    else
                                    {
                                        Lgr_Clc_Stx = MBNumber.Rnd_Num((Taxable * EntRt) / 100, 2);
                                        Txble = Taxable;
                                        Dbltxt = Dbltxt + Lgr_Clc_Stx;
                                    }
                                }
                                else
                                {
                                    Lgr_Clc_Stx = MBNumber.Rnd_Num((Taxable * EntRt) / 100, 2);
                                    Txble = Taxable;
                                    Dbltxt = Dbltxt + Lgr_Clc_Stx;                                    
                                }
                                break;
                            case 4:         //Tax all service calls
                                if (CallForm == "11-2")
                                {
                                    // On form 11-2, the customer's srvinv rows at this location
                                    // and district with status below 5 are totalled into TtlLoc,
                                    // which reduces the remaining limit.
                                    SQLStr = "Select taxabl From srvinv where clnnum = " + Clnt + " and taxdst = " + TxDst + " and locnum = " + SrvLc + " and status < 5";
                                    rc = new string[2];

                                    RowData rowData = connection.ReadData(SQLStr);
                                    foreach (string readValues in rowData.GetFieldData() )
                                    {
                                        rc = readValues.ConvertToStringArray();
                                        TtlLoc = TtlLoc + MBString.Str_Num_Val(Convert.ToString(rc[1]));
                                    }
                                    CalcSubjectSalesTax(TtlJob, TtlLoc, TtlCln, Limit1, Taxable, ref Lgr_Clc_Stx, EntRt, ref Txble, ref Dbltxt);               
                                }
                                else
                                {
                                    Lgr_Clc_Stx = MBNumber.Rnd_Num((Taxable * EntRt) / 100, 2);
                                    Txble = Taxable;
                                    Dbltxt = Dbltxt + Lgr_Clc_Stx;                                    
                                }
                                break;
                            case 5:         //Tax all transactions
                                // Clnt is a ref parameter. A customer number looked up here from
                                // the job's actrec record is passed back to the caller, and later
                                // entities in the same call skip this lookup.
                                if (Clnt == 0)
                                {
                                    TblNme = "actrec";
                                    FldNme = "clnnum";
                                    Clnt = MBString.Str_Num_Val(MiddleMan.GetField( connection, TblNme, FldNme, Job.ToString(), "recnum"));
                                }
                                //Get all jobs for this customer
                                FldNme = "actrec.recnum";
                                // Builds a customer-wide total for period PrdSet in this district.
                                // The acrinv taxable of every job of the customer and the
                                // customer's srvinv taxable are all added into TtlCln before the
                                // cap is applied.
                                SQLStr = "Select " + FldNme + " From actrec where clnnum = " + Clnt;
                                rc = new string[2];
                                RowData rowData2 = connection.ReadData(SQLStr, false, out FldNme);
                                var dataRows = rowData2.GetFieldData();
                                RecSet = dataRows.Count;
                                if (RecSet > 0)
                                {
                                    foreach (string readValues in dataRows)
                                    {
                                        rc = readValues.ConvertToStringArray();
                                        FldNme = "acrinv.taxabl";
                                        // The job number is read from rc here, before rc is
                                        // replaced by the invoice rows of the inner loop.
                                        SQLStr = "Select " + FldNme + " From acrinv where jobnum = " + MBString.Str_Num_Val(Convert.ToString(rc[1])) + " and status <> 5 and taxdst =" + TxDst + " and actper = " + PrdSet;
                                        rc = new string[2];
                                        RowData rowData3 = connection.ReadData(SQLStr);
                                        foreach (string readValues2 in rowData3.GetFieldData() )
                                        {
                                            rc = readValues2.ConvertToStringArray();
                                            TtlCln = TtlCln + MBString.Str_Num_Val(Convert.ToString(rc[1]));
                                        }
                                    }
                                }

                                //Get all service calls for this customer
                                SQLStr = "Select taxabl From srvinv where clnnum = " + Clnt + " and taxdst = " + TxDst + " and status < 5" + " and actper = " + PrdSet;
                                rc = new string[2];
                                RowData rowData4 = connection.ReadData(SQLStr);
                                foreach (string readValues2 in rowData4.GetFieldData() )
                                {
                                    rc = readValues2.ConvertToStringArray();
                                    TtlCln = TtlCln + MBString.Str_Num_Val(Convert.ToString(rc[1]));
                                }                               
                                CalcSubjectSalesTax(TtlJob, TtlLoc, TtlCln, Limit1, Taxable, ref Lgr_Clc_Stx, EntRt, ref Txble, ref Dbltxt);
                                break;
                        }
                        // Appends one line per entity: code and name, then the taxable amount, the
                        // rate to four decimals and this entity's tax, separated by tabs and ended
                        // with a carriage return. At this point Lgr_Clc_Stx still holds the single
                        // entity's tax.
                        GlobalValues.TaxDtl = GlobalValues.TaxDtl + NtCde + " - " + ENtDsp + "\t" + MBString.Str_Fmt_Cur(Txble).Trim() + "\t" + EntRt.ToString("##0.0000") + "\t" + MBString.Str_Fmt_Cur(Lgr_Clc_Stx).Trim() + "\r";

                    }
                }
                // The return value becomes the sum over all entities rather than the last entity's
                // tax.
                Lgr_Clc_Stx = Dbltxt;
            }

                return Lgr_Clc_Stx;            
        }

        private static void CalcSubjectSalesTax(decimal TtlJob, decimal TtlLoc,
            decimal TtlCln, decimal lmt1, decimal Taxable, ref decimal ETax,
            decimal txr1, ref decimal ETaxable, ref decimal TtlTax)
        {
            // Taxes only the part of Taxable still under lmt1 after the job, location and customer
            // totals, and adds that tax to TtlTax. ETax and ETaxable receive this entity's tax and
            // the amount it was charged on.
            decimal tmpl1 = default(decimal);
            decimal Lmidx = default(decimal);
            decimal Aptttl = default(decimal);
            
            Aptttl = TtlJob + TtlLoc + TtlCln;
            Lmidx = lmt1 - Aptttl;
            // A total already past the limit leaves nothing taxable instead of a negative amount.
            // With lmt1 = 1000 and prior totals of 1200, the tax is 0.
            if (Lmidx < 0)
            {
                Lmidx = 0;
            }

            // Example: a limit of 1000 with prior totals of 700 leaves 300, so a Taxable of 500 is
            // taxed on 300. At rate 6 that is 300 * 6 / 100 = 18.00.
            if (Lmidx < Taxable)
            {
                tmpl1 = Lmidx;
            }
            else
            {
                tmpl1 = Taxable;
            }

            ETax = MBNumber.Rnd_Num((tmpl1 * txr1) / 100, 2);
            ETaxable = tmpl1;
            TtlTax = TtlTax + ETax;
        }

    }
}
