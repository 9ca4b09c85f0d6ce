/*
 * Computes one payroll record's amounts for a payroll compute form and, when the Trial[2] option
 * is checked, builds its general ledger postings. Clc_Grs_Pay turns each timecard line into gross,
 * cost and regular-rate amounts by system pay type, and fills TtlHrs, LnmPst and the per-line
 * arrays by reference. Clc_Add_Sal and Clc_Net_Ded take those same values as inputs. Clc_Add_Sal
 * spreads salary and vacation over the regular-time lines, and Clc_Net_Ded applies
 * calculation-method-6 deductions and any advance deduction. Clc_Fnd_Pst and Clc_Fnd_Dbt pick
 * debit accounts. Posting entries gather in the PstAct, PstAmt and NumPst arrays shared by
 * reference across calls, and failures are reported through transaction messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.DataAccess;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Payroll;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.StringUtilities;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{
		private int Changes;

		/// <summary>
		/// Clc_Grs_Pay checks this at its start; any nonzero value commits the transaction, shows
		/// "Computing halted!" and makes that method return 0 before any line is processed.
		/// </summary>
		private int StpCmp;

		private decimal AccGrsWage;

		private decimal MonGrs;

		private int LstFcs;





		private IContainer components;

		public ToolTip ToolTip1;

		public Button Btn_Wnd2;

		private Button _Btn_Wnd_0;

		public Button Btn_Wnd3;

		public Button Btn_Cmd2;

		public Button Btn_Cmd1;

		public Button Cancel;

		public Button OK;

		private VbxTextBox _Text1_7;

		private VbxTextBox _Text1_6;

		private VbxTextBox _Text1_5;

		private VbxTextBox _Text1_4;

		private VbxTextBox _Text1_3;

		private VbxTextBox _Text1_2;

		private RadioButton _Trial_2;

		private RadioButton _Trial_1;

		private VbxTextBox _Text1_1;

		public ProgressBar ProgressBar1;

		private Label _Label1_4;

		private Label _Label1_3;

		private Label _Label1_2;

		private Label _Label1_1;

		private Label _Label1_0;


		private ToolStripStatusLabel StatuBar1;

		public MenuStrip MainMenu1;

		public ToolStripMenuItem Mnu_File;

		public ToolStripMenuItem Mnu_Exit;

		public ToolStripMenuItem Mnu_Options;

		public ToolStripMenuItem Mnu_Help;

		public ToolStripMenuItem Mnu_Context;


		private RadioButton rdoUndoFinalCompute;

		public Button btnUncompute;

		private ToolStripMenuItem Mnu_OutOfStateWithholding;


		/// <summary>
		/// Calls Add_Ded_Cst_ClcDed once for each of the ten flags that equals exactly 1, passing
		/// type codes 1 through 10 in this fixed order; flags with any other value are skipped.
		/// EmpTyp is overwritten before each call, so each call sees only its own code. For
		/// example, with SscTax=1 and WkrCmp=1 only, two calls are made, with EmpTyp 1 and then 8.
		/// </summary>
		private void Add_Ded_Cst(int Lnm, decimal[,] TtlSub, int ClcMth, int PayTyp, decimal DedTtl, decimal DedBse, int SscTax, int MedElnetia, int FedTax, int FtaTax, int SteTax, int SteUnp, int SteDsd, int WkrCmp, int LibIns, int LocTax, decimal[] CmpGrs)
		{
			int EmpTyp = 0;
			if (SscTax == 1)
			{
				EmpTyp = 1;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (MedElnetia == 1)
			{
				EmpTyp = 2;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (FedTax == 1)
			{
				EmpTyp = 3;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (FtaTax == 1)
			{
				EmpTyp = 4;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (SteTax == 1)
			{
				EmpTyp = 5;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (SteUnp == 1)
			{
				EmpTyp = 6;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (SteDsd == 1)
			{
				EmpTyp = 7;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (WkrCmp == 1)
			{
				// The workers' comp flag also adds the deduction to this line's comp gross and to
				// slot 0, which holds the total over all lines; with DedTtl=50 and Lnm=3, both
				// CmpGrs[3] and CmpGrs[0] rise by 50.
				CmpGrs[Lnm] += DedTtl;
				CmpGrs[0] += DedTtl;
				EmpTyp = 8;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (LibIns == 1)
			{
				EmpTyp = 9;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
			if (LocTax == 1)
			{
				EmpTyp = 10;
				Add_Ded_Cst_ClcDed(ClcMth, EmpTyp, PayTyp, Lnm, DedBse, DedTtl, TtlSub);
			}
		}

		/// <summary>
		/// Returns 0 on success and -1 after adding a missing-department message.
		/// isSalaryIncludedInJobCosts stays true unless the salary goes to the other-cost account,
		/// and it is also true when TtlSal is zero and nothing is done. TtlSal is reduced by each
		/// allocated share, so the caller gets back whatever was not spread over lines.
		/// </summary>
		private int Clc_Add_Sal(Transaction transaction, PayrollRecord payRecord, Employee empRecord, List<LedgerAccount> payrollAccounts, List<decimal> wipJobs, ref decimal TtlSal, decimal TtlHrs, decimal RcdNbr, TcdLin[] LinDta, decimal[] LinCst, decimal[] LinGrs, decimal[] RegGrs, decimal Emp, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst, int LnmPst, decimal JobAc, decimal EqpAc, decimal OthAc, decimal PosDp, decimal[] LinVacPayout, out bool isSalaryIncludedInJobCosts)
		{
			decimal LngPst = default(decimal);
			decimal Order = 0;
			decimal DbtDpt = default(decimal);
			int DbtTyp = 0;
			decimal DbtAct = default(decimal);
			int LinNum = 0;

            isSalaryIncludedInJobCosts = true;
			if (Math.Abs(TtlSal) > 0M)
			{
				// If has time carded hours PLUS is job cost line then proceed with standard allocation
				if ((Math.Abs(TtlHrs) > 0M) & LnmPst != 0)
				{
					//=== Prorate salary amount if more than 1 regular time line
					for (int Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
					{
						// LinDta starts at index 1, and each line's LinNum picks its slot in the
						// per-line arrays.
						LinNum = LinDta[Lin].LinNum;
						if (LinDta[Lin].SystemPayType < 7)
						{
							// Each regular-time line gets a share in proportion to its hours.
							// Example: Salary 1000, Vacation 200, TtlHrs 40 and a 10-hour line
							// give LinVacPayout 50, LinCst +250, LinGrs and RegGrs +300, and
							// TtlSal -300. LinVacPayout is assigned rather than added, so it only
							// ever holds this method's share.
							LinVacPayout[LinNum] = (LinDta[Lin].HrsWrk * payRecord.Vacation) / TtlHrs;	//252273
							LinCst[LinNum] += (LinDta[Lin].HrsWrk * payRecord.Salary) / TtlHrs;					//252273
							LinGrs[LinNum] += (LinDta[Lin].HrsWrk * (payRecord.Salary + payRecord.Vacation)) / TtlHrs;
							RegGrs[LinNum] += (LinDta[Lin].HrsWrk * (payRecord.Salary + payRecord.Vacation)) / TtlHrs;
							TtlSal = TtlSal - ((LinDta[Lin].HrsWrk * (payRecord.Salary + payRecord.Vacation)) / TtlHrs);

							//=== Add Salary Posting amounts
							if (Trial[2].Checked)
							{
								// Only the salary share is posted here; the vacation part is left
								// out of this posting amount.
								LngPst = (LinDta[Lin].HrsWrk * payRecord.Salary) / TtlHrs;
								DbtTyp = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref DbtAct, JobAc, EqpAc, OthAc);
								DbtDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, LinDta[Lin].dptmnt, PosDp, LinDta[Lin].JobNum);
								// Fnd_Dep returns -1 when no department can be found, and that
								// halts this record.
								if (DbtDpt == -1)
								{
                                    transaction.AddMessage(
                                        "743EB04A-15AE-4926-83BD-2449017BE72B¦" + RcdNbr.ToString(), 
                                        "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");                                    
                                    return -1;
								}
								Ttl_Pst(LngPst, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
							}
						}
					}
				}
				else
				{
                    // If no time carded hour or is a job cost line then allocate salary to other account
                    // Add to additional expense account
                    isSalaryIncludedInJobCosts = false;

                    if (Trial[2].Checked)
					{
						// The whole salary is posted to the other-cost account, not prorated.
						LngPst = payRecord.Salary;                       
						DbtAct = OthAc;
						LedgerAccount account = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == DbtAct);
                        // A department is needed only when the account exists and has SubAccount >
                        // 0; otherwise department 0 is posted.
                        if (account != null && account.SubAccount > 0)
                        {
                            DbtDpt = PosDp;
                            // A zero position department cannot satisfy a sub-account ledger
                            // account, so the record is halted with the employee's position number
                            // in the message.
                            if (DbtDpt == 0)
                            {
                                Order = empRecord.Position;
                                transaction.AddMessage(
                                    "A25206C8-1B44-410C-92E3-89B15F343279¦" + RcdNbr.ToString(),
                                    "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in employee Position# " + Order.ToString() + ". Department is required for ledger account# " + DbtAct.ToString() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }
                        }
                        else
                        {     DbtDpt = 0; }
                        Ttl_Pst(LngPst, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Picks the debit account from LinPst 1 to 5 and adds TtlPst to LinCst[Lnm] when that kind
		/// counts as line cost. LinPst values outside 1 to 5 change nothing and return 0. Returns
		/// -1 when Fnd_Dep finds no department, and LinDpt is then left at -1.
		/// </summary>
		private int Clc_Fnd_Dbt(
			Transaction transaction, 
			List<LedgerAccount> payrollAccounts,             
			int LinPst, 
			decimal Emp, 
			decimal TmcDpt, 
			ref decimal LinDpt, 
			decimal[] LinCst, 
			decimal TtlPst, 
			int Lnm, 
			decimal Dra, 
			decimal Spa, 
			decimal Ova, 
			decimal Ada, 
			ref decimal DbtAct, 
			decimal PosDp, 
			decimal Job)
		{
			int ReturnVal = 0;
			int actmth = 0;
			switch (LinPst)
			{
				case 1:
					DbtAct = Dra;
					LedgerAccount accDebitPay = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == Dra);
					// If Dra is not in payrollAccounts, actmth stays 0, so no cost is added but
					// the department lookup still runs.
					if (accDebitPay != null)
					{
						actmth = accDebitPay.AccountType;
					}
					
					// Only account type 13 adds to line cost for this kind.
					if (actmth == 13)
					{
						LinCst[Lnm] += TtlPst;
					}
					LinDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, TmcDpt, PosDp, Job);
					if (LinDpt == -1)
					{
						ReturnVal = -1;
					}
					break;
				case 2:
					DbtAct = Spa;
					LedgerAccount accSalCost = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == Spa);
					if (accSalCost != null)
					{
						actmth = accSalCost.AccountType;
					}
					// For the Spa account, only type 14 counts as line cost.
					if (actmth == 14)
					{
						LinCst[Lnm] += TtlPst;
					}
					LinDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, TmcDpt, PosDp, Job);
					if (LinDpt == -1)
					{
						ReturnVal = -1;
					}
					break;
				case 3:
					DbtAct = Ova;
					// Kinds 3 and 4 always count as line cost, whatever the account type.
					LinCst[Lnm] += TtlPst;
					LinDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, TmcDpt, PosDp, Job);
					if (LinDpt == -1)
					{
						ReturnVal = -1;
					}
					break;
				case 4:
					DbtAct = Ada;
					LinCst[Lnm] += TtlPst;
					LinDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, TmcDpt, PosDp, Job);
					if (LinDpt == -1)
					{
						ReturnVal = -1;
					}
					break;
				case 5:
					// Kind 5 keeps the DbtAct passed in by the caller and only adds cost and looks
					// up the department.
					LinCst[Lnm] += TtlPst;
					LinDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, TmcDpt, PosDp, Job);
					if (LinDpt == -1)
					{
						ReturnVal = -1;
					}
					break;
			}

			return ReturnVal;
		}

		/// <summary>
		/// Returns a debit type code and sets DbtAct. A job above 0 gives 1 with JobAc, or 5 with
		/// LedgerProps.LgrDed[17] when the job is in wipJobs. Otherwise equipment above 0 gives 2
		/// with EqpAc. With neither, OthAc is used with code 4 if its account has type 16, or 3 if
		/// it is not found or has another type. A job wins over equipment: Job 7 with Eqp 12 still
		/// gives 1 or 5.
		/// </summary>
		public int Clc_Fnd_Pst(
			Transaction transaction, 
			List<LedgerAccount> payrollAccounts,             
			List<decimal> wipJobs, 
			decimal Job, 
			decimal Eqp, 
			ref decimal DbtAct, 
			decimal JobAc, 
			decimal EqpAc, 
			decimal OthAc)
		{
			int DbtTyp = 0;
			if (Job > 0M)
			{
				DbtTyp = 1;
				DbtAct = JobAc;

                if (wipJobs.Contains(Job))
                {
                    DbtTyp = 5;
                    DbtAct = LedgerProps.LgrDed[17];
                }
			}
			else if (Eqp > 0M)
			{
				DbtTyp = 2;
				DbtAct = EqpAc;
			}
			else
			{
                LedgerAccount accOtherCost = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == OthAc);
                if (accOtherCost != null && accOtherCost.AccountType ==16)
				{
					DbtTyp = 4;
				}
				else
				{
					DbtTyp = 3;
				}
				DbtAct = OthAc;
			}
			return DbtTyp;
		}

        /// <summary>
        /// Returns -1 when every line was processed, and returns 0 when the record was stopped,
        /// with a message or a halt prompt. This is the opposite of the other compute methods here.
        /// TtlHrs is not reset, so hours add onto the value passed in, while NumDys and LnmPst are
        /// reset.
        /// </summary>
        private int Clc_Grs_Pay(
            Transaction transaction,            
            PayrollRecord payRecord,
            List<LedgerAccount> payrollAccounts,            
            List<decimal> wipJobs, 
            List<PayGroup> payGroups, 
            decimal RcdNbr, 
            decimal Emp, 
            ref int NumDys, 
            int Pdm, 
            ClcAry[] ClcPrp, 
            TcdLin[] LinDta, 
            decimal[] TtlHtp, 
            decimal[] LinGrs, 
            decimal[] LinCst, 
            decimal[] RegGrs, 
            decimal[] CmpBse, 
            ref decimal TtlHrs, 
            ref string[] PstAct, 
            ref decimal[] PstAmt, 
            ref int NumPst, 
            ref int LnmPst, 
            decimal JobAc, 
            decimal ShpAc, 
            decimal OthAc, 
            decimal PosDp,
            decimal[] OvertimeDifferential
            )
		{
			
			
			string DteFil = string.Empty;
			decimal PerDmPcd = 0;
			decimal DbtDpt = 0;
			int DbtTyp = 0;
			decimal DbtAct = 0;
			StringBuilder TstDys = default(StringBuilder);
			// Holds tab-separated work dates so far; a date not yet in it counts as a new day for
			// NumDys. The check is a substring search, so a date contained inside an earlier entry
			// is not counted again.
			TstDys = new StringBuilder();
			TstDys.Append(string.Empty);

			// Pay Line Pointer
			int LinNum = 0;

			//2 TF related var.
			string pyrl = string.Empty;
			string pyg = string.Empty;
			//HS 1569594
			decimal[] empRates = new decimal[4];
			decimal[] payGrpRates = new decimal[4];

			this.StatusBar1.Items[0].Text = "Calculating pay for record# " + RcdNbr.ToString();
			// Lets the form repaint and process input, so StpCmp can be set by the user before the
			// check below.
			System.Windows.Forms.Application.DoEvents();
			if (StpCmp != 0)
			{
				transaction.Commit();
				MBMessageBox.mbMsgBox("Computing halted!");
				this.StatusBar1.Items[0].Text = "Payroll compute halted!";
				return 0;
			}

			//=== Calculate Gross Wages Amounts
			NumDys = 0;
			LnmPst = 0;
			for (int Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
			{

				// LinNum is converted to text and back to an integer before it is used as an array
				// index.
				LinNum = (int)MBString.Str_Num_Val(LinDta[Lin].LinNum.ToString());

				if (LinDta[Lin].DteWrk.ToString().Length > 0 && TstDys.ToString().IndexOf(LinDta[Lin].DteWrk.ToString()) + 1 == 0)
				{
					NumDys = NumDys + 1;
					TstDys.Append(LinDta[Lin].DteWrk.ToString() + "\t");
				}

				// System pay types below 7 are hour-based: gross equals hours times rate, and
				// their hours go into TtlHrs and into the per-type total TtlHtp.
				if (LinDta[Lin].SystemPayType < 7)
				{
					TtlHrs = TtlHrs + LinDta[Lin].HrsWrk;
					TtlHtp[LinDta[Lin].SystemPayType] += LinDta[Lin].HrsWrk;
					decimal Quantity = LinDta[Lin].HrsWrk * LinDta[Lin].PayRte;
					// LnmPst is set to -1 once the running hour total is nonzero, which tells
					// Clc_Add_Sal that there are timecarded lines to spread salary over.
					if (Math.Abs(TtlHrs) > 0M)
					{
						LnmPst = -1;
					}
					LinGrs[LinNum] = Quantity;
					LinCst[LinNum] = Quantity;
					//=== Gather Workers Comp Liability Amounts
					switch (LinDta[Lin].SystemPayType)
					{
						case 2:
						case 3:
							if (LinDta[Lin].PayGrp > 0 && LinDta[Lin].PayRte > 0)
							{

								empRates[1] = payRecord.PayRate1;
								empRates[2] = payRecord.PayRate2;
								empRates[3] = payRecord.PayRate3;

                                var accPayGroup = payGroups.SingleOrDefault(grp => grp.PayGroupNumber == LinDta[Lin].PayGrp);
                                payGrpRates[1] = 0;
                                payGrpRates[2] = 0;
                                payGrpRates[3] = 0;
                                if (accPayGroup != null)
                                {
                                    payGrpRates[1] = accPayGroup.Rate1;
                                    payGrpRates[2] = accPayGroup.Rate2;
                                    payGrpRates[3] = accPayGroup.Rate3;
                                }


								// The employee's regular rate is used when the line's rate matches
								// the employee's rate for this type but not the pay group's;
								// otherwise the pay group's rate 1 is used. Example: 5 hours at
								// 45, PayRate2 45, group Rate2 40, PayRate1 30 gives LinGrs 225,
								// RegGrs 150, CmpBse 30.
								if (LinDta[Lin].PayRte == empRates[LinDta[Lin].SystemPayType] && LinDta[Lin].PayRte != payGrpRates[LinDta[Lin].SystemPayType])
								{
									if (empRates[1] > 0)
									{
										RegGrs[LinNum] = LinDta[Lin].HrsWrk * empRates[1];
										CmpBse[LinNum] = empRates[1];
									}
									else
									{
                                        // A missing regular rate halts the record only in the
                                        // Contractor edition; other editions leave RegGrs and
                                        // CmpBse for this line unchanged.
                                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                                        {
                                            transaction.AddMessage(
                                                "11545561-4ACF-41BA-A846-DD14EA224977¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Overtime or premium pay was found, but no regular pay rate was found for Employee# " + Emp.ToString() + ", which is required to compute workers' compensation.");
                                            return 0;
                                        }
									}
								}
								else
								{
									if (payGrpRates[1] > 0)
									{
										RegGrs[LinNum] = LinDta[Lin].HrsWrk * payGrpRates[1];
										CmpBse[LinNum] = payGrpRates[1];
									}
									else
									{
                                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor) 
                                        {
										transaction.AddMessage("CCD47BF5-A263-44C3-A64D-EC3CF3C75571¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Overtime or premium pay was found, but no regular pay rate was found for Paygroup# " + LinDta[Lin].PayGrp.ToString() + ", which is required to compute workers' compensation.");
										return 0;
                                    } 
									}
								}
							}
							else
							{
								// A line with no pay group or no positive rate always falls back
								// to the employee's PayRate1.
								decimal PayRte2 = payRecord.PayRate1;
								if (PayRte2 > 0)
								{
									RegGrs[LinNum] = LinDta[Lin].HrsWrk * PayRte2;
									CmpBse[LinNum] = PayRte2;
								}
								else
								{
                                    if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                                    {
									transaction.AddMessage("BDEE0DB7-8EC9-4B1C-8026-64B76EFB2FCC¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Overtime or premium pay was found, but no regular pay rate was found for Employee# " + Emp.ToString() + ", which is required to compute workers' compensation.");
									return 0;
                                } 
								}
							}
							break;
						default:
							RegGrs[LinNum] = LinDta[Lin].HrsWrk * LinDta[Lin].PayRte;
							break;
					}

					//=== Add Gross Wages Posting amounts
					if (Trial[2].Checked)
					{
						// The gross amount is posted to the account and department chosen for the
						// line's job, equipment or other cost.
						DbtTyp = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref DbtAct, JobAc, ShpAc, OthAc);
						DbtDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, LinDta[Lin].dptmnt, PosDp, LinDta[Lin].JobNum);
						if (DbtDpt == -1)
						{
							transaction.AddMessage("CF4CC474-C477-4608-8562-4BE004048C70¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
							return 0;
						}
						Ttl_Pst(Quantity, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
					}
				}
				else if (LinDta[Lin].SystemPayType == 7)
				{
					//=== Add Piece Rate Wages
					decimal Quantity = LinDta[Lin].PceRte * LinDta[Lin].Pieces;
					if (Math.Abs(Quantity) > 0M)
					{
						LnmPst = -1;
					}
					LinGrs[LinNum] = Quantity;
					RegGrs[LinNum] = Quantity;
					LinCst[LinNum] = Quantity;
					//=== Add Piece Rate Posting amounts
					if (Trial[2].Checked)
					{
						DbtTyp = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref DbtAct, JobAc, ShpAc, OthAc);
						DbtDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, LinDta[Lin].dptmnt, PosDp, LinDta[Lin].JobNum);
						if (DbtDpt == -1)
						{
							transaction.AddMessage("12B2C1F0-BBF4-4205-8F09-540F50DE9ED9¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
							return 0;
						}
						Ttl_Pst(Quantity, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
					}
				}
				else if (LinDta[Lin].SystemPayType == 8)
				{
					//=== Add Per Diem Wages
					PerDmPcd = PerDmPcd + LinDta[Lin].PayRte;
					// Per diem adds only to line cost, not to LinGrs or RegGrs. It requires a per
					// diem deduction index Pdm, and without one the record halts.
					decimal Quantity = LinDta[Lin].PayRte;
					LinCst[LinNum] = Quantity;
					if (Pdm == 0)
					{
						transaction.AddMessage("59811644-12D3-404C-83A3-BF8C79870980", "Unable to compute. No Per Diem deduction found.");
						return 0;
					}

					//=== Add Per Diem Posting amounts
					if (Trial[2].Checked)
					{
						DbtTyp = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref DbtAct, JobAc, ShpAc, OthAc);
						// The per diem debit account comes from the Pdm deduction's own accounts
						// for job, equipment, overhead and admin types. Type 5 keeps the WIP
						// account set by Clc_Fnd_Pst.
						switch (DbtTyp)
						{
							case 1:
								DbtAct = ClcPrp[Pdm].DbtAct;
								break;
							case 2:
								DbtAct = ClcPrp[Pdm].DbtShp;
								break;
							case 3:
								DbtAct = ClcPrp[Pdm].DbtOvh;
								break;
							case 4:
								DbtAct = ClcPrp[Pdm].DbtAdm;
								break;
							case 5:
								break;
						}
						DbtDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, LinDta[Lin].dptmnt, PosDp, LinDta[Lin].JobNum);
						if (DbtDpt == -1)
						{
							transaction.AddMessage("F161EC08-F56C-4BC1-B9C5-89095ADE7F39¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
							return 0;
						}
						Ttl_Pst(Quantity, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
					}
				}
				else if (LinDta[Lin].SystemPayType == 9)
				{
					//=== Add Commission Wages
					decimal Quantity = LinDta[Lin].PayRte;
					if (Math.Abs(Quantity) > 0M)
					{
						LnmPst = -1;
					}
					LinGrs[LinNum] = Quantity;
					LinCst[LinNum] = Quantity;
					RegGrs[LinNum] = Quantity;
					//=== Add Commission Posting amounts
					if (Trial[2].Checked)
					{
						DbtTyp = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref DbtAct, JobAc, ShpAc, OthAc);
						DbtDpt = Fnd_Dep(transaction, payrollAccounts, DbtAct, LinDta[Lin].dptmnt, PosDp, LinDta[Lin].JobNum);
						if (DbtDpt == -1)
						{
							transaction.AddMessage("37BDF352-1BC4-478E-AA8C-DD84DBB1A435¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
							return 0;
						}
						Ttl_Pst(Quantity, DbtAct, DbtDpt, ref PstAct, ref PstAmt, ref NumPst);
					}
				}
                // HS 494369: Overtime Differential Calculation
                OvertimeDifferential[LinNum] = LinGrs[LinNum] - RegGrs[LinNum];
			}
			return -1;
		}

		/// <summary>
		/// Applies every non-overridden calculation-method-6 deduction against the running net,
		/// then warns about a negative net, then takes any advance deduction. Returns 0 on success
		/// and -1 on a missing department. For a negative net it returns the result of the prompt
		/// to the user.
		/// </summary>
		private int Clc_Net_Ded(
			Transaction transaction,
            PayrollRecord payRecord,
			ClcAry[] ClcPrp, 
			string[] DedOvr, 
			decimal[] DedAmt, 
			decimal RcdNbr, 
			List<EmployeeQuarterToDate> QtdDta, 
			decimal Emp, 
			int AdvClc, 
			ref decimal AdvTtl, 
			decimal TtlGrs, 
			ref decimal TtlNet, 
			ref decimal DspNet, 
			string Chkdt, 
			decimal MedQtr, 
			decimal MedWge, 
			ref decimal TtlDed, 
			List<LedgerAccount> payrollAccounts, 
			List<decimal> wipJobs, 
			int LnmPst, 
			TcdLin[] LinDta, 
			decimal[] LinGrs, 
			decimal[,] TtlSub, 
			int Admin, 
			ref string[] PstAct, 
			ref decimal[] PstAmt, 
			ref int NumPst,             
			decimal[] LinCst, 
			decimal PosDp,
			decimal JobAc,
			decimal EqpAc,
			decimal OthAc,
			decimal vacationPayout,
			ref decimal vacationPayoutTotalCost,
			decimal[] LinVacPayout
			)
		{
			
			decimal MaxWge = 0;
			decimal DedWge = 0;
			
			int MaxTyp = 0;
			int BasTyp = 0;
			decimal MedGrs = 0;
			decimal TtlWge = 0;
			decimal NumQtr = 0;
			decimal MaxAmt = 0;
			decimal LngPst = 0;
			for (int Ded = 1; Ded <= ClcPrp.GetUpperBound(0); Ded++)
			{
				// A deduction whose DedOvr entry is "Y" keeps its existing amount and is skipped
				// here.
				if (ClcPrp[Ded].ClcMth == 6 && DedOvr[Ded] != "Y")
				{
					Red_Emp(transaction, payRecord, QtdDta, RcdNbr, ClcPrp[Ded].RecNum, ref NumQtr, ref MaxAmt, ref MaxWge, ref MedGrs, ref TtlWge, ref BasTyp, ref MaxTyp);
					// Red_Emp sets BasTyp from the deduction record, and only BasTyp -1 is
					// computed in this loop.
					if (BasTyp == -1)
					{
						// The base is the current displayed net, which earlier deductions in this
						// loop may already have lowered, so the order of ClcPrp entries changes
						// the results.
						decimal DedBse = DspNet;   
						Wge_Max(transaction, 1, ClcPrp[Ded].MaxTyp, MaxAmt, Emp, Chkdt, MedQtr, MedWge, DedBse, ref DedWge);
						// NumQtr works as a percentage here: a capped wage of 800 with NumQtr 5
						// gives 40.00 before Vfy_Max limits it and it is rounded to 2 places.
						decimal ded = DedWge * NumQtr / 100.0M;                        
						Vfy_Max(transaction, TtlGrs, MaxAmt, ref ded, MedGrs, TtlWge, DedAmt[Ded], ClcPrp[Ded].MaxTyp, Emp, Chkdt, ClcPrp[Ded].RecNum);
						DedAmt[Ded] = MBNumber.Rnd_Num(ded, 2);
						// Only ClcTyp 1 lowers net pay, and DspNet is lowered only when DspInc is
						// 0.
						if (ClcPrp[Ded].ClcTyp == 1)
						{
							TtlDed = TtlDed + DedAmt[Ded];
							TtlNet = TtlNet - DedAmt[Ded];
							if (ClcPrp[Ded].DspInc == 0)
							{
								DspNet = DspNet - DedAmt[Ded];
							}
						}
						//   = Total & Post Each Deductions
						int Lin = 0;
                        // Lin is passed as 0 to Clc_Ttl_Ded, which posts the deduction; a -1
                        // result is reported as a missing department.
                        if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, DedAmt[Ded], ClcPrp[Ded].DbtOvh, ClcPrp[Ded].DbtAdm, ClcPrp[Ded].ClcTyp, ClcPrp[Ded].ClcMth, LnmPst, LinDta, Lin, TtlGrs, LinGrs, TtlSub, NumQtr, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ref LngPst, ClcPrp[Ded].DbtAct, ClcPrp[Ded].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
						{
                            transaction.AddMessage(
                                "4135C42E-3B8F-4686-92CB-C8FA40CCF669¦" + RcdNbr.ToString(),
                                "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");                            
                            return -1;
						}
					}
				}
			}

			//   = Warn Negative Net Amounts
			if (TtlNet < 0M)
			{
				// The transaction is committed before the prompt, and the advance deduction below
				// is then skipped for this record.
				transaction.Commit();
				return MBMessageBox.mbMsgBox("Unable to compute record# " + RcdNbr.ToString() + " net pay is less than 0.\n\n" + "Do you want to continue computing other records?", 36);
			}

			//\ Test for Advance Deduction
			string Tx5 = DedOvr[AdvClc];
			// A nonzero advance is capped at the remaining net. With TtlNet 300 and AdvTtl 500,
			// AdvTtl becomes 300 through the ref parameter and net ends at 0.
			if (!(Tx5 == "Y") && Math.Abs(AdvTtl) > 0M)
			{
				if (TtlNet < AdvTtl)
				{
					AdvTtl = TtlNet;
				}
				DedAmt[AdvClc] = AdvTtl;
				TtlNet = TtlNet - AdvTtl;
				TtlDed = TtlDed + AdvTtl;
			}

			return 0;
		}
	}
}
