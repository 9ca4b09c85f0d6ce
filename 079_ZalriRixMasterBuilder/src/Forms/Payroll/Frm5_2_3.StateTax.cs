/*
 * Loads the payroll calculation setups from the PayDed table into a one-based ClcPrp array, with
 * slot 0 unused. It then checks the social insurance default maximums against the loaded US or
 * Canadian tax tables, spreads an employer cost across ledger accounts in proportion to timecard
 * line gross, and splits a check's state wages into per-state buckets. The form state involved is
 * shared: MBTax or MBTax_Canada must hold the current tables before the maximum check, and the
 * Trial[2] and reciprocal-withholding menu checks change what gets posted and which wages move
 * between states. The cost and wage arrays are passed in and appended to or changed in place.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Globalization;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.SystemManager;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax.Canada.Interfaces;
using ZalriRix.SageI360;
using ZalriRix.StatusManager;
using ZalriRix.StringUtilities;
using ZalriRix.SystemTools;
using ZalriRix.SystemTools.DateUtilities;
using ZalriRix.ValidationUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{
		/// <summary>
		/// Current US tax table; VerifyFederalTaxMaximums reads its social security maximums and
		/// tax year in the Complete edition, so it must be set before that call.
		/// </summary>
		private ZalriRix.PayrollTax.PayrollTaxes MBTax;
		/// <summary>
		/// Canadian tax table, read for the CPP, second CPP, EI, QPP and second QPP maximums in the
		/// Canada edition.
		/// </summary>
		private ZalriRix.PayrollTax.PayrollTaxes_Canada MBTax_Canada;

		/// <summary>
		/// Clc_Red_Ded writes a progress message into its first item, so the strip needs at least
		/// one item.
		/// </summary>
		public StatusStrip StatusBar1;
		/// <summary>
		/// Checked in the Complete edition, this lets Clc_Ste_Tax leave a local-tax state's wages
		/// in the home-state bucket.
		/// </summary>
		private ToolStripMenuItem Mnu_ReciprocalStateIncomeTaxWithholding;


		/// <summary>
		/// Fills ClcPrp from index 1 in record-number order, returning 0 and setting Cnt to the row
		/// count. If a calculation of type 2 to 4 lacks a ledger account, it shows a message box
		/// and returns -1, leaving ClcPrp partly filled and Cnt unchanged. Pdm gets the array
		/// index, not the record number, of the last tax type 15 row and is untouched if there is
		/// none. The out value is the record number of the last tax type 7 row for AL, or 0.
		/// </summary>
		private int Clc_Red_Ded(ref ClcAry[] ClcPrp, ref int Pdm, ref int Cnt, out int alabamaStateIncomeTaxCalcNumber)
		{
			// Counts rows read, so it is also the array index of the current row and finally
			// becomes Cnt; the method itself returns only 0 or -1.
			int functionReturnValue = 0;
			alabamaStateIncomeTaxCalcNumber = 0;

			// The 35 columns here line up in order with flds_in indexes 1 to 35 below, so adding
			// or moving a column shifts every assignment.
			string flds = "recnum,clcnme,dbtact,dbtshp,dbtovh,dbtadm,taxste,taxloc,taxtyp,clctyp,clcmth,bsdded,maxtyp,uninum,bnftyp," +
				"ssctax,medcre,fedtax,ftatax,stetax,steunp,stedsb,wkrcmp,libins,";
			flds += "loctax,benovr,dspchk,empsub,exmdol,addexm,dspinc,shrtyp,dftrte,dftmax,exdfrl";

			string SQLStr = string.Empty;
			SQLStr = "Select " + flds + " From PayDed Order By payded.recnum";

			StatusBar1.Items[0].Text = "Reading payroll calculations";

			string[] flds_in = new string[36];
			// Each string in the list is one row, split into its fields by ConvertToStringArray.
			RowData _data = DatabaseConnection.singleton.Database.ReadData(SQLStr);
			List<string> _list = _data.GetFieldData();
			foreach (string row in _list)
			{
				flds_in = row.ConvertToStringArray();

				functionReturnValue += 1;

				// Growing by one per row keeps the array exactly count + 1 long, so index k holds
				// the k-th row read.
				Array.Resize(ref ClcPrp, functionReturnValue + 1);
				ClcPrp[functionReturnValue].RecNum = (int)flds_in[1].Str_Num_Val();
				ClcPrp[functionReturnValue].ClcNme = flds_in[2];
				ClcPrp[functionReturnValue].DbtAct = flds_in[3].Str_Num_Val();
				ClcPrp[functionReturnValue].DbtShp = flds_in[4].Str_Num_Val();
				ClcPrp[functionReturnValue].DbtOvh = flds_in[5].Str_Num_Val();
				ClcPrp[functionReturnValue].DbtAdm = flds_in[6].Str_Num_Val();
				ClcPrp[functionReturnValue].TaxSte = flds_in[7];
				ClcPrp[functionReturnValue].TaxLoc = (int)flds_in[8].Str_Num_Val();
				ClcPrp[functionReturnValue].TaxTyp = (int)flds_in[9].Str_Num_Val();
				// A negative tax type is stored as 0.
				if (ClcPrp[functionReturnValue].TaxTyp < 0)
				{
					ClcPrp[functionReturnValue].TaxTyp = 0;
				}
				ClcPrp[functionReturnValue].ClcTyp = (int)flds_in[10].Str_Num_Val();
				ClcPrp[functionReturnValue].ClcMth = (int)flds_in[11].Str_Num_Val();
				ClcPrp[functionReturnValue].BsdDed = (int)flds_in[12].Str_Num_Val();
				ClcPrp[functionReturnValue].MaxTyp = (int)flds_in[13].Str_Num_Val();
				ClcPrp[functionReturnValue].UniNum = (int)flds_in[14].Str_Num_Val();
				ClcPrp[functionReturnValue].BnfTyp = (int)flds_in[15].Str_Num_Val();
				ClcPrp[functionReturnValue].SscTax = (int)flds_in[16].Str_Num_Val();
				ClcPrp[functionReturnValue].MedElnetia = (int)flds_in[17].Str_Num_Val();
				ClcPrp[functionReturnValue].FedTax = (int)flds_in[18].Str_Num_Val();
				ClcPrp[functionReturnValue].FtaTax = (int)flds_in[19].Str_Num_Val();
				ClcPrp[functionReturnValue].SteTax = (int)flds_in[20].Str_Num_Val();
				ClcPrp[functionReturnValue].SteUnp = (int)flds_in[21].Str_Num_Val();
				ClcPrp[functionReturnValue].SteDsb = (int)flds_in[22].Str_Num_Val();
				ClcPrp[functionReturnValue].WkrCmp = (int)flds_in[23].Str_Num_Val();
				ClcPrp[functionReturnValue].LibIns = (int)flds_in[24].Str_Num_Val();
				ClcPrp[functionReturnValue].LocTax = (int)flds_in[25].Str_Num_Val();
				ClcPrp[functionReturnValue].BenOvr = (int)flds_in[26].Str_Num_Val();
				ClcPrp[functionReturnValue].DspChk = (int)flds_in[27].Str_Num_Val();
				ClcPrp[functionReturnValue].EmpSub = (int)flds_in[28].Str_Num_Val();
				ClcPrp[functionReturnValue].ExmDol = flds_in[29].Str_Num_Val();
				ClcPrp[functionReturnValue].AddExm = flds_in[30].Str_Num_Val();
				ClcPrp[functionReturnValue].DspInc = (int)flds_in[31].Str_Num_Val();
				ClcPrp[functionReturnValue].ShrTyp = (int)flds_in[32].Str_Num_Val();
				ClcPrp[functionReturnValue].DftRte = flds_in[33].Str_Num_Val();
				ClcPrp[functionReturnValue].DftMax = flds_in[34].Str_Num_Val();
				ClcPrp[functionReturnValue].ExDfrl = (int)flds_in[35].Str_Num_Val();

				if (ClcPrp[functionReturnValue].ClcTyp > 1 && ClcPrp[functionReturnValue].ClcTyp < 5)
				{
					// Because && binds tighter than ||, a zero shipping account fails only when
					// Is_Equipment_Available is true, while a zero main, overhead or admin account
					// always fails. Example: DbtShp 0 with equipment unavailable and the other
					// three nonzero passes.
					if (ClcPrp[functionReturnValue].DbtAct == 0 || (ClcPrp[functionReturnValue].DbtShp == 0 && AppInit.GateKeeper.Is_Equipment_Available() || ClcPrp[functionReturnValue].DbtOvh == 0 || ClcPrp[functionReturnValue].DbtAdm == 0))
					{
						MBMessageBox.mbMsgBox("Unable to compute payroll. Missing ledger account(s) on " + ClcPrp[functionReturnValue].ClcNme);
						return -1;
					}
				}
				// Later rows overwrite earlier ones, so with several tax type 15 rows Pdm ends at
				// the index of the last one.
				if (ClcPrp[functionReturnValue].TaxTyp == 15)
				{
					Pdm = functionReturnValue;
				}
				if (ClcPrp[functionReturnValue].TaxTyp == 7 && ClcPrp[functionReturnValue].TaxSte == "AL")
				{
					alabamaStateIncomeTaxCalcNumber = ClcPrp[functionReturnValue].RecNum;
				}
			}

			// Reached only when every row passed the ledger check; an empty table gives Cnt 0 and
			// leaves ClcPrp as passed in.
			Cnt = functionReturnValue;
			return 0;
		}


		// Warns when a calculation's default maximum differs from the current tax tables.
		// Returns false if the user chooses not to compute payroll with the wrong maximum.
		private bool VerifyFederalTaxMaximums(ClcAry[] ClcPrp)
		{
			// {0} receives the calculation name, {1} the tax year and {2} the formatted correct
			// maximum.
			string msg = "Warning: The default maximum for the {0} calculation is incorrect. The correct maximum for {1} is ${2}.\n\n"
				+ "To update the default maximum, use menu 5-3-1 Payroll Calculations. After correcting the default maximum, "
                + "select Options > Update Employees > Update Maximum Only > ALL Employees with this Calculation "
                + "to save the calculation and apply this change to all employee records."
				+ "\n\nDo you want to compute payroll using the wrong maximum?";

			ClcAry clcEmployeeSocialIns;
			ClcAry clcEmployerSocialIns;

			// Only the Complete and Canada editions are checked; any other edition returns true
			// without prompting.
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Complete) {
				// US Payroll Calculations
				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 1);
				// MaxTyp 4 is compared with a wage-base maximum and MaxTyp 8 with a dollar
				// maximum; other MaxTyp values are not checked. Example: MaxTyp 4, DftMax 100000
				// and a table value of 110000 give one prompt.
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax.EmployeeSocialSecurityMaxWage)
				{
					// A No answer ends the whole check at once with false, so no later calculation
					// is prompted; any other answer moves on to the next comparison.
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax.TaxYear, MBString.Str_Fmt_Cur(MBTax.EmployeeSocialSecurityMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}
				if(clcEmployeeSocialIns.MaxTyp == 8 && clcEmployeeSocialIns.DftMax != MBTax.EmployeeSocialSecurityMaxDollars)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax.TaxYear, MBString.Str_Fmt_Cur(MBTax.EmployeeSocialSecurityMaxDollars)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 3);
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax.EmployerSocialSecurityMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax.TaxYear, MBString.Str_Fmt_Cur(MBTax.EmployerSocialSecurityMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}
				if(clcEmployerSocialIns.MaxTyp == 8 && clcEmployerSocialIns.DftMax != MBTax.EmployerSocialSecurityMaxDollars)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax.TaxYear, MBString.Str_Fmt_Cur(MBTax.EmployerSocialSecurityMaxDollars)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}
			} else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada) {
				// Canada Payroll Calculations
				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 1);
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax_Canada.EmployeeCPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployeeCPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 3);
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax_Canada.EmployerCPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployerCPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 20);
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax_Canada.SecondCPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.SecondCPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 21);
				// The employee calculation of type 20 and this employer calculation are both
				// compared with SecondCPPMaxWage.
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax_Canada.SecondCPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.SecondCPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 2);
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax_Canada.EmployeeEIMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployeeEIMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 4);
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax_Canada.EmployerEIMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployerEIMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 8);
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax_Canada.EmployeeQPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployeeQPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 9);
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax_Canada.EmployerQPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.EmployerQPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployeeSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 22);
				if(clcEmployeeSocialIns.MaxTyp == 4 && clcEmployeeSocialIns.DftMax != MBTax_Canada.SecondQPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployeeSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.SecondQPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}

				clcEmployerSocialIns = ClcPrp.FirstOrDefault(x => x.TaxTyp == 23);
				// Types 22 and 23 are likewise both compared with SecondQPPMaxWage.
				if(clcEmployerSocialIns.MaxTyp == 4 && clcEmployerSocialIns.DftMax != MBTax_Canada.SecondQPPMaxWage)
				{
					if (MBMessageBox.mbMsgBox(string.Format(msg, clcEmployerSocialIns.ClcNme, MBTax_Canada.TaxYear, MBString.Str_Fmt_Cur(MBTax_Canada.SecondQPPMaxWage)), 260) == MBMessageBox.MessageFlags.vbNo) {
					return false;
				}
				}
			}

			// True means every compared maximum matched or the user accepted each mismatch.
			return true;
		}

		/// <summary>
		/// Spreads the cost DedTtl across ledger accounts through Ttl_Pst, appending to PstAct,
		/// PstAmt and NumPst. It returns 0, or -1 after adding a transaction message when a
		/// required department is missing; postings made before that stay in the arrays.
		/// </summary>
		private int Clc_Spd_Cst(Transaction transaction,
			Employee empRecord,
			List<LedgerAccount> payrollAccounts,
			List<decimal> wipJobs,
			int Ctp,
			decimal Ova,
			decimal Ada,
			int LnmPst,
			decimal DedTtl,
			decimal TtlGrs,
			TcdLin[] LinDta,
			decimal[] LinGrs,
			int Admin,
			decimal RcdNbr,
			decimal Emp, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst, decimal[] LinCst, decimal DAct, decimal DShp, decimal PosDp, decimal JobAc, decimal EqpAc, decimal OthAc, decimal vacationPayout, ref decimal vacationPayoutTotalCost, decimal[] LinVacPayout)
		{

			decimal DbtAct;
			decimal slpPty = 0;
			decimal dpt = 0;
			int Typ = 0;
			DbtAct = 0;

			decimal V = 0;
			decimal allocatedCost;
			allocatedCost = 0;

			int lineItem = 0;


			// Only calculation types 2 to 4 post; these are the types Clc_Red_Ded requires ledger
			// accounts for. Other types return 0 without posting.
			if ((Ctp >= 2 && Ctp <= 4))
			{


				// Line-level spreading needs line postings and nonzero totals; TtlGrs is also the
				// divisor below, so it is never zero there.
				if ((LnmPst != 0 && System.Math.Abs(DedTtl) > 0 && System.Math.Abs(TtlGrs) > 0))
				{

					// Creates the pay item for Vacation pay out for the tax calcs by department and job,
					// so vacation payroll tax does not require a department to be defined.
					if (vacationPayout != 0)
					{
						// The cost share in proportion to the vacation payout, rounded to cents.
						// Example: DedTtl 100, TtlGrs 1000 and vacationPayout 50 give 5.00.
						decimal vacationPayoutCost = MBNumber.Rnd_Num(DedTtl * vacationPayout / TtlGrs, 2);
						// Accumulates across calls through the ref parameter and is never reset
						// here.
						vacationPayoutTotalCost = vacationPayoutTotalCost + vacationPayoutCost;
						if (Admin == 0)
						{
							DbtAct = Ova;
						}
						else
						{
							DbtAct = Ada;
						}
						// SingleOrDefault throws if two accounts share the record number; an
						// unknown account gives null and is posted with department 0.
						var account = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == DbtAct);
						// An account with subaccounts needs the position's department, and without
						// one the computation stops for this record.
						if (account != null && account.SubAccount > 0)
						{
							dpt = PosDp;
							if (dpt == 0)
							{
								slpPty = empRecord.Position;
								transaction.AddMessage("8F15C716-1486-43EB-BC8B-C4CEDF74510A¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in employee Position# " + slpPty.ToString() + ". Department js required for ledger account# " + DbtAct.ToString() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
								return -1;
							}

						}
						else
						{
							dpt = 0;
						}
						Ttl_Pst(vacationPayoutCost, DbtAct, dpt, ref PstAct, ref PstAmt, ref NumPst);
						// Counted as allocated, so the timecard lines below share only the
						// remaining cost.
						allocatedCost += vacationPayoutCost;
					}

					for (int Lcv = 1; Lcv <= LinDta.GetUpperBound(0); Lcv++)
					{
						// LinNum, not the loop index, selects the entries in LinGrs, LinVacPayout
						// and LinCst.
						lineItem = LinDta[Lcv].LinNum;

						// Subtract this iteration's vacation pay cost allocation from the gross lin item
						// to give an accurate basis for tax calculation
						if (Trial[2].Checked)
						{
							// Continuing the example, a line with 400 gross and 50 vacation payout
							// gets 100 * 350 / 1000 = 35, unrounded.
							V = DedTtl * (LinGrs[lineItem] - LinVacPayout[lineItem]) / TtlGrs;

							// Caps this line so the running total stays within DedTtl in
							// magnitude; a capped line takes exactly what is left.
							if ((System.Math.Abs(V + allocatedCost) > System.Math.Abs(DedTtl)))
							{
								V = DedTtl - allocatedCost;
							}

							// Clc_Fnd_Pst picks a posting type from the line's job and equipment,
							// and Clc_Fnd_Dbt then settles the debit account and the department,
							// both by reference.
							Typ = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lcv].JobNum, LinDta[Lcv].EqpNum, ref DbtAct, JobAc, EqpAc, OthAc);

							if (Clc_Fnd_Dbt(transaction, payrollAccounts,
								Typ,
								Emp,
								LinDta[Lcv].dptmnt,
								ref dpt, LinCst, V, lineItem, DAct, DShp, Ova, Ada, ref DbtAct, PosDp, LinDta[Lcv].JobNum) == -1)
							{
								transaction.AddMessage("38B24F96-0AD2-42F2-9E4F-973E73A836A4¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
								return -1;
							}

							Ttl_Pst(V, DbtAct, dpt, ref PstAct, ref PstAmt, ref NumPst);
						}

						// Runs for every line, whether or not the block above posted.
						allocatedCost += V;
					}

					// The remainder left by rounding or capping is posted once after the loop.
					V = DedTtl - allocatedCost;

					// A remainder above 1 goes to the overhead or admin account; 1 or less,
					// including zero or a negative, stays on the account and department last set
					// above.
					if (V > 1)
					{
						if (Admin == 0)
						{
							DbtAct = Ova;
						}
						else
						{
							DbtAct = Ada;
						}
					}

					Ttl_Pst(V, DbtAct, dpt, ref PstAct, ref PstAmt, ref NumPst);
				}
				else if (System.Math.Abs(DedTtl) > 0 && Trial[2].Checked)
				{
					V = DedTtl;
					if (Admin == 0)
					{
						DbtAct = Ova;
					}
					else
					{
						DbtAct = Ada;
					}

					var account = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == DbtAct);
					// Same department rule as for the vacation payout above.
					if (account != null && account.SubAccount > 0)
					{
						dpt = PosDp;
						if (dpt == 0)
						{
							slpPty = empRecord.Position;
							transaction.AddMessage("134D3A6F-2E6E-434E-A91B-BF6F582939A5¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in employee Position# " + slpPty.ToString() + ". Department is required for ledger account# " + DbtAct.ToString() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
							return -1;
						}

					}
					else
					{
						dpt = 0;
					}



					Ttl_Pst(V, DbtAct, dpt, ref PstAct, ref PstAmt, ref NumPst);
				}
			}


			return 0;
		}

		/// <summary>
		/// Splits the check's wages into state buckets. Stn holds the bucket names and SteTxb and
		/// SteGrs the taxable and gross amounts, all one-based, with Nst buckets in use and bucket
		/// 1 the employee's tax state. Wages on lines tagged with another state's local tax move
		/// out of bucket 1 into that state's bucket or a combined bucket. The arrays are changed in
		/// place and must be large enough for every bucket appended.
		/// </summary>
		private void Clc_Ste_Tax(
			Transaction transaction,
			PayrollRecord payRecord,
			List<LocalPayrollTax> localPayrollTaxes,
			List<EmployeeQuarterToDate> QtdDta,
			ClcAry[] ClcPrp,
		 decimal RcdNbr,
		decimal TtlGrs,
		decimal[,] TtlSub,
		decimal[] LinGrs,
		string[] Stn,
		decimal[] SteTxb,
		decimal[] SteGrs,
		int LnmPst,
		TcdLin[] LinDta,
		int Ppd,
		ref int Nst, DateTime alabamaExemptOvertimeExpiration, out bool hasAlabamaWages, out decimal alabamaExemptOvertimeHours, out decimal alabamaExemptOvertimeWages)
		{

			decimal LocTx;
			string stn = string.Empty;
			int L = 0;
			int Pst = 0;

			LocTx = 0;

			// Bucket 1 starts with all the wages plus columns 5 and 11 of TtlSub row 0; the loop
			// moves line amounts out of it using row L.
			Nst = 1;
			Stn[1] = payRecord.TaxState;
			SteTxb[1] = TtlGrs + TtlSub[0, 5];
			SteGrs[1] = TtlGrs + TtlSub[0, 11];

			if (LnmPst != 0)
			{
				Dictionary<string, bool> recipStates = new Dictionary<string, bool>();
				for (int Lcv = 1; Lcv <= LinDta.GetUpperBound(0); Lcv++)
				{

					LocTx = LinDta[Lcv].LocTax;

					//check for local tax
					if (LocTx > 0)
					{
						var local = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == LocTx);
						//this lin item was tagged with a local tax
						if (local != null && local.TaxState != Stn[1])
						{
							bool subjectToHomeStateIncomeTax = false;
							// Under reciprocity the bucket name joins the home and work states,
							// e.g. home IN with a KY local gives "IN_KY", kept apart from a plain
							// "KY" bucket.
							if (ZalriRix.BusinessLogic.Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(transaction, payRecord.TaxState, local.TaxState))
							{
								//this employee's out of state work location is part of a tax reciprocity agreement where incomes earned in that state need to be taxed by the state of permanent residence

								// combine and track these amounts separately from any other state
								subjectToHomeStateIncomeTax = true;
								stn = payRecord.TaxState + "_" + local.TaxState;

								Pst = 0;
								// The search starts at 2 so the home bucket is never matched by
								// name; a new name is appended as bucket Nst + 1.
								for(int j = 2; j <= Nst; j++)
								{
									if(Stn[j] == stn)
									{
										Pst = j;
										break;
									}
								}

								if (Pst == 0)
								{
									Nst += 1;
									Stn[Nst] = stn;
									Pst = Nst;
								}
							}
							else
							{
								Pst = 0;
								for(int j = 2; j <= Nst; j++)
								{
									if(Stn[j] == local.TaxState)
									{
										Pst = j;
										break;
									}
								}

								if(Pst == 0)
								{
									Nst += 1;
									Stn[Nst] = local.TaxState;
									Pst = Nst;
								}
							}

							L = LinDta[Lcv].LinNum;

							// Check if we've already done this tax state (in the case of more than one line item on this check associated to a local tax), and if so use the previously calculated result.
							if(!recipStates.ContainsKey(local.TaxState))
							{
								// Check to determine if we should be taxing this reciprocal state or not.
								if(AppInit.GateKeeper.GetProductEdition() == ProductEdition.Complete && Mnu_ReciprocalStateIncomeTaxWithholding.Checked)
								{
									// SingleOrDefault throws if more than one tax type 7
									// calculation has this state, or more than one quarter-to-date
									// row matches.
									ClcAry stateIncomeTaxCalc = ClcPrp.SingleOrDefault(x => x.TaxTyp == 7 && x.TaxSte == local.TaxState);
									EmployeeQuarterToDate employeeStateIncomeTaxQuarterToDateData = QtdDta.SingleOrDefault(qtd => qtd.EmployeeNumber == payRecord.EmployeeNumber && qtd.CalculationNumber == stateIncomeTaxCalc.RecNum);
									// If they have the state calc from the app, and they HAVE NOT worked in the state at all this year...
									if(stateIncomeTaxCalc.RecNum > 0 && employeeStateIncomeTaxQuarterToDateData != null && employeeStateIncomeTaxQuarterToDateData.Active == "N")
									{
										recipStates.Add(local.TaxState, true);
									}
									else
									{
										recipStates.Add(local.TaxState, false);
									}
								}
								else
								{
									recipStates.Add(local.TaxState, false);
								}
							}

							// A true entry skips the line, leaving its wages in bucket 1.
							if(!recipStates[local.TaxState])
							{
								// Check for special state coded local taxes
								if(Stn[1] == "MD" && local.TaxState == "DE")
								{
									// We want to tax MD Maryland locals based on the "MD_DE" state not the DE state.
									stn = "MD_DE";

									Pst = 0;
									for(int j = 2; j <= Nst; j++)
									{
										if(Stn[j] == stn)
										{
											Pst = j;
											break;
										}
									}

									if(Pst == 0)
									{
										Nst = Nst + 1;
										Stn[Nst] = stn;
										Pst = Nst;
									}

									L = LinDta[Lcv].LinNum;
									SteTxb[Pst] = SteTxb[Pst] + LinGrs[L] + TtlSub[L, 5];
									SteGrs[Pst] = SteGrs[Pst] + LinGrs[L] + TtlSub[L, 11];
								}
								else
								{
									// Update Wage Maps
									SteTxb[Pst] = SteTxb[Pst] + LinGrs[L] + TtlSub[L, 5];
									SteGrs[Pst] = SteGrs[Pst] + LinGrs[L] + TtlSub[L, 11];
									// Under PA and OH case 29037 - Tax breakdown not correct when both local and state SIT is taken
									// Can only subtract these amounts from the standard PA-OH map and only if not already taxing this way above.
									if(subjectToHomeStateIncomeTax || (!ZalriRix.BusinessLogic.Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(transaction, payRecord.TaxState, Stn[Pst]) && payRecord.TaxState != "KY"))  // AND NOT local in Kentucky or any other state with KY rules
									{
										SteTxb[1] = SteTxb[1] - (LinGrs[L] + TtlSub[L, 5]);
										SteGrs[1] = SteGrs[1] - (LinGrs[L] + TtlSub[L, 11]);
									}
								}
							}
						}
					}
				}

				// Subtractions can push bucket 1 below zero, so it is floored at 0; zero or less
				// than one cent is folded into another bucket.
				if(SteTxb[1] < 0)
				{
					SteTxb[1] = 0;
				}
				else if(SteTxb[1] < 0.01M)
				{
					SteTxb = CleanUpPartialPenniesInStateWages(SteTxb);
				}

				if(SteGrs[1] < 0)
				{
					SteGrs[1] = 0;
				}
				else if(SteGrs[1] < 0.01M)
				{
					SteGrs = CleanUpPartialPenniesInStateWages(SteGrs);
				}
			}

			// Handle Alabama overtime sick pay exemption
			hasAlabamaWages = false;
			alabamaExemptOvertimeHours = 0;
			alabamaExemptOvertimeWages = 0;
			// Scans every slot, not only the first Nst, and stops at the first plain "AL" bucket,
			// which may be bucket 1; combined names do not match.
			for(int s = 1; s < Stn.Length; s++)
			{
				if(Stn[s] == "AL")
				{
					hasAlabamaWages = true;
					DBPayrollFunctions.GetAlabamaExemptOvertimeHoursAndWages(payRecord, LinDta, localPayrollTaxes, Ppd, alabamaExemptOvertimeExpiration, out alabamaExemptOvertimeHours, out alabamaExemptOvertimeWages);
					// Only taxable wages drop by the exempt overtime; gross wages are left as they
					// are.
					SteTxb[s] -= alabamaExemptOvertimeWages;
					break;
				}
			}
		}

		/// <summary>
		/// Moves the sub-cent residue in slot 1 into another bucket, zeroes slot 1, and returns the
		/// same array it changed. The target is the largest value from slot 2 up that is not whole
		/// cents, or failing that the largest value. Nothing changes when no slot from 2 up is
		/// positive. Example: 0.004, 500.00 and 120.996 in slots 1 to 3 make slot 3 121.000 and
		/// slot 1 zero.
		/// </summary>
		private decimal[] CleanUpPartialPenniesInStateWages(decimal[] stateWage)
		{
			decimal amount = 0;
			decimal partialPennyAmount = 0;
			int maxState = 0;
			int partialPennyState = 0;

			for(int i = 2; i < stateWage.Length; i++)
			{
				if(Math.Round(stateWage[i], 2) != stateWage[i] && stateWage[i] > partialPennyAmount)
				{
					partialPennyAmount = stateWage[i];
					partialPennyState = i;
				}

				if(stateWage[i] > amount)
				{
					amount = stateWage[i];
					maxState = i;
				}
			}

			if(partialPennyState > 0)
			{
				maxState = partialPennyState;
			}

			if(maxState >1)
			{
				stateWage[maxState] += stateWage[1];
				stateWage[1] = 0;
			}
			return stateWage;
		}
	}
}
