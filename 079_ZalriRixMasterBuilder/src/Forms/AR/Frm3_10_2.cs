/*
 * Computes time-and-materials billing for a selected set of job cost records and stores invoice
 * totals for each job. OK_Click reads the job, phase, cost code and record ranges from the text
 * boxes. It queries billable rows sorted by job, cost type and record, and walks them one job at a
 * time. For each job, Red_Mrk loads the markup and tax settings, Apl_Mrk prices each row through
 * Apl_Rte rate lookups or the Apl_Pct percentage, and layered markups are written back per row.
 * Invoice totals and sales tax then go to the job's timmat record. Cancel sets StpCmp, which the
 * loop polls between rows, and the text box handlers share lookup filters through GlobalConstants.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	using Constants = Microsoft.VisualBasic.Constants;

	/// <summary>
	/// Dialog form whose Text1 array holds the input boxes at indexes 1 to 14, filled by
	/// InitializeText1; slot 0 is never assigned there. Handlers find a box's slot with
	/// Array.IndexOf on the sender and branch on that index.
	/// </summary>
	internal class Frm3_10_2
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region "Upgrade Support "
		private string formBasicCaption = string.Empty;
		private static Frm3_10_2 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Returns one shared form instance, creating a new one when none exists or the last one
		/// was disposed.
		/// </summary>
		public static Frm3_10_2 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// While this flag is set, the constructor stores itself as the default
					// instance, so the assignment below and the constructor agree on the same
					// object.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_10_2();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}
		#endregion

		/// <summary>
		/// Passed by ref into FormManager helpers, which read and update it as the form's change
		/// state.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Halt request for a running compute: Cancel_Click sets it to -1, OK_Click resets it to 0
		/// before the row loop and checks it after each DoEvents.
		/// </summary>
		private int StpCmp;
		/// <summary>
		/// Set to -1 while the pointer is over a lookup button, so Text1_Leave skips its leave
		/// processing when focus moves to that button.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Ensures MyOnLoad does its work once, since both the Load event and BackgroundLoad call
		/// it.
		/// </summary>
		private bool OnLoadRan;

		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[8];
		public VbxTextBox[] Text1 = new VbxTextBox[15];

		/// <summary>
		/// Prices one cost record into BlgAmt, and may raise BlgHrs to a minimum, for a row whose
		/// billing amount is not overridden. Rows with a billing status other than 1 are left
		/// untouched. Labor (cost type 2) and equipment (cost type 3) try rate tables first and
		/// fall back to the percentage markup in Apl_Pct. Every other cost type goes straight to
		/// Apl_Pct. When a labor or equipment row has no usable employee, equipment or hours, a
		/// message is added to the transaction and NotFnd becomes -1, which makes OK_Click stop the
		/// whole run.
		/// </summary>
		private void Apl_Mrk(Transaction transaction, ref decimal BlgAmt, ref decimal BlgHrs, int CstTyp, int BllSts, decimal EmpNum, int PayTyp, decimal EqpNum, decimal CstCde, decimal[,] MrkRte, decimal CstAmt, decimal EmpTbl, decimal EqpTbl, int EqpTyp, decimal CstRec, ref int NotFnd, decimal JobNbr, Dictionary<int, int> systemPayTypes)
		{
			string SqlStr = string.Empty;
			decimal MinHrs = 0;
			string TmeRte = string.Empty;
			string Tmptxt = string.Empty;
			string Fldlst = string.Empty;
			decimal EmpTmp = 0;
			decimal CstTmp = 0;
			int ItmTme = 0;
			int PayInt = 0;

			if (BllSts != 1)
				return;
			switch (CstTyp)
			{
				case 2:
					int systemPayType = 0;
					// If PayTyp is not in the map, TryGetValue leaves systemPayType at 0, which
					// later counts as below 8 in the missing-data check.
					systemPayTypes.TryGetValue(PayTyp, out systemPayType);
					// Math.Abs lets rows with negative hours still be priced from the rate table.
					if (EmpTbl != 0 && EmpNum > 0 && Math.Abs(BlgHrs) > 0)
					{
						PayInt = systemPayType;
						// System pay types 4, 5 and 6 are priced with the first rate column, the
						// same as type 1. For example, systemPayType 5 gives PayInt 1, which reads
						// rate01. Apl_Rte prices only pay types 1 to 3. For any other value a
						// matching row still counts as found and applies the minimum hours, but it
						// leaves BlgAmt as it was.
						if (PayInt > 3 && PayInt < 7)
							PayInt = 1;
						// Four lookups in order from most to least specific: this employee with
						// this cost code, this employee with cost code 0, employee 0 with this
						// cost code, then employee 0 with cost code 0. The first row found ends
						// the method.
						Apl_Rte(transaction, ref ItmTme, EmpNum, CstCde, PayInt, ref BlgHrs, ref BlgAmt, EmpTbl);
						if (ItmTme != 0)
							return;
						EmpTmp = 0;
						// EmpTmp is 0 here and is passed in the cost code position, so this lookup
						// finds the employee's default row.
						Apl_Rte(transaction, ref ItmTme, EmpNum, EmpTmp, PayInt, ref BlgHrs, ref BlgAmt, EmpTbl);
						if (ItmTme != 0)
							return;
						CstTmp = 0;
						// CstTmp is 0 here and is passed in the employee position, so this lookup
						// finds the cost code's row shared by all employees.
						Apl_Rte(transaction, ref ItmTme, CstTmp, CstCde, PayInt, ref BlgHrs, ref BlgAmt, EmpTbl);
						if (ItmTme != 0)
							return;
						CstTmp = 0;
						EmpTmp = 0;
						Apl_Rte(transaction, ref ItmTme, CstTmp, EmpTmp, PayInt, ref BlgHrs, ref BlgAmt, EmpTbl);
						if (ItmTme != 0)
							return;
						// No rate row matched at any level, so the cost is priced by the cost
						// type's percentage markup instead.
						Apl_Pct(CstAmt, ref BlgAmt, CstTyp, MrkRte);
					}
					else
					{
						// A labor row with an employee table but no employee or hours is an error
						// only when the system pay type is below 8. Higher pay types fall back to
						// the percentage markup.
						if (EmpTbl != 0 && systemPayType < 8)
						{
							transaction.AddMessage("B2636877-A28B-4C75-BC77-0ACA83CA316D¦" + JobNbr.ToString() + "¦" + CstRec.ToString(), "Unable to compute Job# " + JobNbr.ToString() + ". Cost record " + CstRec.ToString() + " is Cost Type '2 - Labor' but no Employee or Billing Quantity (hours) found.");
							NotFnd = -1;
						}
						else
							Apl_Pct(CstAmt, ref BlgAmt, CstTyp, MrkRte);
					}
					break;
				case 3:
					// Equipment pricing: first look for a rate row for this equipment number in
					// the job's equipment table, then fall back to a row for the equipment's type
					// with eqpnum 0.
					if (EqpTbl != 0 && EqpNum > 0 && Math.Abs(BlgHrs) > 0)
					{
						Fldlst = "tmeqln.minhrs,tmeqln.oprrte,tmeqln.stdrte,tmeqln.idlrte";
						SqlStr = "Select " + Fldlst + " from tmeqln,timeqp,tmeqln Inner Join timeqp on timeqp.recnum = tmeqln.recnum where timeqp.recnum = " + EqpTbl + " And tmeqln.eqpnum = " + EqpNum;
						string[] TmeArr = new string[5];
						RowData resultset = MiddleMan.ReadData(transaction, SqlStr);
						List<string> dataRows = resultset.GetFieldData();
						if (dataRows.Count > 0)
						{
							// The fields are read from index 1 in the order of Fldlst: 1 minhrs, 2
							// oprrte, 3 stdrte, 4 idlrte.
							TmeArr = MBString.ConvertToStringArray(dataRows[0]);
							MinHrs = MBString.Str_Num_Val(TmeArr[1]);
							// A positive minimum raises the billed hours. For example, 2 hours
							// against a 4-hour minimum bills 4. BlgHrs is a ref parameter, so the
							// raised value is also written back to blgqty by OK_Click.
							if (MinHrs > 0)
							{
								if (BlgHrs < MinHrs)
									BlgHrs = MinHrs;
							}
							// EqpTyp picks the rate column. For example, type 2 with 4 hours at a
							// stdrte of 55 gives a BlgAmt of 220. Any other EqpTyp leaves BlgAmt
							// as it was read from the record.
							switch (EqpTyp)
							{
								case 1:
									BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[2]);
									break;
								case 2:
									BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[3]);
									break;
								case 3:
									BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[4]);
									break;
							}
						}
						else
						{
							// Fallback when no row exists for this equipment number: read the
							// equipment's eqptyp from its eqpmnt record and look up the type-level
							// row, which is stored with eqpnum 0.
							Tmptxt = MiddleMan.GetField(transaction, "eqpmnt", "eqptyp", EqpNum.ToString(), "recnum");
							Fldlst = "tmeqln.minhrs,tmeqln.oprrte,tmeqln.stdrte,tmeqln.idlrte";
							SqlStr = "Select " + Fldlst + " from tmeqln,timeqp,tmeqln Inner Join timeqp on timeqp.recnum = tmeqln.recnum where timeqp.recnum = " + EqpTbl + " And tmeqln.eqptyp = " + MBString.Str_Num_Val(Tmptxt).ToString() + " And tmeqln.eqpnum = 0";
							TmeArr = new string[5];
							RowData secondresultset = MiddleMan_Extensions.ReadData(transaction, SqlStr);
							List<string> secondDataRows = secondresultset.GetFieldData();
							if (secondDataRows.Count > 0)
							{
								TmeArr = MBString.ConvertToStringArray(secondDataRows[0]);
								MinHrs = MBString.Str_Num_Val(TmeArr[1]);
								if (MinHrs > 0)
								{
									if (BlgHrs < MinHrs)
										BlgHrs = MinHrs;
								}
								switch (EqpTyp)
								{
									case 1:
										BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[2]);
										break;
									case 2:
										BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[3]);
										break;
									case 3:
										BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[4]);
										break;
								}
							}
							else
								Apl_Pct(CstAmt, ref BlgAmt, CstTyp, MrkRte);
						}
					}
					else
					{
						// An equipment table is set but the row lacks equipment or hours. The
						// message is queued on the transaction and shown by OK_Click after it
						// commits.
						if (EqpTbl != 0)
						{
							char BullCh = Convert.ToChar(8226);
							string Msgtxt = "Unable to compute Job# " + JobNbr.ToString() + ". Cost record " + CstRec.ToString() + " is Cost Type '3 - Equipment' but there are no Equipment or Billing Quantity (hours) associated with this record." + Environment.NewLine + Environment.NewLine + "Do one of the following on the job cost record to correct this issue:" + Environment.NewLine + "   " + BullCh.ToString() + "  Enter the missing Equipment." + Environment.NewLine + "   " + BullCh.ToString() + "  Enter the missing hours in Billing Quantity." + Environment.NewLine + "   " + BullCh.ToString() + "  Change the Billing Status to 2-Not Billable." + Environment.NewLine + "   " + BullCh.ToString() + "  Select Override Billing Amount and enter a fixed Billing Amount.";
							transaction.AddMessage("01491F3D-6EC3-4F4F-8A95-4C0B5F6E62AC¦" + JobNbr + "¦" + CstRec, Msgtxt);
							NotFnd = -1;
						}
						else
							Apl_Pct(CstAmt, ref BlgAmt, CstTyp, MrkRte);
					}
					break;
				default:
					Apl_Pct(CstAmt, ref BlgAmt, CstTyp, MrkRte);
					break;
			}
		}

		/// <summary>
		/// Sets BlgAmt to the cost plus the cost type's column-1 markup percent, rounded to 2
		/// places. For example, a cost of 200 with a markup of 15 gives 200 + 30 = 230. TypCst must
		/// be between 0 and 9 to stay inside the 10-row MrkRte array.
		/// </summary>
		private void Apl_Pct(decimal CstAmt, ref decimal BlgAmt, int TypCst, decimal[,] MrkRte)
		{
			BlgAmt = MBNumber.Rnd_Num(CstAmt + MrkRte[TypCst, 1]*CstAmt/100, 2);
		}

		/// <summary>
		/// Runs one tmemln lookup for the given employee and cost code within employee table
		/// EmpTbl. When a row is found, it applies the minimum hours and prices BlgHrs at the rate
		/// column chosen by TypPay. FndRte reports 0 for no row and -1 for a found row, which ends
		/// the caller's chain of lookups.
		/// </summary>
		private void Apl_Rte(Transaction transaction, ref int FndRte, decimal Emp, decimal CstCde, int TypPay, ref decimal BlgHrs, ref decimal BlgAmt, decimal EmpTbl)
		{
			decimal MinHrs = 0;
			string SqlStr = string.Empty;
			string TmeRte = string.Empty;
			string Fldlst = string.Empty;
			// Cleared first so the caller sees 0 whenever no row matches, even if an earlier
			// lookup set it.
			FndRte = 0;
			Fldlst = "tmemln.minhrs,tmemln.rate01,tmemln.rate02,tmemln.rate03";
			TmeRte = "Select " + Fldlst + " from tmemln where tmemln.recnum = " + EmpTbl + " And tmemln.empnum = " + Emp + " And tmemln.cstcde = " + CstCde;
			string[] TmeArr = new string[5];
			RowData resultset = MiddleMan.ReadData(transaction, TmeRte);
			List<string> dataRows = resultset.GetFieldData();
			if (dataRows.Count > 0)
			{
				TmeArr = MBString.ConvertToStringArray(dataRows[0]);
				MinHrs = MBString.Str_Num_Val(TmeArr[1]);
				if (MinHrs > 0)
				{
					if (BlgHrs < MinHrs)
						BlgHrs = MinHrs;
				}
				// TypPay 1, 2 and 3 read rate01, rate02 and rate03. For example, 8 hours at a
				// rate02 of 40 with TypPay 2 gives 320.
				switch (TypPay)
				{
					case 1:
						BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[2]);
						break;
					case 2:
						BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[3]);
						break;
					case 3:
						BlgAmt = BlgHrs * MBString.Str_Num_Val(TmeArr[4]);
						break;
				}
				FndRte =- 1;
			}
		}

		/// <summary>
		/// Loads one job's billing setup into MrkRte and returns the employee and equipment table
		/// numbers. MrkRte rows 1 to 9 are cost types. Columns 1 to 4 hold the four markup fields
		/// per cost type in ReaFlds order, column 5 the taxable flag, and columns 6 and 7 the
		/// Canadian PST flags for cost and for markup. NoSetup is set to -1 when the job has no
		/// timmat setup. CompNo is set to -1 when the user declines a recompute or the reset fails.
		/// In both cases OK_Click ends the run.
		/// </summary>
		private void Red_Mrk(Connection connection, decimal JobNbr, decimal[,] MrkRte, ref decimal EmpTbl, ref decimal EqpTbl, ref int NoSetup, ref int CompNo, ref decimal TxDist, ref string TaxProfit)
		{
			int CntTtl = 0;
			string TstStr = string.Empty;
			int CntPru = 0;
			string SqlStr = string.Empty;
			string PfsStr = string.Empty;
			string PfbStr = string.Empty;
			int SrcNom = 0;
			string JobNme = string.Empty;
			string JobIdn = string.Empty;
			string ReaFlds = string.Empty;
			string FldLst = string.Empty;
			// Cleared on entry so a -1 from an earlier job does not carry over.
			CompNo = 0;
			ReaFlds = "clcsts,emptbl,eqptbl,mtrhdn,mtrshw,mtrovh,mtrpft,labhdn,labshw,labovh,labpft,eqphdn,eqpshw,eqpovh,eqppft,subhdn,subshw,subovh,subpft,";
			ReaFlds = ReaFlds + "otrhdn,otrshw,otrovh,otrpft,cs6hdn,cs6shw,cs6ovh,cs6pft,cs7hdn,cs7shw,cs7ovh,cs7pft,cs8hdn,cs8shw,cs8ovh,cs8pft,cs9hdn,cs9shw,cs9ovh,cs9pft";
			FldLst = MiddleMan.GetField(connection, "timmat", ReaFlds, JobNbr.ToString(), "recnum");
			// An empty result means the job has no timmat billing setup record.
			if (FldLst.Length == 0)
			{
				JobNme = MiddleMan.GetField(connection, "actrec", "jobnme", JobNbr.ToString(), "recnum");
				JobIdn = JobNbr.ToString() + " - " + JobNme;
				MBMessageBox.mbMsgBox("Unable to compute billing for Job " + JobIdn + ". No Billing Setup found.");
				NoSetup = -1;
				return;
			}
			// Str_Nxt_Str takes the leading tab-separated field off FldLst each time, so values
			// must be consumed in exactly the ReaFlds order: clcsts, then emptbl, eqptbl and 36
			// markup fields.
			SrcNom = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldLst, "\t"));
			// OK_Click writes clcsts as 1 after it stores a job's invoice totals, so a value of 1
			// here means this job was computed before.
			if (SrcNom == 1)
			{
				// The normal cursor is shown while the question is on screen; the wait cursor
				// comes back once the reset has been done.
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				JobNme = MiddleMan.GetField(connection, "actrec", "jobnme", JobNbr.ToString(), "recnum");
				JobIdn = JobNbr.ToString() + " - " + JobNme;
				if (MBMessageBox.mbMsgBox("Warning: You are about to recompute cost records for Job " + JobIdn + ".\n\nDo you want to continue?", (int)Constants.vbYesNo + (int)Constants.vbQuestion, "") != (int)Constants.vbYes)
				{
					CompNo =- 1;
					return;
				}
				// The job's cost records are passed to Dbs_Upd_Qry with active set to 0 and
				// committed before any pricing starts. Each row priced afterward is written with
				// active 1 again.
				SqlStr = "Select recnum from jobcst Where jobnum = " + JobNbr;
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.Dbs_Upd_Qry(transaction, SqlStr, "active", "0");
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException e)
				{
					Sage.Diagnostics.Log.Exception(e, "", "");
					MessageStrings.ShowSQLErrorMessage(e.Message);
					CompNo =- 1;
					return;
				}
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			}
			EmpTbl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldLst, "\t"));
			EqpTbl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldLst, "\t"));
			// 9 cost types times 4 markup fields gives the 36 values that follow clcsts, emptbl
			// and eqptbl in ReaFlds.
			for (CntTtl = 1; CntTtl <= 9; CntTtl++)
			{
				for (CntPru = 1; CntPru <= 4; CntPru++)
					MrkRte[CntTtl, Convert.ToInt32(CntPru)] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldLst, "\t"));
			}
			

			// US edition: the job's slstax is its tax district. The nine cost type flags that
			// follow it are read after the district's own flags, so the job's flags can override
			// the district's.
			if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
			{
				FldLst = MiddleMan.GetField(connection, "actrec", "slstax,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", JobNbr.ToString(), "recnum");
				TxDist = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldLst, "\t"));
				if (TxDist > 0)
				{
					PfsStr = MiddleMan.GetField(connection, "taxdst", "pfttax,mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", TxDist.ToString(), "recnum");
					// The district's first field, pfttax, becomes TaxProfit. OK_Click uses it to
					// decide whether markups join the taxable subtotal.
					TaxProfit = MBString.Str_Nxt_Str(1, ref PfsStr, "\t");
					CntPru = 0;
					// The district marks a cost type taxable only on "Y". MrkRte is new for each
					// job, so other values leave column 5 at 0.
					while (PfsStr.Length > 0)
					{
						CntPru++;
						PfbStr = MBString.Str_Nxt_Str(1, ref PfsStr, "\t").ToUpper();
						if (PfbStr == "Y")
							MrkRte[CntPru, 5] = 1;
					}
					CntTtl = 0;
					// The job's flags override the district's: "Y" sets taxable and "N" clears it,
					// while any other value keeps the district's setting. For example, a district
					// mattax of Y with a job csttym of N leaves materials untaxed.
					while (FldLst.Length > 0)
					{
						CntTtl++;
						PfbStr = MBString.Str_Nxt_Str(1, ref FldLst, "\t").ToUpper();
						if (PfbStr == "Y")
						    MrkRte[CntTtl, 5] = 1;
						else if (PfbStr == "N")
						    MrkRte[CntTtl, 5] = 0;
					}
				}
			}
			else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// Canadian edition: every cost type and its markups count as taxable here.
				// Exemption is decided later in OK_Click from the job's catxex and pstexm flags.
				TaxProfit = "Y";
				for (int i = 1; i <= 9; i++)
				{
					MrkRte[i, 5] = 1;
				}

				// Column 6 per cost type is read from the pst*** fields. OK_Click adds a line's
				// cost to the PST base when it equals 1.
				string subjectToGSTRates = MiddleMan.GetField(connection, "timmat", "pstmat,pstlab,psteqp,pstsub,pstoth,pstcs6,pstcs7,pstcs8,pstcs9", JobNbr.ToString(), "recnum");
				CntTtl = 0;
				while (subjectToGSTRates.Length > 0)
				{
					CntTtl++;
					MrkRte[CntTtl, 6] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subjectToGSTRates, "\t"));
				}

				// Column 7 per cost type is read from the pst*pf fields. OK_Click adds a line's
				// markups to the PST base when it equals 1.
				string subjectToPSTRates = MiddleMan.GetField(connection, "timmat", "pstmpf,pstlpf,pstepf,pstspf,pstopf,pst6pf,pst7pf,pst8pf,pst9pf", JobNbr.ToString(), "recnum");
				CntTtl = 0;
				while (subjectToPSTRates.Length > 0)
				{
					CntTtl++;
					MrkRte[CntTtl, 7] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subjectToPSTRates, "\t"));
				}
			}
		}

		/// <summary>
		/// Focuses the job list box and sends F5 to it. Text1_KeyDown then forwards that key to
		/// FormManager.Frm_Key_Dwn. DoEvents lets the queued key be processed before the handler
		/// returns.
		/// </summary>
		private void Btn_Cmd1_Click(Object eventSender, EventArgs eventArgs) 
		{
			FormManager.Frm_Set_Fcs(Text1[4]);
			SendKeys.Send("{F5}");
			System.Windows.Forms.Application.DoEvents();
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs) 
		{
			// Tells Text1_Leave to skip its leave processing when focus moves from a text box to
			// this button.
			LstFcs =- 1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs) 
		{
			LstFcs = 0;
		}

		private void Btn_Cmd2_Click(Object eventSender, EventArgs eventArgs) 
		{
			FormManager.Frm_Set_Fcs(Text1[7]);
			SendKeys.Send("{F5}");
		}

		private void Btn_Cmd3_Click(Object eventSender, EventArgs eventArgs) 
		{
			FormManager.Frm_Set_Fcs(Text1[9]);
			SendKeys.Send("{F5}");
		}

		/// <summary>
		/// The button's position in Btn_Wnd selects the text box slot with the same index.
		/// </summary>
		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs) 
		{
			var index = Array.IndexOf(Btn_Wnd, eventSender);
			FormManager.Frm_Wnd_Clk(Text1[index], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs) 
		{
			LstFcs =- 1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs) 
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Opens the phase lookup for the from-phase box. When exactly one job is selected, the
		/// lookup is filtered to that job's record number. One job means the from-job alone, or
		/// from equal to to, with the list empty; or a list with no comma and no range. For
		/// example, from 12, to blank, list blank gives "recnum = 12". Any other selection clears
		/// the filter.
		/// </summary>
		private void Btn_Wnd2_Click(Object eventSender, EventArgs eventArgs) 
		{
			if (Text1[2].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[4].Text.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a job!");
				return;
			}
			if (Text1[2].Text.Length > 0)
			{
				if (MBString.Str_Num_Val(Text1[3].Text) == MBString.Str_Num_Val(Text1[2].Text) || Text1[3].Text.Length == 0)
				{
					if (Text1[4].Text.Length == 0)
					{
						GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[2].Text);
						GlobalConstants.WndSrc = 1;
						goto L0;
					}
				}
			}
			// IndexOf(",") + 1 is 0 only when the text has no comma, so the list names a single
			// job.
			if (Text1[2].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[4].Text.Length > 0 && Text1[4].Text.IndexOf(",") + 1 == 0)
			{
				GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[4].Text);
				GlobalConstants.WndSrc = 1;
			}
			else
			{
				GlobalConstants.WndSql = "";
				GlobalConstants.WndSrc = 0;
			}
			L0: ;
			FormManager.Frm_Wnd_Clk(Text1[5], ref Changes);
		}

		/// <summary>
		/// Same job filter rule as Btn_Wnd2_Click, but for the to-phase box.
		/// </summary>
		private void Btn_Wnd3_Click(Object eventSender, EventArgs eventArgs) 
		{
			if (Text1[2].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[4].Text.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a job!");
				return;
			}
			if (Text1[2].Text.Length > 0)
			{
				if (MBString.Str_Num_Val(Text1[3].Text) == MBString.Str_Num_Val(Text1[2].Text) || Text1[3].Text.Length == 0)
				{
					if (Text1[4].Text.Length == 0)
					{
						GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[2].Text);
						GlobalConstants.WndSrc = 1;
						goto L0;
					}
				}
			}
			if (Text1[2].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[4].Text.Length > 0 && Text1[4].Text.IndexOf(",") + 1 == 0)
			{
				GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[4].Text);
				GlobalConstants.WndSrc = 1;
			}
			else
			{
				GlobalConstants.WndSql = "";
				GlobalConstants.WndSrc = 0;
			}
			L0: ;
			FormManager.Frm_Wnd_Clk(Text1[6], ref Changes);
		}

		private void Cancel_Click(Object eventSender, EventArgs eventArgs) 
		{
			// Takes effect only at the points in OK_Click that check StpCmp after DoEvents lets
			// this click through.
			StpCmp =- 1;
		}

		private void Frm3_10_2_Activated(Object eventSender, EventArgs eventArgs) 
		{
			// Uses up the one-time SkipActivate flag by resetting it.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		private void Frm3_10_2_Closed(Object eventSender, EventArgs eventArgs) 
		{
			// The lookup filters are cleared on close so the next form that opens a lookup does
			// not inherit this form's job filter.
			FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
		}

		/// <summary>
		/// Runs the whole compute. It checks the invoice date and number, builds the jobcst query
		/// and walks its rows grouped by job. Each job's rows are priced and updated inside one
		/// transaction, then the invoice totals and taxes go to timmat in a second transaction.
		/// Every early stop jumps to L0, which restores the cursor and re-enables the controls
		/// unless a halt was requested.
		/// </summary>
		private void OK_Click(Object eventSender, EventArgs eventArgs) 
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal AmtSub = 0;
                decimal BlgAmt = 0;
                decimal BlgHrs = 0;
                int CmpCnt = 0;
                string CmpIdn = string.Empty;
                int ComNo = 0;
                string CtgLst = string.Empty;
                int CtrRte = 0;
                string DbaMsg = string.Empty;
                int DscAmt = 0;
                decimal DscRte = 0;
                decimal DscTtl = 0;
                decimal DstTmp = 0;
                decimal EmpTbl = 0;
                decimal EqpTbl = 0;
                int ErrCnt = 0;
                string ErrStr = string.Empty;
                int I = 0;
                string InvStr = string.Empty;
                decimal JobNbr = 0;
                string JobNme = string.Empty;
                string JobIdn = string.Empty;
                decimal jobphs = 0;
                string LdgCts = string.Empty;
                int LedCde = 0;
                int LnrAmt = 0;
                int LszAmt = 0;
                decimal MrkAmt = 0;
                decimal MrkTmp = 0;
                decimal NewPer = 0;
                int NoSetup = 0;
                int NotFnd = 0;
                int PgeCou = 0;
                decimal PhsEnd = 0;
                decimal PhsNbr = 0;
                decimal PhsStr = 0;
                int PosRte = 0;
                int PrcHrs = 0;
                int RecCde = 0;
                string RecFsc = string.Empty;
                int RecPer = 0;
                string ReFwrd = string.Empty;
                string RefNbr = string.Empty;
                int RetNbr = 0;
                string SetVal = string.Empty;
                string SmpAcc = string.Empty;
                decimal SrcEnd = 0;
                decimal SrcStr = 0;
                int Sttlst = 0;
                int SubRec = 0;
                decimal TaxSub = 0;
                string TmpStr = string.Empty;
                decimal TmpVal = 0;
                string TmsSql = string.Empty;
                decimal TotAmt = 0;
                decimal TotCst = 0;
                decimal TotOvr = 0;
                decimal TotShw = 0;
                decimal TxDist = 0;
                string TaxProfit = string.Empty;
                decimal CdeStr = 0;
                decimal CdeEnd = 0;
                decimal RecStr = 0;
                decimal RecEnd = 0;
                string FldLst = string.Empty;
                string AndSql = string.Empty;
                string NulVal = string.Empty;
                string SqlStmt = string.Empty;
                string bid = string.Empty;
                decimal CurJob = 0;
                int PrcCtg = 0;
                int LstCtg = 0;
                int BllSts = 0;
                decimal EmpNum = 0;
                int PayTyp = 0;
                decimal EqpNum = 0;
                decimal CstCde = 0;
                decimal CstAmt = 0;
                int OvrRde = 0;
                decimal CstRec = 0;
                int EqpTyp = 0;
                int rowCounter = 0;
                int TxtMrk = 0;
                decimal AmtRte = 0;
                decimal AmtTmp = 0;
                decimal MrkVal = 0;
                decimal MrkGlr = 0;

                // Inputs are locked while computing. Cancel is enabled so its click can arrive
                // during the DoEvents calls in the loop.
                OK.Enabled = false;
                btnClose.Enabled = false;
                btnHelp.Enabled = false;
                Text1[2].Enabled = false;
                Text1[3]. Enabled = false;
                Text1[4].Enabled = false;
                Text1[5].Enabled = false;
                Text1[6].Enabled = false;
                Text1[7].Enabled = false;
                Text1[8].Enabled = false;
                Text1[9].Enabled = false;
                Text1[10].Enabled = false;
                Text1[11].Enabled = false;
                Text1[12].Enabled = false;
                Text1[13].Enabled = false;
                Cancel.Enabled = true;
                // Sec_Msg is checked for the current user and the save permission, and the compute
                // ends here when it returns true.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
                {
                    return;
                }
                // A missing invoice date or invoice number stops the compute. Only that box is
                // re-enabled and focused before control reaches L0.
                if (Text1[13].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to compute. Missing 'Invoice Date'.");
                    Text1[13].Enabled = true;
                    FormManager.Frm_Set_Fcs(Text1[13]);
                }
                else if (Text1[14].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to compute. Missing 'Invoice #'.");
                    Text1[14].Enabled = true;
                    FormManager.Frm_Set_Fcs(Text1[14]);
                }
                else
                {
                    if (Text1[4].Text.Trim().Length > 0)
                    {
                        CtgLst = Text1[4].Text;
                    }
                    if (Text1[7].Text.Trim().Length > 0)
                    {
                        if (CtgLst.Trim().Length > 0)
                        {
                            CtgLst = CtgLst + "," + Text1[7].Text;
                        }
                        else
                        {
                            CtgLst = Text1[7].Text;
                        }
                    }
                    if (Text1[9].Text.Trim().Length > 0)
                    {
                        if (CtgLst.Trim().Length > 0)
                        {
                            CtgLst = CtgLst + "," + Text1[9].Text;
                        }
                        else
                        {
                            CtgLst = Text1[9].Text;
                        }
                    }
                    // Posting by phase is offered only when the selection comes down to one job
                    // and one phase. Here from and to must be the same text, so "3" and "03" do
                    // not count as a single phase. A Yes stores the phase number in timmat's
                    // jobphs, and any other path stores 0.
                    if (((Text1[2].Text.Length > 0) && (Text1[3].Text == Text1[2].Text)) || ((((Text1[2].Text.Length == 0) && (Text1[3].Text.Length == 0)) && (Text1[4].Text.Length > 0)) && ((Text1[4].Text.IndexOf(",") + 1) == 0)))
                    {
                        if (((Text1[5].Text.Length > 0) && (Text1[6].Text == Text1[5].Text)) || ((((Text1[5].Text.Length == 0) && (Text1[6].Text.Length == 0)) && (Text1[7].Text.Length > 0)) && ((Text1[7].Text.IndexOf(",") + 1) == 0)))
                        {
                            if (MBMessageBox.mbMsgBox("A single Phase has been selected.\n\nDo you want to post the invoice by phase?", (int)Constants.vbYesNo + (int)Constants.vbQuestion) == (int)Constants.vbYes)
                            {
                                if (Text1[5].Text.Length > 0)
                                {
                                    PhsNbr = MBString.Str_Num_Val(Text1[5].Text);
                                }
                                else
                                {
                                    PhsNbr = MBString.Str_Num_Val(Text1[7].Text);
                                }
                            }
                            else
                            {
                                PhsNbr = 0;
                            }
                        }
                        else
                        {
                            PhsNbr = 0;
                        }
                    }
                    else
                    {
                        PhsNbr = 0;
                    }
                    // Cleared before the run so a Cancel press from an earlier run does not halt
                    // this one.
                    StpCmp = 0;
                    FldLst = "jobcst.jobnum,jobcst.phsnum,jobcst.csttyp,jobcst.blgamt,jobcst.blgqty,jobcst.bllsts,jobcst.empnum,jobcst.paytyp,jobcst.eqpnum,jobcst.cstcde,jobcst.cstamt,jobcst.ovrrde,jobcst.recnum,jobcst.eqptyp,jobcst.taxabl";
                    // Base filter: billing status 1, status 1, and blgunt not 7. Each Str_Sql_Adl
                    // call below appends its condition and carries the AndSql joiner by ref.
                    TmsSql = "SELECT " + FldLst + " FROM jobcst Where jobcst.bllsts = 1 and jobcst.status = 1 And jobcst.blgunt <> 7";
                    AndSql = " And ";
                    SrcStr = MBString.Str_Num_Val(Text1[2].Text);
                    SrcEnd = MBString.Str_Num_Val(Text1[3].Text);
                    TmpStr = Text1[4].Text.Trim().Replace(",", ", ");
                    // With no job range and no job list, every timmat record number is read in
                    // ascending order. The first becomes SrcStr and the last SrcEnd, so all set-up
                    // jobs fall in the range. For example, recnums 5, 9 and 14 give the range 5 to
                    // 14.
                    if (SrcStr == 0 && SrcEnd == 0 && TmpStr.Length == 0)
                    {
                        bid = "recnum";
                        SqlStmt = "select " + bid + " from timmat order by recnum";
                        string[] searchResult = new string[2];
                        RowData resultset = MiddleMan_Extensions.ReadData(connection, SqlStmt);
                        List<string> dataRows = resultset.GetFieldData();
                        int rowIndex = 0;
                        foreach (var row in dataRows)
                        {
                            searchResult = MBString.ConvertToStringArray(row);
                            if (rowIndex == 0)
                            {
                                SrcStr = MBString.Str_Num_Val(searchResult[1]);
                            }
                            else
                            {
                                SrcEnd = MBString.Str_Num_Val(searchResult[1]);
                            }

                            rowIndex = rowIndex + 1;
                        }
                    }
                    // When the job list parses to a positive number, Str_Sql_Adl is called in mode
                    // 0 with the list text. Otherwise it is called in mode 3 with an empty value.
                    // The from/to range is passed either way. Phases and cost codes below follow
                    // the same pattern.
                    if (MBString.Str_Num_Val(TmpStr) > 0)
                    {
                        MBString.Str_Sql_Adl(0, ref TmsSql, "jobcst.jobnum", ref AndSql, ref TmpStr, SrcStr, SrcEnd);
                    }
                    else
                    {
                        MBString.Str_Sql_Adl(3, ref TmsSql, "jobcst.jobnum", ref AndSql, ref NulVal, SrcStr, SrcEnd);
                    }
                    PhsStr = MBString.Str_Num_Val(Text1[5].Text);
                    PhsEnd = MBString.Str_Num_Val(Text1[6].Text);
                    TmpStr = Text1[7].Text.Trim().Replace(",", ", ");
                    if (MBString.Str_Num_Val(TmpStr) > 0)
                    {
                        MBString.Str_Sql_Adl(0, ref TmsSql, "jobcst.phsnum", ref AndSql, ref TmpStr, PhsStr, PhsEnd);
                    }
                    else
                    {
                        MBString.Str_Sql_Adl(3, ref TmsSql, "jobcst.phsnum", ref AndSql, ref NulVal, PhsStr, PhsEnd);
                    }
                    // The cost code range runs from Text1[12] to Text1[8], which is not the same
                    // index order as the job and phase pairs.
                    CdeStr = MBString.Str_Num_Val(Text1[12].Text);
                    CdeEnd = MBString.Str_Num_Val(Text1[8].Text);
                    TmpStr = Text1[9].Text.Trim().Replace(",", ", ");
                    if (MBString.Str_Num_Val(TmpStr) > 0)
                    {
                        MBString.Str_Sql_Adl(0, ref TmsSql, "jobcst.cstcde", ref AndSql, ref TmpStr, CdeStr, CdeEnd);
                    }
                    else
                    {
                        MBString.Str_Sql_Adl(3, ref TmsSql, "jobcst.cstcde", ref AndSql, ref NulVal, CdeStr, CdeEnd);
                    }
                    RecStr = MBString.Str_Num_Val(Text1[10].Text);
                    RecEnd = MBString.Str_Num_Val(Text1[11].Text);
                    MBString.Str_Sql_Adl(3, ref TmsSql, "jobcst.recnum", ref AndSql, ref NulVal, RecStr, RecEnd);
                    // The cutoff date has any '#' removed and is checked with DateTime.TryParse.
                    // It is then added as a #-delimited literal limiting trndte. An invalid date
                    // stops the compute.
                    if (Text1[1].Text.Length > 0)
                    {
                        string cutoffDate = Text1[1].Text.Replace("#", "");
                        DateTime parsedCutoffDate;
                        if (!DateTime.TryParse(cutoffDate, out parsedCutoffDate))
                        {
                            MBMessageBox.mbMsgBox("Unable to compute. The date entered is not a valid date.");
                            goto L0;
                        }
                        TmsSql = TmsSql + AndSql + "jobcst.trndte <= #" + cutoffDate + "#";
                    }
                    // Sorting by job, then cost type, then record is what lets the nested loops
                    // below treat each run of equal values as one job or one cost type group.
                    TmsSql += " order by jobcst.jobnum, jobcst.csttyp, jobcst.recnum";
                    RowData slresult = MiddleMan_Extensions.ReadData(connection, TmsSql);
                    List<string> sldataRows = slresult.GetFieldData();
                    if (sldataRows.Count == 0)
                    {
                        MBMessageBox.mbMsgBox("No billable records were found!");
                    }
                    else
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        // One more than the comma count gives the number of fields, 15. Tmsfld
                        // indexes 1 to 15 follow FldLst order: 1 jobnum, 3 csttyp, 4 blgamt,
                        // through 15 taxabl.
                        PosRte = MBString.Str_Ins_Cnt(FldLst, ",") + 1;
                        string[] Tmsfld = new string[(PosRte) + 1];
                        I = 0;
                        // The total row count is the progress denominator. For example, row 10 of
                        // 50 shows 100 * 10 / 50 = 20.
                        PrcHrs = sldataRows.Count;
                        while (I < sldataRows.Count)
                        {
                            Tmsfld = MBString.ConvertToStringArray(sldataRows[I]);
                            System.Windows.Forms.Application.DoEvents();
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            Refresh();
                            if (StpCmp != 0)
                            {
                                MBMessageBox.mbMsgBox("Computing halted!");
                                goto L0;
                            }
                            JobNbr = MBString.Str_Num_Val(Tmsfld[1]);
                            bool jobExists = false;
                            // When a job range is selected, jobs with no timmat record are skipped
                            // one row at a time. For a single job or a list, every job is
                            // processed and Red_Mrk reports a missing setup.
                            if (SrcStr != SrcEnd)
                            {
                                if (MiddleMan.RecordExists(connection, "timmat", JobNbr.ToString(), "recnum"))
                                {
                                    jobExists = true;
                                }
                            }
                            else
                            {
                                jobExists = true;
                            }
                            if (jobExists)
                            {
                                // A new array for each job keeps one job's flags from carrying
                                // into the next. It is sized 10 by 8 so rows 1 to 9 and columns 1
                                // to 7 can be addressed directly.
                                decimal[,] MrkRte = new decimal[10,8];
                                Red_Mrk(connection, JobNbr, MrkRte, ref EmpTbl, ref EqpTbl, ref NoSetup, ref ComNo, ref TxDist, ref TaxProfit);
                                if (NoSetup == -1 || ComNo == -1)
                                    goto L0;

                                CurJob = MBString.Str_Num_Val(Tmsfld[1]);
                                TotAmt = 0;
                                TaxSub = 0;
                                decimal canadaTaxWhenTaxable = 0;
                                decimal amtSubPST = 0;
                                decimal amtSubGSTWhenPST = 0;
                                // The job's catxex and pstexm flags are read in that order, and a
                                // value of 1 marks the job exempt from that tax.
                                string strCanadaTaxAmounts = MiddleMan.GetField(connection, "actrec", "catxex,pstexm", JobNbr.ToString(), "recnum");
                                bool canadaTaxExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strCanadaTaxAmounts, "\t")) == 1;
                                bool pstTaxExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strCanadaTaxAmounts, "\t")) == 1;

                                try
                                {
                                    // One transaction per job. It is committed on a halt or a
                                    // NotFnd stop as well, so rows priced before the stop are
                                    // kept.
                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        while ((I < sldataRows.Count) && (CurJob == JobNbr))
                                        {
                                            PrcCtg = (int)MBString.Str_Num_Val(Tmsfld[3]);
                                            LstCtg = PrcCtg;
                                            // Inner loop for one cost type within the current job.
                                            // At the end of each pass, LstCtg and CurJob are
                                            // refreshed from the next row, and a change in either
                                            // ends the group.
                                            while ((I < sldataRows.Count) && ((LstCtg == PrcCtg) && (CurJob == JobNbr)))
                                            {
                                                if (((CurJob != JobNbr) || (LstCtg != PrcCtg)))
                                                {
                                                    break;
                                                }
                                                // The fields are loaded in FldLst order. Index 2
                                                // (phsnum) is not read here.
                                                BlgAmt = MBString.Str_Num_Val(Tmsfld[4]);
                                                BlgHrs = MBString.Str_Num_Val(Tmsfld[5]);
                                                BllSts = (int)MBString.Str_Num_Val(Tmsfld[6]);
                                                EmpNum = MBString.Str_Num_Val(Tmsfld[7]);
                                                PayTyp = (int)MBString.Str_Num_Val(Tmsfld[8]);
                                                EqpNum = MBString.Str_Num_Val(Tmsfld[9]);
                                                CstCde = MBString.Str_Num_Val(Tmsfld[10]);
                                                CstAmt = MBString.Str_Num_Val(Tmsfld[11]);
                                                OvrRde = (int)MBString.Str_Num_Val(Tmsfld[12]);
                                                CstRec = MBString.Str_Num_Val(Tmsfld[13]);
                                                EqpTyp = (int)MBString.Str_Num_Val(Tmsfld[14]);
                                                rowCounter = rowCounter + 1;
                                                ProgressBar1.Value = 100 * rowCounter / PrcHrs;
                                                StatusBar1.Items[0].Text = "Computing cost record " + CstRec.ToString();
                                                System.Windows.Forms.Application.DoEvents();
                                                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                                                Refresh();
                                                if (StpCmp != 0)
                                                {
                                                    transaction.Commit();
                                                    MBMessageBox.mbMsgBox("Computing halted!");
                                                    goto L0;
                                                }
                                                // Only rows without an override are repriced.
                                                // Overridden rows keep their stored blgamt and
                                                // blgqty and go straight to the markup steps.
                                                if ((OvrRde == 0))
                                                {
                                                    Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(transaction);
                                                    Apl_Mrk(transaction, ref BlgAmt, ref BlgHrs, PrcCtg, BllSts, EmpNum, PayTyp, EqpNum, CstCde, MrkRte, CstAmt, EmpTbl, EqpTbl, EqpTyp, CstRec, ref NotFnd, JobNbr, systemPayTypes);
                                                    // A missing employee, equipment or hours stops the
                                                    // whole run. Rows done so far are committed first,
                                                    // then any messages queued by Apl_Mrk are shown in
                                                    // one scrollable message.
                                                    if ((NotFnd == -1))
                                                    {
                                                        transaction.Commit();
                                                        if (transaction.HasMessages())
                                                        {
                                                            using (ScrollableMessage messageForm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                            {
                                                                messageForm.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.mbExclamation, ScrollableMessage.MsgBoxButtons.mbOK);
                                                            }
                                                        }
                                                        goto L0;
                                                    }
                                                }
                                                // Markups are layered on the billing amount. Column
                                                // 2 (shwamt) applies to the base, column 3 (ovhamt)
                                                // to base plus column 2, and column 4 (pftamt) to
                                                // all of that. For example, 100 with 10, 5 and 8
                                                // percent gives 10, then 5.50 on 110, then 9.24 on
                                                // 115.50: a line total of 124.74, added to TotAmt.
                                                AmtRte = BlgAmt;
                                                MrkVal = MBNumber.Rnd_Num(AmtRte * MrkRte[PrcCtg, 2] / 100, 2);
                                                if ((MrkVal == 0))
                                                {
                                                    AmtTmp = AmtRte;
                                                }
                                                else
                                                {
                                                    AmtTmp = MrkVal + AmtRte;
                                                }
                                                MrkGlr = MBNumber.Rnd_Num(AmtTmp * MrkRte[PrcCtg, 3] / 100, 2);
                                                MrkTmp = MBNumber.Rnd_Num((AmtTmp + MrkGlr) * MrkRte[PrcCtg, 4] / 100, 2);
                                                TotAmt = MBNumber.Rnd_Num(TotAmt + AmtTmp + MrkGlr + MrkTmp, 2);
                                                // Overridden rows use their own taxabl field instead
                                                // of the cost type's flag from Red_Mrk.
                                                if ((OvrRde == 0))
                                                {
                                                    TxtMrk = (int)MrkRte[PrcCtg, 5];
                                                }
                                                else
                                                {
                                                    TxtMrk = (int)MBString.Str_Num_Val(Tmsfld[15]);
                                                }
                                                if (TxtMrk == 1)
                                                {
                                                    // US: when TaxProfit is "Y", the whole line
                                                    // including overhead and profit is taxable.
                                                    // Otherwise only the base plus column 2 is. With the
                                                    // example above that is 124.74 against 110.
                                                    if ((GateKeeper.GetProductEdition() == ProductEdition.UnitedStates))
                                                    {
                                                        if ((TaxProfit == "Y"))
                                                        {
                                                            TaxSub = MBNumber.Rnd_Num(TaxSub + AmtTmp + MrkGlr + MrkTmp, 2);
                                                        }
                                                        else
                                                        {
                                                            TaxSub = MBNumber.Rnd_Num(TaxSub + AmtTmp, 2);
                                                        }
                                                    }
                                                    else if ((GateKeeper.GetProductEdition() == ProductEdition.Canada))
                                                    {
                                                        // Canada: the GST/HST base takes the whole line
                                                        // unless the job is GST-exempt. The PST base takes
                                                        // the cost when column 6 is 1 and the markups when
                                                        // column 7 is 1. The GST-when-PST base mirrors what
                                                        // went into PST, but only for jobs not GST-exempt.
                                                        if (!canadaTaxExempt || !pstTaxExempt)
                                                        {
                                                            if (!canadaTaxExempt)
                                                            {
                                                                canadaTaxWhenTaxable = MBNumber.Rnd_Num(canadaTaxWhenTaxable + AmtTmp + MrkGlr + MrkTmp, 2);
                                                            }
                                                            if (!pstTaxExempt)
                                                            {
                                                                if ((MrkRte[PrcCtg, 6] == 1))
                                                                {
                                                                    amtSubPST = MBNumber.Rnd_Num(amtSubPST + AmtTmp, 2);
                                                                    if (!canadaTaxExempt)
                                                                    {
                                                                        amtSubGSTWhenPST = MBNumber.Rnd_Num(amtSubGSTWhenPST + AmtTmp, 2);
                                                                    }
                                                                }
                                                                if ((MrkRte[PrcCtg, 7] == 1))
                                                                {
                                                                    amtSubPST = MBNumber.Rnd_Num(amtSubPST + MrkGlr + MrkTmp, 2);
                                                                    if (!canadaTaxExempt)
                                                                    {
                                                                        amtSubGSTWhenPST = MBNumber.Rnd_Num(amtSubGSTWhenPST + MrkGlr + MrkTmp, 2);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The tab-separated values match FldLst below one
                                                // for one: the amounts, taxable flag, active set to
                                                // 1, and the hours, which Apl_Mrk may have raised to
                                                // a minimum.
                                                InvStr = MBString.Str_Fmt_Cur(AmtRte) + "\t" + MBString.Str_Fmt_Cur(MrkVal) + "\t" + MBString.Str_Fmt_Cur(MrkGlr) + "\t" + MBString.Str_Fmt_Cur(MrkTmp) + "\t" + MBString.Str_Fmt_Cur(AmtTmp + MrkGlr + MrkTmp) + "\t" + TxtMrk + "\t" + "1" + "\t" + BlgHrs + "\t";
                                                FldLst = "blgamt\tshwamt\tovhamt\tpftamt\tblgttl\ttaxabl\tactive\tblgqty\t";
                                                MiddleMan.IsUpdatedField(transaction, "jobcst", FldLst, InvStr, CstRec.ToString(), "recnum", false);
                                                // Advances to the next row. Past the end, both
                                                // markers become -1 so the inner and outer loops
                                                // end.
                                                I = I + 1;
                                                if (I < sldataRows.Count)
                                                {
                                                    Tmsfld = MBString.ConvertToStringArray(sldataRows[I]);
                                                    LstCtg = (int)MBString.Str_Num_Val(Tmsfld[3]);
                                                    CurJob = MBString.Str_Num_Val(Tmsfld[1]);
                                                }
                                                else
                                                {
                                                    LstCtg = -1;
                                                    CurJob = -1.0M;
                                                }
                                            }
                                        }
                                        transaction.Commit();
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException e)
                                {
                                    Sage.Diagnostics.Log.Exception(e, "", "");
                                    MessageStrings.ShowSQLErrorMessage(e.Message);
                                    goto L0;
                                }

                                // The fields come back in the order jobnme, retain and state_. The
                                // retain value becomes DscRte, the holdback percent, and state_ is
                                // the province used for Canadian tax.
                                string jobInfo = MiddleMan.GetField(connection, "actrec", "jobnme,retain,state_", JobNbr.ToString(), "recnum");
                                JobNme = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                                JobIdn = JobNbr + " - " + JobNme;
                                DscRte = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                                string state_Optional = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                                bool blnTaxablePlace = false;
                                // A zero total asks whether to invoice anyway. No sets ComNo,
                                // which skips writing this job's invoice. The loop still moves on
                                // to the next job, because ComNo is reset below.
                                if (TotAmt == 0)
                                {
                                    if (MBMessageBox.mbMsgBox("Total billing amount for Job " + JobIdn + " equals zero.\n\nDo you want to print a T&M invoice for this job anyway?", (int)Constants.vbYesNo + (int)Constants.vbQuestion) == (int)Constants.vbNo)
                                    {
                                        ComNo = -1;
                                    }
                                }
                                // Canada with no province: continuing sets blnTaxablePlace, which
                                // skips the tax calculation, so all tax amounts stay 0.
                                if ((ComNo == 0) && (GateKeeper.GetProductEdition() == ProductEdition.Canada))
                                {
                                    if ((state_Optional.Length == 0))
                                    {
                                        if (MBMessageBox.mbMsgBox("WARNING: A province is not specified in the address for Job " + JobIdn + ", therefore sales tax cannot be computed." + "\n\nDo you want to compute a T&M invoice for this job anyway?", (int)Constants.vbYesNo + (int)Constants.vbQuestion) == (int)Constants.vbNo)
                                        {
                                            ComNo = -1;
                                        }
                                        else
                                        {
                                            blnTaxablePlace = true;
                                        }
                                    }
                                }
                                if ((ComNo == 0))
                                {
                                    if ((GateKeeper.GetProductEdition() == ProductEdition.UnitedStates))
                                    {
                                        // GlobalConstants.TaxDtl is read right after this call.
                                        // Its tabs and carriage returns are replaced so it cannot
                                        // break the tab-separated field list written below.
                                        AmtSub = LedgerProcessor.Lgr_Clc_Stx(connection, TaxSub, JobNbr, TxDist, RecFsc, RecPer, NewPer, TmpVal, LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                                        GlobalConstants.TaxDtl = GlobalConstants.TaxDtl.Replace("\t", MBString.CHR165);
                                        GlobalConstants.TaxDtl = GlobalConstants.TaxDtl.Replace("\r", MBString.CHR163);
                                        FldLst = "clcsts\tinvdte\tinvttl\tsubjct\tslstax\ttaxdtl\tjobphs\tinvnum\t";
                                        InvStr = "1" + "\t" + Text1[13].Text + "\t" + TotAmt + "\t" + TaxSub + "\t" + AmtSub + "\t" + GlobalConstants.TaxDtl + "\t" + PhsNbr + "\t" + Text1[14].Text + "\t";
                                    }
                                    else if ((GateKeeper.GetProductEdition() == ProductEdition.Canada))
                                    {
                                        // DscRte is a holdback percent applied to both parts of
                                        // the total. For example, a total of 1000 with 800 taxable
                                        // at 10 percent gives holdbacks of 80 and 20, leaving 720
                                        // subject to GST/HST.
                                        decimal taxableHoldback = MBNumber.Rnd_Num(canadaTaxWhenTaxable * DscRte / 100, 2);
                                        decimal nonTaxableHoldback = MBNumber.Rnd_Num((TotAmt - canadaTaxWhenTaxable) * DscRte / 100, 2);
                                        decimal pstSubject = 0;
                                        decimal pstAmount = 0;
                                        decimal gstSubject = 0;
                                        decimal gstAmount = 0;
                                        decimal hstSubject = 0;
                                        decimal hstAmount = 0;
                                        if (!blnTaxablePlace)
                                        {
                                            decimal subjectToGSTHST = canadaTaxWhenTaxable - taxableHoldback;
                                            decimal pstHoldback = MBNumber.Rnd_Num(amtSubPST * DscRte / 100, 2);
                                            decimal subjectToPST = amtSubPST - pstHoldback;
                                            decimal gstWhenPSTHoldback = MBNumber.Rnd_Num(amtSubGSTWhenPST * DscRte / 100, 2);
                                            decimal subjectToGSTWhenPST = amtSubGSTWhenPST - gstWhenPSTHoldback;
                                            // Each tax base has its own holdback removed before
                                            // the rates are applied.
                                            CalculateCanadaSalesTax(connection, state_Optional, subjectToGSTHST, subjectToPST, subjectToGSTWhenPST, out pstSubject, out pstAmount, out gstSubject, out gstAmount, out hstSubject, out hstAmount);
                                        }

                                        // The field names must stay in the same order as the
                                        // InvStr values built below. slstax receives the sum of
                                        // PST, GST and HST.
                                        FldLst = "clcsts\t";
                                        FldLst = FldLst + "invdte\t";
                                        FldLst = FldLst + "invttl\t";
                                        FldLst = FldLst + "subjct\t";
                                        FldLst = FldLst + "slstax\t";
                                        FldLst = FldLst + "jobphs\t";
                                        FldLst = FldLst + "invnum\t";

                                        FldLst = FldLst + "pstsbj\t";
                                        FldLst = FldLst + "pstamt\t";
                                        FldLst = FldLst + "gstsbj\t";
                                        FldLst = FldLst + "gstamt\t";
                                        FldLst = FldLst + "hstsbj\t";
                                        FldLst = FldLst + "hstamt\t";
                                        FldLst = FldLst + "taxhld\t";
                                        FldLst = FldLst + "ntxhld\t";

                                        InvStr = "1" + "\t";
                                        InvStr = InvStr + Text1[13].Text + "\t";
                                        InvStr = InvStr + TotAmt + "\t";
                                        InvStr = InvStr + canadaTaxWhenTaxable + "\t";
                                        InvStr = InvStr + (pstAmount + gstAmount + hstAmount) + "\t";
                                        InvStr = InvStr + PhsNbr + "\t";
                                        InvStr = InvStr + Text1[14].Text + "\t";

                                        InvStr = InvStr + pstSubject + "\t";
                                        InvStr = InvStr + pstAmount + "\t";
                                        InvStr = InvStr + gstSubject + "\t";
                                        InvStr = InvStr + gstAmount + "\t";
                                        InvStr = InvStr + hstSubject + "\t";
                                        InvStr = InvStr + hstAmount + "\t";
                                        InvStr = InvStr + taxableHoldback + "\t";
                                        InvStr = InvStr + nonTaxableHoldback + "\t";
                                    }
                                    try
                                    {
                                        using (Transaction transaction = connection.BeginTransaction())
                                        {
                                            // Invoice totals are written in their own transaction,
                                            // after the cost row updates for this job were
                                            // committed.
                                            MiddleMan.IsUpdatedField(transaction, "timmat", FldLst, InvStr, JobNbr.ToString(), "recnum", false);
                                            transaction.Commit();
                                        }
                                    }
                                    catch (NorveTor.SQL.Exceptions.SQLException e)
                                    {
                                        Sage.Diagnostics.Log.Exception(e, "", "");
                                        MessageStrings.ShowSQLErrorMessage(e.Message);
                                        goto L0;
                                    }
                                    // Text1[14] is replaced with the value GetNextField returns
                                    // for acrinv.invnum, before the next job is processed.
                                    Text1[14].Text = MiddleMan.GetNextField(connection, "acrinv.invnum");
                                }
                                // Reset so a declined invoice for this job does not skip the next
                                // job.
                                ComNo = 0;
                            }
                            else
                            {
                                // Skip branch: moves past one row and keeps the progress bar in
                                // step with the rows read.
                                I = I + 1;
                                rowCounter = rowCounter + 1;
                                ProgressBar1.Value = 100 * rowCounter/PrcHrs;
                                StatusBar1.Items[0].Text = "Skipping job " + JobNbr + " without a billing setup";
                            }
                        }
                        StatusBar1.Items[0].Text = "T&&M compute complete.";
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        MBMessageBox.mbMsgBox("Compute complete!", (int)Constants.vbInformation, "");
                        FormManager.Frm_Set_Fcs(Cancel);
                    }
                }
                // Common exit for every path. When no halt was requested, every control is enabled
                // and Cancel is disabled again.
                L0:
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                if (StpCmp == 0)
                {
                    StatusBar1.Items[0].Text = "";
                    ProgressBar1.Value = 0;
                    foreach (var ctrl in this.Controls)
                    {
                        ((Control)ctrl).Enabled = true;
                    }
                    Cancel.Enabled = false;
                }
            }
        }

		/// <summary>
		/// Lets a caller run the load logic before the Load event fires. OnLoadRan keeps it from
		/// running twice.
		/// </summary>
		public void BackgroundLoad()
		{
			MyOnLoad();
		}

		private void MyOnLoad()
		{
			if (OnLoadRan)
			{
				return;
			}
			OnLoadRan = true;
			string FrmSrc = string.Empty;
			FrmSrc = "mscfld";
			// Capture the basic form caption prior to the form being adjusted
			formBasicCaption = Text;
			// Loads the form through FormManager using source "mscfld", the table named in each
			// text box's DataField.
			FormManager.Frm_Frm_Lod(ref Changes, FrmSrc, this);
			this.WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}

		private void Frm3_10_2_Load(Object eventSender, EventArgs eventArgs) 
		{
			MyOnLoad();
		}

		public void bntHelp_Click(object eventSender, EventArgs eventArgs)
		{
			// Opens help at this form's HelpContextID, set to 617 in InitializeComponent.
			using (HelpManager HelpDialog = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				HelpDialog.ShowHelp(HelpContextID);
			}
		}


		/// <summary>
		/// Runs on entering any input box. It clears the shared lookup filters, then, depending on
		/// the box, copies a from value into an empty to box or sets the single-job filter for the
		/// phase boxes. The copy happens only when the box's background is SystemColors.Window;
		/// FndFoc is -1 in exactly that case.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs) 
		{
			int FndFoc = 0;
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			if ((Text1[Array.IndexOf(Text1, eventSender)].BackColor == System.Drawing.SystemColors.Window))
			{
				FndFoc =- 1;
			}
			GlobalConstants.JobAct = "";
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			switch (Array.IndexOf(Text1, eventSender))
			{
				case 3 : 
					// An empty to-job box takes the from-job value, fully selected so typing
					// replaces it.
					if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0 && Text1[2].Text.Length > 0 && FndFoc ==- 1)
					{
						Text1[Array.IndexOf(Text1, eventSender)].Text = MBString.Str_Num_Val(Text1[2].Text).ToString();
						Text1[Array.IndexOf(Text1, eventSender)].SelectionStart = 0;
						Text1[Array.IndexOf(Text1, eventSender)].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;
					}
					break;
				case 5 : 
				case 6 : 
				case 7 :

					// The phase boxes use the same single-job rule as Btn_Wnd2_Click. JobAct is
					// also set to that job number.
					if (Text1[2].Text.Length > 0)
					{
						if (MBString.Str_Num_Val(Text1[3].Text) == MBString.Str_Num_Val(Text1[2].Text) || Text1[3].Text.Length == 0)
						{
							if (Text1[4].Text.Length == 0)
							{
								GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[2].Text).ToString();
								GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[2].Text);
								GlobalConstants.WndSrc = 1;
								goto L0;
							}
						}
					}
					if (Text1[2].Text.Length == 0 && Text1[3].Text.Length == 0 && Text1[4].Text.Length > 0 && Text1[4].Text.IndexOf(",") + 1 == 0)
					{
						GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[4].Text).ToString();
						GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[4].Text);
						GlobalConstants.WndSrc = 1;
					}
					L0: ;
					if (Array.IndexOf(Text1, eventSender) == 6)
					{
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0 && Text1[5].Text.Length > 0 && FndFoc ==- 1)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = MBString.Str_Num_Val(Text1[5].Text).ToString();
							Text1[Array.IndexOf(Text1, eventSender)].SelectionStart = 0;
							Text1[Array.IndexOf(Text1, eventSender)].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;
						}
					}
					break;
				case 8 : 
					// The to-cost-code box takes its default from Text1[12], the from-cost-code
					// box.
					if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0 && Text1[12].Text.Length > 0 && FndFoc ==- 1)
					{
						Text1[Array.IndexOf(Text1, eventSender)].Text = MBString.Str_Num_Val(Text1[12].Text).ToString();
						Text1[Array.IndexOf(Text1, eventSender)].SelectionStart = 0;
						Text1[Array.IndexOf(Text1, eventSender)].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;
					}
					break;
				case 11 : 
					if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0 && Text1[10].Text.Length > 0 && FndFoc ==- 1)
					{
						Text1[Array.IndexOf(Text1, eventSender)].Text = MBString.Str_Num_Val(Text1[10].Text).ToString();
						Text1[Array.IndexOf(Text1, eventSender)].SelectionStart = 0;
						Text1[Array.IndexOf(Text1, eventSender)].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;
					}
					break;
				case 14 :
					// An empty invoice number box is filled with the value GetNextField returns
					// for acrinv.invnum.
					if (Text1[14].Text.Length == 0)
					{
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Text1[14].Text = MiddleMan.GetNextField(connection, "acrinv.invnum");
							Text1[14].SelectionLength = Text1[14].Text.Length;
						}
					}
					break;
			}
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs) 
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// WinForms keeps the modifier keys in the high 16 bits of KeyData, and dividing by
			// 65536 moves them down to the low bits.
			int Shift = (int)eventArgs.KeyData / 65536;

			switch (Array.IndexOf(Text1, eventSender))
			{
				case 5 : 
				case 6 : 
				case 7 :
					// Phases need a single job. A to-job that differs from the from-job, or a
					// comma in the job list, clears all three phase boxes and drops the key.
					if ((Text1[3].Text.Length > 0 && MBString.Str_Num_Val(Text1[3].Text) != MBString.Str_Num_Val(Text1[2].Text)) || Text1[4].Text.IndexOf(",") >= 0)
					{
						MBMessageBox.mbMsgBox("Phases can only be entered if there is a single job selected.");
						Text1[5].Text = "";
						Text1[6].Text = "";
						Text1[7].Text = "";
						return;
					}
					break;
			}

			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
		}


		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs) 
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may change KeyAscii. A result of 0 marks the key as handled so it never
			// reaches the box.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}


		private void Text1_Leave(Object eventSender, EventArgs eventArgs) 
		{
			int FrmExt = 0;
			//LstFcs contains number corresponding to the type of object in
			//the New Focus, so only lose focus code if object in New Focus
			//is a textbox.
			if (LstFcs ==- 1)
			{
				// Reset so the next Leave, not caused by a lookup button, runs the leave
				// processing.
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				FrmExt = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
			}
		}
		#region "Upgrade Support "
		public System.Windows.Forms.Button Btn_Wnd2;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		public System.Windows.Forms.Button Btn_Wnd3;
		/// <summary>
		/// Puts the designer's text boxes into the Text1 slots that every handler uses by number.
		/// For example, slot 13 is bound to mscfld.tmindt (invoice date) and slot 14 to
		/// mscfld.timinv (invoice number).
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[14] = _Text1_14;
			this.Text1[13] = _Text1_13;
			this.Text1[11] = _Text1_11;
			this.Text1[10] = _Text1_10;
			this.Text1[9] = _Text1_9;
			this.Text1[8] = _Text1_8;
			this.Text1[12] = _Text1_12;
			this.Text1[7] = _Text1_7;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion
		#region "Windows Form Designer generated code "
		/// <summary>
		/// Registers itself as the default instance when DefInstance is creating it, or when this
		/// form's type declares the assembly's entry point. Any exception from that check is logged
		/// and ignored.
		/// </summary>
		public Frm3_10_2() : base()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception exc)
					{
						Sage.Diagnostics.Log.Exception(exc, "", "");
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// These run after InitializeComponent because the fields they put into the arrays are
			// created there.
			InitializeText1();
			InitializeBtn_Wnd();
		}
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        public System.Windows.Forms.Button Btn_Cmd3;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_12;
        public System.Windows.Forms.Button Btn_Cmd2;
        public System.Windows.Forms.Button Btn_Cmd1;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_10_2));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Btn_Cmd3 = new System.Windows.Forms.Button();
            this.Btn_Wnd2 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.Btn_Wnd3 = new System.Windows.Forms.Button();
            this.Btn_Cmd2 = new System.Windows.Forms.Button();
            this.Btn_Cmd1 = new System.Windows.Forms.Button();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_Cmd3
            // 
            this.Btn_Cmd3.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd3.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd3.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.Btn_Cmd3.Location = new System.Drawing.Point(374, 229);
            this.Btn_Cmd3.Name = "Btn_Cmd3";
            this.Btn_Cmd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd3.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd3.TabIndex = 29;
            this.Btn_Cmd3.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd3, "Display pick list window");
            this.Btn_Cmd3.UseVisualStyleBackColor = false;
            this.Btn_Cmd3.Click += new System.EventHandler(this.Btn_Cmd3_Click);
            this.Btn_Cmd3.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd3.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // Btn_Wnd2
            // 
            this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd2.Image")));
            this.Btn_Wnd2.Location = new System.Drawing.Point(245, 148);
            this.Btn_Wnd2.Name = "Btn_Wnd2";
            this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd2.TabIndex = 27;
            this.Btn_Wnd2.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display lookup window");
            this.Btn_Wnd2.UseVisualStyleBackColor = false;
            this.Btn_Wnd2.Click += new System.EventHandler(this.Btn_Wnd2_Click);
            this.Btn_Wnd2.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Btn_Wnd2.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 65);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 26;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // Btn_Wnd3
            // 
            this.Btn_Wnd3.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd3.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd3.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd3.Image")));
            this.Btn_Wnd3.Location = new System.Drawing.Point(374, 148);
            this.Btn_Wnd3.Name = "Btn_Wnd3";
            this.Btn_Wnd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd3.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd3.TabIndex = 25;
            this.Btn_Wnd3.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd3, "Display lookup window");
            this.Btn_Wnd3.UseVisualStyleBackColor = false;
            this.Btn_Wnd3.Click += new System.EventHandler(this.Btn_Wnd3_Click);
            this.Btn_Wnd3.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Btn_Wnd3.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // Btn_Cmd2
            // 
            this.Btn_Cmd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd2.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd2.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.Btn_Cmd2.Location = new System.Drawing.Point(374, 175);
            this.Btn_Cmd2.Name = "Btn_Cmd2";
            this.Btn_Cmd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd2.TabIndex = 24;
            this.Btn_Cmd2.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd2, "Display pick list window");
            this.Btn_Cmd2.UseVisualStyleBackColor = false;
            this.Btn_Cmd2.Click += new System.EventHandler(this.Btn_Cmd2_Click);
            this.Btn_Cmd2.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd2.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // Btn_Cmd1
            // 
            this.Btn_Cmd1.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd1.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.Btn_Cmd1.Location = new System.Drawing.Point(374, 121);
            this.Btn_Cmd1.Name = "Btn_Cmd1";
            this.Btn_Cmd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd1.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd1.TabIndex = 23;
            this.Btn_Cmd1.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd1, "Display pick list window");
            this.Btn_Cmd1.UseVisualStyleBackColor = false;
            this.Btn_Cmd1.Click += new System.EventHandler(this.Btn_Cmd1_Click);
            this.Btn_Cmd1.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd1.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = false;
            this._Text1_14.DataField = "mscfld.timinv";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(145, 52);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(229, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 1;
            this._Text1_14.Tag = " ";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = false;
            this._Text1_13.DataField = "mscfld.tmindt";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(145, 25);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(229, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 0;
            this._Text1_13.Tag = " ";
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = false;
            this._Text1_11.DataField = "mscfld.tmcsth";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(274, 256);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(100, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 12;
            this._Text1_11.Tag = "ND";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = false;
            this._Text1_10.DataField = "mscfld.tmcstl";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(145, 256);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(100, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 11;
            this._Text1_10.Tag = " ";
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = false;
            this._Text1_9.DataField = "mscfld.tmcscd";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(145, 229);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(229, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 10;
            this._Text1_9.Tag = " ";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = false;
            this._Text1_8.DataField = "mscfld.tmcdhg";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(274, 202);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(100, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 9;
            this._Text1_8.Tag = "ND";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = false;
            this._Text1_12.DataField = "mscfld.tmcdlw";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(145, 202);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(100, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 8;
            this._Text1_12.Tag = " ";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Cancel
            // 
            this.Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cancel.Enabled = false;
            this.Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cancel.Location = new System.Drawing.Point(245, 363);
            this.Cancel.Name = "Cancel";
            this.Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cancel.Size = new System.Drawing.Size(80, 25);
            this.Cancel.TabIndex = 15;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            this.OK.BackColor = System.Drawing.SystemColors.Control;
            this.OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OK.Location = new System.Drawing.Point(143, 363);
            this.OK.Name = "OK";
            this.OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.OK.Size = new System.Drawing.Size(98, 25);
            this.OK.TabIndex = 14;
            this.OK.Text = "Compute";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = false;
            this._Text1_7.DataField = "mscfld.tmphas";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(145, 175);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(229, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 7;
            this._Text1_7.Tag = " ";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = false;
            this._Text1_6.DataField = "mscfld.tmphhg";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(274, 148);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(100, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 6;
            this._Text1_6.Tag = "ND";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = false;
            this._Text1_5.DataField = "mscfld.tmphlw";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(145, 148);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(100, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 5;
            this._Text1_5.Tag = " ";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.tmjobs";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(145, 121);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(229, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 4;
            this._Text1_4.Tag = " ";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.tmjbhg";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(274, 94);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(100, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = "ND";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "mscfld.tmjblw";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(145, 94);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = " ";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "mscfld.tmctdt";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(145, 283);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(229, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 13;
            this._Text1_1.Tag = " ";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(145, 322);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(229, 22);
            this.ProgressBar1.TabIndex = 22;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 401);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(423, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(377, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(15, 363);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 25);
            this.btnHelp.TabIndex = 17;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.bntHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(329, 363);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Frm3_10_2
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(423, 423);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this.Btn_Cmd3);
            this.Controls.Add(this.Btn_Cmd2);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._Text1_13);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_9);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this.Btn_Wnd2);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this.Btn_Wnd3);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this.Btn_Cmd1);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 617;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(183, 158);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm3_10_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm5_2_3";
            this.Text = "3-10-2 Compute T&M Invoices";
            this.Activated += new System.EventHandler(this.Frm3_10_2_Activated);
            this.Closed += new System.EventHandler(this.Frm3_10_2_Closed);
            this.Load += new System.EventHandler(this.Frm3_10_2_Load);
            this.Shown += new System.EventHandler(this.Frm3_10_2_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        public System.Windows.Forms.Button Cancel;
        public System.Windows.Forms.Button OK;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public System.Windows.Forms.ProgressBar ProgressBar1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.Button btnHelp;
        public System.Windows.Forms.Button btnClose;
		#endregion

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Closing raises the Closed event, whose handler clears the shared lookup filters.
			Close();
		}


		/// <summary>
		/// Computes GST, PST and HST for a province from its rates in percent, rounded to 2 places
		/// away from zero. GST and HST are charged on the GST/HST base. The GST on the GST-when-PST
		/// base is added to the PST base before PST is taken, when the province cross-taxes. For
		/// example, a PST base of 100, a GST-when-PST base of 100, GST 5 and PST 7 with cross-tax
		/// give 5, a PST base of 105 and PST of 7.35. When the GST/HST and PST bases are both zero,
		/// every output is zero and no rates are read.
		/// </summary>
		void CalculateCanadaSalesTax(Connection connection, string province, decimal amountSubjectToGSTHSTTax, decimal amountSubjectToPSTTax, decimal amountSubjectToGSTTaxWhenPSTSubject, out decimal pstSubject, out decimal pstAmount, out decimal gstSubject, out decimal gstAmount, out decimal hstSubject, out decimal hstAmount)
		{
			if (amountSubjectToGSTHSTTax != 0 || amountSubjectToPSTTax != 0)
			{
				decimal pstRate;
				decimal gstRate;
				decimal hstRate;
				decimal globalPstRate = 0;
				bool pstGstCrossTax;

				CanadaSalesTax.GetCanadaSalesTaxRates(connection, province, out gstRate, out pstRate, out hstRate, out pstGstCrossTax);
					
                if (gstRate != 0.0m)
                {
                    gstAmount = Math.Round(amountSubjectToGSTHSTTax * gstRate / 100, 2, MidpointRounding.AwayFromZero);
                    gstSubject = amountSubjectToGSTHSTTax;

                    // Despite its name, this holds an amount: the GST on the GST-when-PST base,
                    // used only for cross-taxing PST.
                    globalPstRate = Math.Round(amountSubjectToGSTTaxWhenPSTSubject * gstRate / 100, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    gstSubject = 0;
                    gstAmount = 0;
                }
	
                if (pstRate != 0.0m)
                {
                    // If cross-provincial tax is turned on, the GST on the PST-subject amount is added before PST is calculated.
                    if (pstGstCrossTax && globalPstRate != 0)
                    {
                        amountSubjectToPSTTax += globalPstRate;

                        pstAmount = Math.Round(amountSubjectToPSTTax * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        pstAmount = Math.Round(amountSubjectToPSTTax * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                    }

                    // The reported PST subject includes the added GST when cross-tax applied.
                    pstSubject = amountSubjectToPSTTax;
                }
                else
                {
                    pstSubject = 0;
                    pstAmount = 0;
                }
	
                if (hstRate != 0.0m)
                {
                    hstAmount = Math.Round(amountSubjectToGSTHSTTax * hstRate / 100, 2, MidpointRounding.AwayFromZero);
                    hstSubject = amountSubjectToGSTHSTTax;
                }
                else
                {
                    hstSubject = 0;
                    hstAmount = 0;
                }
	        }
	        else
	        {
		        pstSubject = 0;
		        pstAmount = 0;
		        gstSubject = 0;
		        gstAmount = 0;
		        hstSubject = 0;
		        hstAmount = 0;
	        }
        }

        private void Frm3_10_2_Shown(object sender, EventArgs e)
        {
            // Builds the caption from the text captured in MyOnLoad before FormManager changed it,
            // fitted to the form's width, font and title-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }    
    }
}
