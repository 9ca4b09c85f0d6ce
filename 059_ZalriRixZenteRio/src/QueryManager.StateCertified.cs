/*
 * Builds tab-separated weekly certified-payroll lines for one employee on one job, plus helpers
 * that turn company benefit setup and monthly employee counts into submission map objects.
 * GetStateCertifiedEmployeeInfoOnJob runs three queries over the seven days ending at endDate. The
 * first groups certified time-card lines by pay group into per-day hours and pay rates. The second
 * sums taxes and gross pay over every pay record of the week, and the third sums all hours worked.
 * Each pay group's figures are then merged with those week-wide totals into one output line.
 * GetCompanyFringeBenefits produces "letter<TAB>name" strings, which CreateCFBRecord splits back
 * into the benefit type and description.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;

using sppModule = ZalriRix.Reporting.PayrollReports;
using dfModule = ZalriRix.DB.DataFunctions;
using cbfModule = ZalriRix.DB.CBFunctions;
using mbDateModule = ZalriRix.DateUtilities.MBDate;
using mbStringModule = ZalriRix.StringUtilities.MBString;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Employee Data Calculations

        /* State certified employee data
         * Group employee hours and wages worked and paid per job
         */
        System.Collections.Generic.List<string> GetStateCertifiedEmployeeInfoOnJob(string reportingState, decimal jobNumber, string endDate, decimal employee,
            ZalriRix.Reporting.PayrollReports.ClcAry[] ClcPrp,
            ref List<EmployeeFringeBenefitHours> efbObjects)
        {
            // One tab-separated line is added here per pay group found in the first query.
            System.Collections.Generic.List<string> tempStr = new System.Collections.Generic.List<string>();
            // Holds each pay group's intermediate field string, keyed by pay group number, until
            // the week-wide tax and hour totals are known.
            Dictionary<decimal, string> empStateInfo = new Dictionary<decimal, string>();

            // Indexes 1 to 7 hold the seven dates of the week. Index 0 is not used.
            string[] cal = new string[8];
            // Worked hours by pay type: stw holds straight time, otw pay type 2 and o2w pay type
            // 3. Indexes 1 to 7 are days of the week, index 8 is the week total and index 0 is not
            // used.
            decimal[] stw = new decimal[9];
            decimal[] otw = new decimal[9];
            decimal[] o2w = new decimal[9];

            decimal[] spw = new decimal[9];
            decimal[] opw = new decimal[9];
            decimal[] o2p = new decimal[9];

            // Per-day sum of type 2 and type 3 hours for the current pay group.
            decimal[] allWorked = new decimal[9];
            decimal cltPrd;
            decimal empPrd;
            decimal paymentRecordId;
            decimal hrswrkO;
            decimal hrswrkO2;
            decimal hrspaidT;
            decimal hrspaidO;
            decimal benRate1 = 0;
            decimal benRate2 = 0;
            decimal benRate3 = 0;
            decimal benRate4 = 0;
            decimal efrT = 0;
            decimal efrO = 0;
            decimal efrO2 = 0;
            decimal fringeRateT = 0;
            decimal fringeRateO = 0;
            decimal fringeRateO2 = 0;
            decimal payRate1;
            decimal payRate2;
            decimal payRate3;

            string stateWaFormat;
            string stateWaValues;
            string jobValuesSection;
            // Straight hours whose line pay rate is zero. They are priced later at efrT instead of
            // the line rate. hrswrkO and hrswrkO2 do the same for pay types 2 and 3.
            decimal qib;
            int rate;
            string tempDate;
            int j1j, k, i;
            string checkNumber = "";

            Boolean useHigherRate = sppModule.UserHigherEmployeeRate();

            // The week runs from endDate minus 6 days to endDate. For day number N, cal[1] is N-6
            // and cal[7] is N.
            int dt = mbDateModule.Date2Num(endDate);
            dt -= 6;
            string beginDate = mbDateModule.Num2Date(dt);
            string d = beginDate;
            for (i = 1; i <= 7; i++)
            {
                cal[i] = d;
                dt = mbDateModule.Date2Num(d);
                dt++;
                d = mbDateModule.Num2Date(dt);
            }

            string whereFld = " And UCase$(tmcdln.crtfid) = 'Y '";

            string fldlst = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,payrec.chknum";
            string qrystr = "Select " + fldlst + " From tmcdln,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
            // Restricts rows to pay records with status 2 or 3, the given job and employee, and
            // lines with positive hours.
            qrystr = qrystr + " Where (payrec.status = 2 or payrec.status = 3) " + whereFld + " And tmcdln.jobnum = " + jobNumber.ToString() + " And payrec.empnum = " + employee.ToString() + " And tmcdln.hrswrk > 0";
            // Ordering by pay group keeps each group's rows together, which the grouping loop
            // below depends on.
            qrystr = qrystr + " And payrec.strprd >= #" + beginDate + "# And payrec.payprd <= #" + endDate + "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";

            string[] qryFlds = new string[12];
            int qryId = 0;
            int[] recSiz = new int[3];
            string[] recTyp = new string[3];
            int vRetVal = 0;
            int dbHdl = 0;
            // A nonzero status means qryFlds holds a row. Fields are read from index 1 onward in
            // the order of fldlst.
            int opnSts = cbfModule.Dbs_Opn_Qry(dbHdl, _dataPath, qrystr, qryFlds, ref fldlst, ref qryId, ref recSiz, ref recTyp, ref vRetVal);
            while (opnSts != 0)
            {
                // Starts a new pay group. paymentRecordId and checkNumber are taken from the
                // group's first row only.
                cltPrd = mbStringModule.Str_Num_Val(qryFlds[9]); //tmcdln.paygrp
                empPrd = cltPrd;
                rate = 0;
                paymentRecordId = mbStringModule.Str_Num_Val(qryFlds[1]); //payrec.recnum
                checkNumber = qryFlds[11]; //payrec.chknum
                hrspaidO = 0;
                hrspaidT = 0;
                qib = 0;
                hrswrkO = 0;
                hrswrkO2 = 0;
                // Consumes rows while the pay group stays the same.
                while (opnSts != 0)
                {
                    // Breaks without fetching the next row, so the outer loop starts the next
                    // group with the row that differed.
                    if (empPrd != mbStringModule.Str_Num_Val(qryFlds[9]))
                    {
                        break;
                    }
                    // Finds the calendar day the line was worked on. A line dated outside the
                    // week, or with a pay type not listed below, adds nothing but is still
                    // consumed.
                    for (j1j = 1; j1j <= 7; j1j++)
                    {
                        tempDate = mbDateModule.FormatDate(mbDateModule.Parse(qryFlds[7])); //tmcdln.dtewrk
                        if (tempDate == cal[j1j])
                        {
                            rate = (int)mbStringModule.Str_Num_Val(qryFlds[8]); //tmcdln.paytyp
                            // Pay types 1, 4, 5 and 6 count as straight time, 2 as overtime and 3
                            // as the second overtime bucket.
                            if (rate == 1 || rate == 4 || rate == 5 || rate == 6)
                            {
                                stw[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]); //tmcdln.hrswrk
                                spw[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                stw[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                spw[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                // Adds hours times line rate, for example 8 hours at 20 adds 160.
                                hrspaidT += mbStringModule.Str_Num_Val(qryFlds[6]) * mbStringModule.Str_Num_Val(qryFlds[10]); //tmcdln.payrte
                                // A zero line rate means the dollars are filled in after the group
                                // from efrT.
                                if (mbStringModule.Str_Num_Val(qryFlds[10]) == 0) //tmcdln.payrte
                                {
                                    qib += mbStringModule.Str_Num_Val(qryFlds[6]);
                                }
                            }
                            else if (rate == 2)
                            {
                                otw[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                opw[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                otw[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                opw[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                hrspaidO += mbStringModule.Str_Num_Val(qryFlds[6]) * mbStringModule.Str_Num_Val(qryFlds[10]);
                                if (mbStringModule.Str_Num_Val(qryFlds[10]) == 0)
                                {
                                    hrswrkO += mbStringModule.Str_Num_Val(qryFlds[6]);
                                }
                            }
                            else if (rate == 3)
                            {
                                o2w[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                o2p[j1j] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                o2w[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                o2p[8] += mbStringModule.Str_Num_Val(qryFlds[6]);
                                hrspaidO += mbStringModule.Str_Num_Val(qryFlds[6]) * mbStringModule.Str_Num_Val(qryFlds[10]);
                                if (mbStringModule.Str_Num_Val(qryFlds[10]) == 0)
                                {
                                    hrswrkO2 += mbStringModule.Str_Num_Val(qryFlds[6]);
                                }
                            }
                            // Setting the counter to 8 ends the day search once a match is found.
                            j1j = 8;
                        }
                    }
                    // Fetches the next row. A zero status marks the end of the query.
                    opnSts = cbfModule.Dbs_Nxt_Qry(dbHdl, qryFlds, fldlst, qryId, recSiz, recTyp);
                    if (opnSts == 0)
                    {
                        // Forces the group check to fail so that both loops end together.
                        empPrd = -1;
                    }
                }

                //Calculate the fringe benefit rates for the pay group
                fringeRateO2 = 0;
                fringeRateO = 0;
                fringeRateT = 0;
                // The fringe rates are reset first, so they reflect this group only. rate is the
                // pay type of the group's last matched line, or 0 if no line matched a day.
                sppModule.Ben_Rte(cltPrd, rate,
                                     employee,
                                     ref benRate1,
                                     ref benRate2,
                                     ref benRate3,
                                     ref benRate4,
                                     ref efrO2,
                                     ref efrO,
                                     ref efrT,
                                     ref fringeRateO2,
                                     ref fringeRateO,
                                     ref fringeRateT,
                                     1);

                //Fringe benefit are separate from the employee wage records. Capture wages earned with fringe benefits.
                sppModule.PopulateEmployeeFringeBenefits(cltPrd, employee, stw[8],
                                                                           otw[8],
                                                                           o2w[8],
                                                                           ref efbObjects);
                // Returns the four pay group fields tab-separated. Each Str_Nxt_Stx call takes the
                // next field off the front of tot1.
                string tot1 = cbfModule.Dbs_Get_Fld(dfModule.GetDataPath(), "paygrp", "wrkcls,clslvl,clsprc,clscde", cltPrd.ToString(), "recnum");
                string wrkcls = mbStringModule.Str_Nxt_Stx(ref tot1, "\t");
                decimal clslvl = mbStringModule.Str_Num_Val(mbStringModule.Str_Nxt_Stx(ref tot1, "\t"));
                string clscdeType = "";
                // Class levels 1, 2 and 3 map to T, A and J. Any other level leaves the type
                // empty.
                if (clslvl == 1)
                {
                    clscdeType = "T";
                }
                else if (clslvl == 2)
                {
                    clscdeType = "A";
                }
                else if (clslvl == 3)
                {
                    clscdeType = "J";
                }
                string clsprc = mbStringModule.Str_Nxt_Stx(ref tot1, "\t");
                string clscdeValue = mbStringModule.Str_Nxt_Stx(ref tot1, "\t");
                // Only needed when some hours had a zero line rate and still need dollars.
                if ((qib > 0) || (hrswrkO > 0) || (hrswrkO2 > 0))
                {
                    if (useHigherRate)
                    {
                        // Uses the rates of the group's first pay record. Each one replaces the
                        // matching efr value only when it is larger.
                        string tempQryFld = cbfModule.Dbs_Get_Fld(dfModule.GetDataPath(), "payrec", "payrt1,payrt2,payrt3", paymentRecordId.ToString(), "recnum");
                        payRate1 = mbStringModule.Str_Num_Val(mbStringModule.Str_Nxt_Stx(ref tempQryFld, "\t"));
                        payRate2 = mbStringModule.Str_Num_Val(mbStringModule.Str_Nxt_Stx(ref tempQryFld, "\t"));
                        payRate3 = mbStringModule.Str_Num_Val(mbStringModule.Str_Nxt_Stx(ref tempQryFld, "\t"));
                        if (payRate1 > efrT)
                        {
                            efrT = payRate1;
                        }
                        if (payRate2 > efrO)
                        {
                            efrO = payRate2;
                        }
                        if (payRate3 > efrO2)
                        {
                            efrO2 = payRate3;
                        }
                    }
                    // For example, 8 zero-rate straight hours with efrT at 25 add 200 to hrspaidT.
                    hrspaidT += qib * efrT;
                    hrspaidO += hrswrkO * efrO;
                    hrspaidO += hrswrkO2 * efrO2;
                }
                // Overtime fringe dollars are weekly hours times the group's fringe rate for that
                // type.
                decimal fringeOt2 = o2w[8] * fringeRateO2;
                decimal fringeOt = otw[8] * fringeRateO;
                decimal TotalOtPaid = hrspaidO + fringeOt2 + fringeOt;
                decimal TotalOtWorked = o2w[8] + otw[8];
                decimal OtPaid = 0;
                if (TotalOtWorked > 0)
                {
                    // Average overtime rate without fringe. For example, 4 type 2 hours at 30 plus
                    // 2 type 3 hours at 40 give 200 over 6 hours, about 33.33. It stays 0 when no
                    // overtime was worked, which avoids dividing by zero.
                    OtPaid = hrspaidO / TotalOtWorked;
                }
                decimal tempValue_3 = stw[8] * fringeRateT;
                decimal TotalRegularWages = hrspaidT + tempValue_3;
                decimal RegPaid = 0;
                if (stw[8] > 0)
                {
                    // Average straight rate without fringe, left at 0 when there were no straight
                    // hours.
                    RegPaid = hrspaidT / stw[8];
                }
                // A fresh array per group, so earlier groups' daily overtime does not carry over.
                allWorked = new decimal[9];
                for (k = 1; k <= 7; k++)
                {
                    allWorked[k] = o2w[k] + otw[k];
                    // Daily overtime cells are cleared for the next group. The totals at index 8
                    // are kept until the end of the group, because the fringe averages below still
                    // read them.
                    o2w[k] = 0;
                    otw[k] = 0;
                }
                // Total wages are straight dollars plus straight fringe plus overtime dollars plus
                // overtime fringe.
                string tempValueForOtPaid = FormatDecimalValue(TotalRegularWages + TotalOtPaid);
                decimal ehm = fringeRateT;
                // For AK and PA, the equivalent fringe rate is the fringe dollars of all types
                // averaged over all hours. For example, 40 straight hours at 5 plus 4 type 2 hours
                // at 7.5 give 230 over 44, about 5.23. Other states use fringeRateT.
                if (reportingState == "AK" || reportingState == "PA")
                {
                    if ((TotalOtWorked + stw[8]) > 0)
                    {
                        ehm = (tempValue_3 + fringeRateO * otw[8] + fringeRateO2 * o2w[8]) / (TotalOtWorked + stw[8]);
                    }
                }
                // Field order: class, regular rate, equivalent fringe rate, total wages, 7 daily
                // straight hours, overtime rate, then 7 daily overtime hours.
                stateWaValues = wrkcls + "\t" + RegPaid + "\t" + ehm + "\t" + tempValueForOtPaid + "\t";
                for (i = 1; i <= 7; i++)
                {
                    stateWaValues = stateWaValues + stw[i] + "\t";
                }
                stateWaValues = stateWaValues + OtPaid + "\t";
                for (j1j = 1; j1j <= 7; j1j++)
                {
                    stateWaValues = stateWaValues + allWorked[j1j] + "\t";
                }
                // Adds eight empty fields, so this part is 27 fields and matches the 4 plus 23
                // fields read back in the output loop.
                stateWaValues = stateWaValues + "\t";
                for (j1j = 1; j1j <= 7; j1j++)
                {
                    stateWaValues = stateWaValues + "\t";
                }
                decimal tempValue_2 = 0;
                if (TotalOtWorked > 0)
                {
                    // Hours-weighted overtime fringe rate, left at 0 with no overtime. PA replaces
                    // it with ehm.
                    tempValue_2 = (fringeRateO * otw[8] + fringeRateO2 * o2w[8]) / TotalOtWorked;
                }
                if (reportingState == "PA")
                {
                    tempValue_2 = ehm;
                }
                // Class type, class price, overtime fringe rate, then one empty field.
                stateWaFormat = clscdeType + "\t" + clsprc + "\t" + tempValue_2 + "\t\t";
                stateWaValues = stateWaValues + stateWaFormat;
                for (int j2j = 1; j2j <= 7; j2j++)
                {
                    // Daily total hours, straight plus overtime. Straight daily cells are cleared
                    // as they are written.
                    stateWaValues = stateWaValues + (stw[j2j] + allWorked[j2j]) + "\t";
                    stw[j2j] = 0;
                }
                stateWaValues = stateWaValues + clscdeValue + "\t";
                // Add throws on a repeated key. The pay group ordering means each group is
                // finished once and added once.
                empStateInfo.Add(cltPrd, stateWaValues);
                // Week totals are reset here rather than earlier, because every calculation above
                // uses them.
                o2w[8] = 0;
                otw[8] = 0;
                stw[8] = 0;
            }

            // The first query is closed before its handle variables are reused.
            cbfModule.Dbs_Cls_Qry(ref qryId, recTyp);

            string qryFlds1 = "payrec.recnum,payrec.grspay,payrec.addttl";
            // Taxes and gross pay cover every pay record of the employee in the week, with no job
            // or certified filter. Each output line therefore repeats the same totals.
            qrystr = "Select " + qryFlds1 + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            qrystr = qrystr + " And payrec.strprd >= #" + beginDate + "# And payrec.payprd <= #" + endDate + "#";

            // Sized so that indexes 1 to 3 hold the three selected fields.
            qryFlds = new string[4];
            recSiz = new int[3];
            recTyp = new string[3];
            qryId = 0;
            vRetVal = 0;

            int dalOpnSts = cbfModule.Dbs_Opn_Qry(dbHdl, dfModule.GetDataPath(), qrystr, qryFlds, ref qryFlds1, ref qryId, ref recSiz, ref recTyp, ref vRetVal);
            decimal FedTax = 0;
            decimal SsfTax = 0;
            decimal MedTax = 0;
            decimal PenTax = 0;
            decimal OthTax = 0;
            decimal RetTax = 0;
            decimal FitTax = 0;
            decimal LGrp_FLCCTFi = 0;
            decimal fedTaxTotal = 0;
            decimal ssfTaxTotal = 0;
            decimal medTaxTotal = 0;
            decimal penTaxTotal = 0;
            decimal othTaxTotal = 0;
            decimal retTaxTotal = 0;
            decimal totalTax = 0;
            decimal gpAdd = 0;
            decimal flcctfTotal = 0;
            decimal payrecRecnum;

            while (dalOpnSts != 0)
            {
                payrecRecnum = mbStringModule.Str_Num_Val(qryFlds[1]);
                // Fills the tax amounts for one pay record through ref parameters. The 0 argument
                // is passed as given.
                sppModule.Tax_Clc(payrecRecnum, ClcPrp, ref FedTax, ref SsfTax, ref MedTax, ref PenTax, ref OthTax, 0, ref FitTax, ref RetTax, ref LGrp_FLCCTFi);

                // The federal total leaves out LGrp_FLCCTFi, which is tracked on its own in
                // flcctfTotal.
                fedTaxTotal = fedTaxTotal + (FedTax - LGrp_FLCCTFi);
                flcctfTotal = flcctfTotal + LGrp_FLCCTFi;
                ssfTaxTotal = ssfTaxTotal + SsfTax;
                medTaxTotal = medTaxTotal + MedTax;
                penTaxTotal = penTaxTotal + PenTax;
                othTaxTotal = othTaxTotal + OthTax;
                retTaxTotal = retTaxTotal + RetTax;
                // The overall tax still includes the full FedTax, so the net figure subtracts it
                // in whole.
                totalTax = totalTax + FedTax + SsfTax + MedTax + PenTax + OthTax + RetTax;
                // Adds grspay and addttl of each record.
                gpAdd = gpAdd + mbStringModule.Str_Num_Val(qryFlds[2]) + mbStringModule.Str_Num_Val(qryFlds[3]);
                dalOpnSts = cbfModule.Dbs_Nxt_Qry(dbHdl, qryFlds, qryFlds1, qryId, recSiz, recTyp);
            }

            dalOpnSts = cbfModule.Dbs_Cls_Qry(ref qryId, recTyp);

            string qryFlds2 = "tmcdln.hrswrk";
            // Sums hours on every time-card line of the employee in the week, across all jobs and
            // pay types.
            qrystr = "Select " + qryFlds2 + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            qrystr = qrystr + " And payrec.strprd >= #" + beginDate + "# And payrec.payprd <= #" + endDate + "#";
            qryFlds = new string[2];
            recSiz = new int[3];
            recTyp = new string[3];
            qryId = 0;
            vRetVal = 0;
            dalOpnSts = cbfModule.Dbs_Opn_Qry(dbHdl, dfModule.GetDataPath(), qrystr, qryFlds, ref qryFlds2, ref qryId, ref recSiz, ref recTyp, ref vRetVal);
            decimal totalHours = 0;
            while (dalOpnSts != 0)
            {
                totalHours = totalHours + mbStringModule.Str_Num_Val(qryFlds[1]);
                dalOpnSts = cbfModule.Dbs_Nxt_Qry(dbHdl, qryFlds, qryFlds2, qryId, recSiz, recTyp);
            }
            dalOpnSts = cbfModule.Dbs_Cls_Qry(ref qryId, recTyp);


            // Builds one output line per pay group from its stored string and the shared week
            // totals.
            foreach (KeyValuePair<decimal, string> pair in empStateInfo)
            {
                // Output order: pay group, job, end date, class, total wages, then the gross, tax
                // and net fields.
                string header1 = pair.Key.ToString() + "\t";
                header1 = header1 + jobNumber.ToString() + "\t";
                header1 = header1 + endDate + "\t";
                jobValuesSection = pair.Value.ToString();
                string groupClass = mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t");
                // The first four fields are taken off jobValuesSection here. The loops below read
                // the rest in stored order.
                string regularRate = mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t");
                string equivalentRate = mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t");
                string totalWages = mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t");
                header1 = header1 + groupClass + "\t";
                header1 = header1 + totalWages.ToString() + "\t";
                // wages and taxes section
                header1 = header1 + FormatDecimalValue(gpAdd) + "\t";
                header1 = header1 + FormatDecimalValue(ssfTaxTotal) + "\t";
                header1 = header1 + FormatDecimalValue(medTaxTotal) + "\t";
                header1 = header1 + FormatDecimalValue(retTaxTotal) + "\t";
                header1 = header1 + FormatDecimalValue(penTaxTotal) + "\t";
                header1 = header1 + FormatDecimalValue(othTaxTotal) + "\t";
                // Net is gross plus additions minus all tax.
                header1 = header1 + FormatDecimalValue(gpAdd - totalTax) + "\t";
                header1 = header1 + regularRate + "\t";
                header1 = header1 + equivalentRate + "\t";
                // daily straight hours, overtime rate, daily overtime hours and empty fields
                for (i = 1; i <= 23; i++)
                {
                    header1 = header1 + mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t") + "\t";
                }
                // Federal tax and the separately tracked amount are placed between the two copied
                // blocks.
                header1 = header1 + FormatDecimalValue(fedTaxTotal) + "\t";
                header1 = header1 + FormatDecimalValue(flcctfTotal) + "\t";
                // class type, class price, overtime fringe rate, empty field and daily total hours
                for (i = 1; i <= 11; i++)
                {
                    header1 = header1 + mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t") + "\t";
                }
                // checkNumber comes from the first row of the last pay group read, and every line
                // uses that same value.
                header1 = header1 + checkNumber + "\t";
                // The last stored field is the class code value.
                header1 = header1 + mbStringModule.Str_Nxt_Stx(ref jobValuesSection, "\t") + "\t";
                // The same all-jobs hour total ends every line.
                header1 = header1 + totalHours.ToString() + "\t";

                tempStr.Add(header1);
            }
            return tempStr;
        }
        #endregion

        #region Company Data Calculations

        //Calculate the fringe benefit rates that will be submitted for certified records
        Dictionary<int, string> GetCompanyFringeBenefits(ZalriRix.Reporting.PayrollReports.ClcAry[] ClcPrp)
        {
            // Keyed by RecNum. The values are "letter<TAB>calculation name" strings, as
            // CreateCFBRecord expects.
            Dictionary<int, string> benefitTypes = new Dictionary<int, string>();
            // Starts at index 1, so element 0 is never read.
            for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
            {
                string benefitInfo = string.Empty;
                // Benefit types 1 to 12 each map to a single letter. Any other type leaves
                // benefitInfo empty.
                switch (ClcPrp[i].BnfTyp)
                {
                    case 1:
                        benefitInfo = "V" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 2:
                        benefitInfo = "P" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 3:
                        benefitInfo = "M" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 4:
                        benefitInfo = "O" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 5:
                        benefitInfo = "A" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 6:
                        benefitInfo = "B" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 7:
                        benefitInfo = "D" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 8:
                        benefitInfo = "H" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 9:
                        benefitInfo = "L" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 10:
                        benefitInfo = "S" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 11:
                        benefitInfo = "T" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 12:
                        benefitInfo = "U" + "\t" + ClcPrp[i].ClcNme;
                        break;
                }

                // Entries with an unmapped benefit type are left out.
                if (benefitInfo.Length > 0)
                {
                    // RecNum values must be distinct, because Add throws on a repeated key.
                    benefitTypes.Add(ClcPrp[i].RecNum, benefitInfo);
                }
            }

            return benefitTypes;
        }

        //Creates a CFB Map object to populate a CFB Submissions element
        SMB.IxteDex.Assemblers.CFBMap CreateCFBRecord(int calcNumber, string cfbInfo)
        {
            SMB.IxteDex.Assemblers.CFBMap Cfbm = new SMB.IxteDex.Assemblers.CFBMap();
            // Splits a GetCompanyFringeBenefits value: the first field is the type letter and the
            // second the description.
            string bnfType = mbStringModule.Str_Nxt_Stx(ref cfbInfo, "\t");
            string bnfDesc = mbStringModule.Str_Nxt_Stx(ref cfbInfo, "\t");
            Cfbm.SetData(SMB.IxteDex.eCFB.CalculationNumber, calcNumber.ToString());
            Cfbm.SetData(SMB.IxteDex.eCFB.BenefitType, bnfType);
            Cfbm.SetData(SMB.IxteDex.eCFB.BenefitDesc, bnfDesc);
            // The filler fields are set explicitly to empty strings.
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler18C, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler18H, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler160, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler161, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler162, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler163, "");
            Cfbm.SetData(SMB.IxteDex.eCFB.Filler164, "");

            return Cfbm;
        }

        //Creates a EFB Map object to populate an EFB Submissions element
        SMB.IxteDex.Assemblers.EFBMap CreateEFBRecord(int calcNumber, decimal efbRate)
        {
            SMB.IxteDex.Assemblers.EFBMap Efbm = new SMB.IxteDex.Assemblers.EFBMap();
            Efbm.SetData(SMB.IxteDex.eEFB.CalculationNumber, calcNumber.ToString());
            // The rate is written with decimal.ToString, so the output depends on the current
            // culture.
            Efbm.SetData(SMB.IxteDex.eEFB.EFBRate, efbRate.ToString());
            return Efbm;
        }

        //Create the element to designate self-insurance coverage for the company
        SMB.IxteDex.Assemblers.ALEMap CreateALERecord(bool companyIsSelfInsured, int[] fullTimeEmployeeCount, int[] allEmployeesCount)
        {
            SMB.IxteDex.Assemblers.ALEMap Alem = new SMB.IxteDex.Assemblers.ALEMap();
            // Filler2E is marked X only for self-insured companies. Otherwise it is not set.
            if (companyIsSelfInsured)
            {
                Alem.SetData(SMB.IxteDex.eALE.Filler2E, "X");
            }
            // Both arrays are read at indexes 1 to 12 for January through December, so each needs
            // at least 13 elements. Index 0 is ignored.
            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_JAN12, fullTimeEmployeeCount[1].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_JAN12, allEmployeesCount[1].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_FEB12, fullTimeEmployeeCount[2].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_FEB12, allEmployeesCount[2].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_MAR12, fullTimeEmployeeCount[3].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_MAR12, allEmployeesCount[3].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_APR12, fullTimeEmployeeCount[4].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_APR12, allEmployeesCount[4].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_MAY12, fullTimeEmployeeCount[5].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_MAY12, allEmployeesCount[5].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_JUN12, fullTimeEmployeeCount[6].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_JUN12, allEmployeesCount[6].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_JUL12, fullTimeEmployeeCount[7].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_JUL12, allEmployeesCount[7].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_AUG12, fullTimeEmployeeCount[8].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_AUG12, allEmployeesCount[8].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_SEP12, fullTimeEmployeeCount[9].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_SEP12, allEmployeesCount[9].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_OCT12, fullTimeEmployeeCount[10].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_OCT12, allEmployeesCount[10].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_NOV12, fullTimeEmployeeCount[11].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_NOV12, allEmployeesCount[11].ToString());

            Alem.SetData(SMB.IxteDex.eALE.FT_PREmployees_DEC12, fullTimeEmployeeCount[12].ToString());
            Alem.SetData(SMB.IxteDex.eALE.AllEmployees_DEC12, allEmployeesCount[12].ToString());

            return Alem;
        }
        #endregion
    }
}
