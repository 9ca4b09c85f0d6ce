/*
 * Prints the closing totals block of a payroll report, with one section per compensation code and
 * a grand-total line. Arrays passed by the caller hold running amounts: index 0 holds the overall
 * totals and indices 1 to NumCde hold one code each. Cmp_Rpt_Ttl reads the rate and modifier
 * fields of each code from the wkrcmp table. It computes each code's amount and modified amount,
 * writes the report lines through ReportUtilities, and then ends the report. The one-argument
 * Rpt05010221 overload forwards to an overload that takes a second argument, passing null.
 */
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using PageObject = ZalriRix.PrintingUtilities.PageObject;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;

#pragma warning disable 219

namespace ZalriRix.Reporting
{
        public partial class PayrollReports
        {
            /// <summary>
            /// St needs at least ten slots and RptLns at least fourteen. Every amount array must
            /// have NumCde + 1 entries, because index 0 is the total and the loop reads indices 1
            /// to NumCde.
            /// </summary>
            public static void Cmp_Rpt_Ttl(  string[] St, string[] RptLns, ref string[] FldDta, ref string DtlTxt, ref int TxtHgt, ref decimal[] CmpWge, ref decimal[] CmpOvt, ref decimal[] CmpSub, int NumCde, int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeSub, ref decimal[] CdeOvt, ref decimal[] CdeHrs, ref decimal[] curTtlCmpCdeHrs )
             {
                try{
                    var Exp = "";
                    decimal Sbj = new decimal(0);
                    decimal TTtlFic = new decimal(0);
                   if( GlobalValues.RptCk1 == 0 )
                   {
                      St[1] = MBString.Str_Fmt_Cur( curTtlCmpCdeHrs[0] );
                      St[2] = MBString.Str_Fmt_Cur( CmpWge[0] );
                      // The third column is wages minus subject wages, and it is bound to the
                      // payrec*ovrtme field.
                      St[3] = MBString.Str_Fmt_Cur( CmpWge[0] - CmpSub[0] );
                      St[4] = MBString.Str_Fmt_Cur( CmpSub[0] );
                      ReportUtilities.Rpt_Wid_Orp( "4,5", RptLns ,  GlobalValues.RptHdr ,ref DtlTxt ,ref TxtHgt );
                      ReportUtilities.Rpt_Usg_Str( "", RptLns[4], FldDta,ref DtlTxt,ref TxtHgt,ref GlobalValues.RptHdr );
                      ReportUtilities.Rpt_Usg_Str( "payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref  GlobalValues.RptHdr,  PageObject.eRowType.BOLD );
                   }
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[3], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr );
                   // This collects the numbers of the report lines about to be printed and hands
                   // them to Rpt_Wid_Orp. It adds one "10,11" pair for each code that will print.
                   // For example, with NumCde 3 where only codes 1 and 3 have amounts, the list
                   // becomes "6,7,8,9,10,11,10,11,12,13".
                   string strwdt = "6,7,8,9";
                   for (int ctr = 1; ctr <= NumCde; ctr++ )
                   {
                       // This test must match the one in the printing loop, so the line list
                       // agrees with the lines actually written.
                       if (CmpWge[ctr] != 0 || CmpSub[ctr] != 0)
                       {
                           strwdt += ",10,11";
                       }
                   }
                   strwdt += ",12,13";
                   ReportUtilities.Rpt_Wid_Orp( strwdt, RptLns ,  GlobalValues.RptHdr ,ref DtlTxt ,ref TxtHgt );
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[6], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr );
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[7], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr );
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[8], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr, PageObject.eRowType.HEADING );
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[9], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr );
                   for (int ctr = 1; ctr <= NumCde; ctr++ )
                   {
                       if (CmpWge[ctr] != 0 || CmpSub[ctr] != 0)
                       {
                           // The code value is used as the record number for the lookup. The
                           // printed label is the code, three spaces, then the stored name.
                           string rncmp = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCde[ctr].ToString(), "recnum");
                           rncmp = CmpCde[ctr].ToString().Trim() + "   " + rncmp;
                           St[1] = rncmp;
                           ReportUtilities.Rpt_Usg_Str( "payrec*cmpnme", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                           St[1] = MBString.Str_Fmt_Num(curTtlCmpCdeHrs[ctr]);
                           St[2] = MBString.Str_Fmt_Num(CmpWge[ctr]);
                           St[3] = MBString.Str_Fmt_Num(CmpWge[ctr] - CmpSub[ctr]);
                           St[4] = MBString.Str_Fmt_Num(CmpSub[ctr]);
                           St[5] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", CmpCde[ctr].ToString(), "recnum");
                           // The amount is the percent rate times the subject wages, divided by
                           // 100 and rounded to two places. For example, a rate of 5.25 on 10000
                           // gives 525.00.
                           St[6] = MBString.Str_Fmt_Num( MBNumber.Rnd_Num( MBString.Str_Num_Val( St[5] ) * CmpSub[ctr] / 100, 2 ) );
                           St[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", CmpCde[ctr].ToString(), "recnum");
                           St[8] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", CmpCde[ctr].ToString(), "recnum");
                           // Exp carries the same calculation as a formula over the payrec fields,
                           // so the printed row has an expression alongside its values. Formulas
                           // are joined with CHR177, each target field is separated from its
                           // formula by CHR164, and field names are wrapped in CHR167.
                           string Tmp1 = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                           Exp = "payrec*cmpamt" + GlobalValues.CHR164 + Tmp1;
                           // The addmod value is applied only when expmod is above zero. When
                           // expmod is zero or less, the total equals the amount and addmod is
                           // ignored.
                           if(MBString.Str_Num_Val( St[7] ) > 0 )
                           {
                               if(MBString.Str_Num_Val( St[8] ) > 0 )
                               {
                                   // Each stage is rounded before the next multiply, matching the
                                   // nested ROUND in Exp. Continuing the example, 525.00 × 1.1 =
                                   // 577.50, and then × 1.02 = 589.05.
                                   decimal Tmp = MBNumber.Rnd_Num( MBString.Str_Num_Val( St[7] ) * MBString.Str_Num_Val( St[6] ), 2 );
                                   St[9] = MBString.Str_Fmt_Num( MBNumber.Rnd_Num( MBString.Str_Num_Val( St[8] ) * Tmp, 2 ) );
                                   Exp += GlobalValues.CHR177 +
                                             "payrec*ttlcmp" + GlobalValues.CHR164 +
                                             "ROUND(" +
                                             "ROUND(" + Tmp1 + "*" + GlobalValues.CHR167 + "payrec*mod1rt" + GlobalValues.CHR167 + ", 2) * " +
                                             GlobalValues.CHR167 + "payrec*mod2rt" + GlobalValues.CHR167 +   ", 2)";
                                            }
                               else
                               {
                                   St[9] = MBString.Str_Fmt_Num( MBNumber.Rnd_Num( MBString.Str_Num_Val( St[7] ) * MBString.Str_Num_Val( St[6] ), 2 ) );
                                   Exp += GlobalValues.CHR177 +
                                              "payrec*ttlcmp" + GlobalValues.CHR164 +
                                              "ROUND(" + Tmp1 +
                                              "*" + GlobalValues.CHR167 + "payrec*mod1rt" + GlobalValues.CHR167 + ", 2)";
                                       }
                               }
                               else
                               {
                                   St[9] = St[6];
                                   Exp += GlobalValues.CHR177 + "payrec*ttlcmp" + GlobalValues.CHR164 + Tmp1;
                               }
                                      // The running sums are read back from the formatted strings
                                      // in St. Sbj totals the amounts and TTtlFic totals the
                                      // modified amounts.
                                      Sbj = Sbj + MBString.Str_Num_Val( St[6] );
                                   TTtlFic = TTtlFic + MBString.Str_Num_Val( St[9] );
                                      
                                    ReportUtilities.Rpt_Usg_Str( "payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref  GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", Exp );
                   }
                   }
                                            
                   ReportUtilities.Rpt_Usg_Str( "", RptLns[12], FldDta,ref DtlTxt,ref TxtHgt,ref  GlobalValues.RptHdr );
                   // The grand-total line reuses the index-0 totals. Slots 5 and 6 carry the sums
                   // from the loop and are bound to cmpamt and ttlcmp.
                   St[1] = MBString.Str_Fmt_Cur( curTtlCmpCdeHrs[0] );
                   St[2] = MBString.Str_Fmt_Cur( CmpWge[0] );
                   St[3] = MBString.Str_Fmt_Cur( CmpWge[0] - CmpSub[0] );
                   St[4] = MBString.Str_Fmt_Cur( CmpSub[0] );
                   St[5] = MBString.Str_Fmt_Cur( Sbj );
                   St[6] = MBString.Str_Fmt_Cur( TTtlFic );
                   ReportUtilities.Rpt_Usg_Str( "payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], St,ref DtlTxt,ref TxtHgt,ref GlobalValues.RptHdr, PageObject.eRowType.BOLD );
                   // When RptCk2 is 1, the caller's arrays are replaced through ref with new
                   // zeroed arrays of NumCde + 1 entries. Totals for the next group then start
                   // from zero.
                   if(GlobalValues.RptCk2 == 1 )
                   {
                      Sbj = new decimal(0);
                      TTtlFic = new decimal(0);
                      CmpWge = new decimal[NumCde + 1];
                      CmpOvt = new decimal[NumCde + 1];
                      CmpSub = new decimal[NumCde + 1];
                      CdePay = new decimal[NumCde + 1];
                      CdeSub = new decimal[NumCde + 1];
                      CdeOvt = new decimal[NumCde + 1];
                      CdeHrs = new decimal[NumCde + 1];
                      curTtlCmpCdeHrs = new decimal[NumCde + 1];
                   }
                   // The report is ended only after the totals are written and any reset is done.
                   ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                                    }
                                catch (CustomErrorException Exc)
                                {
                                    // These two exception types pass through unchanged, so callers
                                    // can tell them apart.
                                    throw Exc;
                                }
                                catch (NoRecordsFoundException e1)
                                {
                                    throw e1;
                                }
                                catch( Exception e)
                                {
                                    // Any other failure is wrapped with the method name and the
                                    // original message, and its stack trace is not kept.
                                    throw new CustomErrorException( "Error in Cmp_Rpt_Ttl. " + e.Message );
                                }
                            }


            /// <summary>
            /// This overload supplies null as the second argument of the two-argument overload.
            /// </summary>
            public static void Rpt05010221(string[] RptLns)
            {
                Rpt05010221(RptLns, null);
            }

            }
            }
