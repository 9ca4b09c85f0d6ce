/*
 * Opens the screen for a database table by name. The name is lowercased and matched against a list
 * of table names. For each match, the current user's access is checked through
 * DBFunctions.Dbs_Vfy_Grp on a connection that lives for the whole call, and the method returns at
 * once when access is refused. When access is granted, the method either passes a dedicated form
 * to Frm_Shw_Frm or fills GlobalConstants fields (DlgTxt, DlgTtl, DlgEdt and sometimes
 * DlgParentFields) and then shows the shared "GridForm". Values travel only through these static
 * fields, so they must be set before the show call and read back, for example from DlgDrl, after
 * it returns.
 */
using System;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Equipment;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Forms.Inventory;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Forms.Scheduling;
using ZalriRix.MasterBuilder.Forms.Service;
using ZalriRix.MasterBuilder.Forms.Utilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
	internal partial class FormManager
	{

		/// <summary>
		/// Dispatches one table name to its screen and returns nothing. Every effect is a shown
		/// form, a message box, or a changed GlobalConstants field. A name that matches no case
		/// opens nothing; the method only resets the two window fields below and disposes the
		/// connection. A null TblNme throws at the ToLower call, and the using block still disposes
		/// the connection.
		/// </summary>
		public static void Frm_Shw_Tbl(string TblNme)
		{
			// The connection is used only for the access checks and for the takeoff validation
			// further down. Because every early return sits inside this using block, the
			// connection is disposed on a denied check as well as on normal completion.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// These two fields are cleared on every call, before any access check. A denied,
				// unmatched or message-only call therefore still leaves WndSrc at 0 and WndSql
				// empty.
				GlobalConstants.WndSrc = 0;
				GlobalConstants.WndSql = "";

				// Lowercasing makes the match case-insensitive: "ACTPAY", "ActPay" and "actpay"
				// all reach the first case below.
				string switchOn = TblNme.ToLower();
				// There is no default branch, so an unknown table name falls through silently.
				// Several names often share one case because they open the same screen.
				switch (switchOn)
				{
					// Typical dedicated-form case: three table names lead to one form. The access
					// check runs first, then the form is shown inside a using block, so it is
					// disposed as soon as Frm_Shw_Frm returns.
					case "actpay":
					case "vndcrt":
					case "vndrmt":
						// A result of 0 from Dbs_Vfy_Grp is treated as refusal, and the method
						// returns before any form is created. The three numbers passed in are the
						// only thing that differs from one case to the next.
						if (DBFunctions.Dbs_Vfy_Grp(connection, 4, 4, 0) == 0)
						{
							return;
						}

						using (var form = new Frm4_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "actrec":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_5())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "acpinv":
					case "apivln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 4, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm4_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "acrinv":
					case "arivln":
					case "artxdt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "aiafrm":
					case "aialin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 7, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_7())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					// This grid case runs no access check before opening. Every other case in the
					// switch runs one.
					case "apttyp":
						// Dbs_Mak_Qry builds the grid's query text from the table name, and DlgTxt
						// carries it to GridForm.
						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("apttyp");
						GlobalConstants.DlgTtl = "Appointment Types";
						// DlgEdt is set to -1 in every grid case in this method, and always before
						// the show call.
						GlobalConstants.DlgEdt = -1;
						// No form instance is passed. The null form together with the name
						// "GridForm" selects the shared grid screen, which is set up entirely from
						// the GlobalConstants fields assigned just above.
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "assemb":
					case "asmprt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 9, 3, 0) == 0)
						{
							return;
						}

						using (var form = new Frm9_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "asmcls":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 9, 4, 0) == 0)
						{
							return;
						}

						// Frm9_4 serves both "asmcls" and "prtcls". DlgOpt tells them apart: 2
						// here, 3 in the "prtcls" case. DlgTxt then carries a field value read
						// from Frm9_3's default instance, in this case Text1[6], before the new
						// form is created.
						GlobalConstants.DlgOpt = 2;
						GlobalConstants.DlgTxt = Frm9_3.DefInstance.Text1[6].Text;
						using (var form = new Frm9_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					// Bid items and job phases share the BidItems default instance. Both need a
					// job number, taken from the instance or, if that is empty, from
					// GlobalConstants.JobAct.
					case "biditm":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgDrl = "";
						GlobalConstants.DlgTtl = "Bid Items";
						// The JobAct fallback applies only when the instance has no job number
						// yet. If JobAct's numeric value is zero, the user is told to select a job
						// and nothing opens.
						if (BidItems.DefInstance.JobNum.Length == 0)
						{
							if (MBString.Str_Num_Val(GlobalConstants.JobAct) == 0m)
							{
								MBMessageBox.mbMsgBox("You need to first select a job.");
								return;
							}
							else
							{
								BidItems.DefInstance.JobNum = GlobalConstants.JobAct;
							}
						}

						// Unlike the grid cases, DlgTxt holds a bare column list rather than a
						// full query. UseBidHlp is -1 here and 0 in the "jobphs" case, which is
						// what separates the two modes of the same BidItems form.
						GlobalConstants.DlgTxt = "biditm.itmnum,biditm.itmcde,biditm.itmnme,biditm.untdsc,biditm.bidqty,biditm.itmtyp,biditm.ovrhed,biditm.profit,biditm.ntetxt,biditm._idnum";
						GlobalConstants.UseBidHlp = -1;
						// The default instance is shown directly and not disposed through a using
						// block. The two lines after the call clean it up instead.
						Frm_Shw_Frm(BidItems.DefInstance, 1);
						// Once the form returns, the job number is cleared and the DefInstance
						// reference is dropped, so this call's job number does not stay on the
						// shared instance.
						BidItems.DefInstance.JobNum = "";
						BidItems.DefInstance = null;
						break;

					case "budget":
					case "bdglin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm6_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "ca_tax":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 8, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("ca_tax");
						GlobalConstants.DlgTtl = "Canada Sales Tax Setup";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						// After the grid returns, whatever DlgDrl holds is moved into DlgTxt and
						// DlgDrl is emptied. Code that runs later reads the grid's outcome from
						// DlgTxt, not DlgDrl.
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "conlst":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("conlst");
						GlobalConstants.DlgTtl = "Service Contract Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "coresp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 8) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_8())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "cstcde":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 5, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("cstcde");
						GlobalConstants.DlgTtl = "Cost Codes";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "cstcmp":
					case "cscpln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 8, 1) == 0)
						{
							return;
						}

						using (var form = new Frm6_8_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "cstdiv":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 5, 0) == 0)
						{
							return;
						}

						// This case does not copy DlgDrl back, so DlgTxt still holds the
						// Dbs_Mak_Qry query after the grid returns.
						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("cstdiv");
						GlobalConstants.DlgTtl = "Cost Divisions";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "csttyp":
						// Cost types use their own access check, which returns a bool, instead of
						// the numeric Dbs_Vfy_Grp result.
						if (!DBFunctions.Dbs_Vfy_Grp_CostTypes(connection))
						{
							return;
						}

						// A fixed query is used instead of Dbs_Mak_Qry. The recnum > 5 filter
						// keeps rows numbered 1 to 5 out of the grid.
						GlobalConstants.DlgTxt = "Select csttyp.recnum, csttyp.typnme from csttyp where csttyp.recnum > 5";
						GlobalConstants.DlgTtl = "Cost Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "dlypyr":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 5, 1) == 0)
						{
							return;
						}

						using (var form = new Frm5_5_1())
						{
							Frm_Shw_Frm(form, 1);
							// Here DlgDrl is cleared inside the using block, so it is emptied
							// before the form is disposed and is not copied into DlgTxt.
							GlobalConstants.DlgDrl = "";
						}
						break;

					case "dptmnt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 9, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("dptmnt");
						GlobalConstants.DlgTtl = "Departments";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "empabs":
						// The method returns only when both checks return 0, so passing either one
						// is enough. The fourth argument is true on the first call and false on
						// the second. Because && short-circuits, the second check runs only if the
						// first one fails.
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 2, true) == 0 && DBFunctions.Dbs_Vfy_Grp(connection, 5, 5, 1, false) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("empabs");
						GlobalConstants.DlgTtl = "Absence Reasons";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "employ":
					case "empqtd":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 1) == 0)
						{
							return;
						}

						using (var form = new Frm5_2_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "emptme":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 6, 4) == 0)
						{
							return;
						}

						using (var form = new Frm5_6_34())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "eqpcst":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 8, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm8_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "eqpmnt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 8, 3, 0) == 0)
						{
							return;
						}

						using (var form = new Frm8_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "eqprvw":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 8, 7, 0) == 0)
						{
							return;
						}

						using (var form = new Frm8_7())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "eqptyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 8, 3, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("eqptyp");
						GlobalConstants.DlgTtl = "Equipment Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "fldrpt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 6) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_6())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "grplst":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 7, 2, 1) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("grplst");
						GlobalConstants.DlgTtl = "Group List";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "hrscmp":
					case "hrcpln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 8, 2) == 0)
						{
							return;
						}

						using (var form = new Frm6_8_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "inctyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 6) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("inctyp");
						GlobalConstants.DlgTtl = "Incident Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "invalc":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 12, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm12_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "invloc":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 12, 3, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("invloc");
						GlobalConstants.DlgTtl = "Inventory Locations";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "jobcst":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 3, 0) == 0)
						{
							return;
						}

						using (var form = new Frm6_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "jobphs":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgDrl = "";
						GlobalConstants.DlgTtl = "Job Phases";
						if (BidItems.DefInstance.JobNum.Length == 0)
						{
							if (MBString.Str_Num_Val(GlobalConstants.JobAct) == 0m)
							{
								MBMessageBox.mbMsgBox("You need to first select a job.");
								return;
							}
							else
							{
								BidItems.DefInstance.JobNum = GlobalConstants.JobAct;
							}
						}
						GlobalConstants.DlgTxt = "jobphs.phsnum,jobphs.phsnme,jobphs.bllamt,jobphs.retain,jobphs.mdldsc,jobphs.untdsc,jobphs.untqty,jobphs.ntetxt,jobphs._idnum";
						GlobalConstants.UseBidHlp = 0;
						Frm_Shw_Frm(BidItems.DefInstance, 1);
						BidItems.DefInstance.JobNum = "";
						BidItems.DefInstance = null;
						break;

					case "jobsts":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) == 0)
						{
							return;
						}

						// After the group check passes, job statuses also require the supervisor
						// flag. Without it, a message is shown and nothing opens.
						if (Security.IsCurrentUserSupervisor)
						{
							GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("jobsts");
							GlobalConstants.DlgTtl = "Job Statuses";
							GlobalConstants.DlgEdt = -1;
							Frm_Shw_Frm(null, 1, "GridForm");
						}
						else
						{
							MBMessageBox.mbMsgBox("You need company administrator rights to access this option.");
						}
						break;

					case "jobtyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("jobtyp");
						GlobalConstants.DlgTtl = "Job Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "lgract":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 7, 0) == 0)
						{
							return;
						}

						using (var form = new Frm1_7())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "lgrsub":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 7, 1) == 0)
						{
							return;
						}

						using (var form = new SubAccounts())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "lgrtrn":
					case "lgtnln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 3, 0) == 0)
						{
							return;
						}

						using (var form = new Frm1_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "lictyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 1) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("lictyp");
						GlobalConstants.DlgTtl = "License Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "loctax":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 6) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("loctax");
						GlobalConstants.DlgTtl = "Local Payroll Tax";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "lonfrm":
					case "lonlin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 8, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_8())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "mtgtyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 6) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("mtgtyp");
						GlobalConstants.DlgTtl = "Meeting Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "payded":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 1) == 0)
						{
							return;
						}

						using (var form = new Frm5_3_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "paygrp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 4) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("paygrp");
						GlobalConstants.DlgTtl = "Paygroups";
						GlobalConstants.DlgEdt = -1;
						// OptionsMenu_DropDownItem is set only for paygroups, and before the grid
						// opens. Nothing in this method resets it afterwards.
						GlobalConstants.OptionsMenu_DropDownItem = 1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "paypst":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 3) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("paypst");
						GlobalConstants.DlgTtl = "Payroll Positions";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "payrec":
					case "tmcdtx":
					case "tmcdln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 2) == 0)
						{
							return;
						}

						using (var form = new Frm5_2_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "paytyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 10) == 0)
						{
							return;
						}

						// The form opens only for a supervisor when either no payroll
						// administrator exists or the user has payroll admin rights. The second
						// PayrollAdminExists test inside the parentheses is always true where it
						// is evaluated. Example: a supervisor, an existing payroll admin and no
						// rights fails this test and reaches the first else branch.
						if (Security.IsCurrentUserSupervisor && (!PayrollSecurity.PayrollAdminExists || (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights)))
						{
							using (var form = new Frm5_3_10())
							{
								Frm_Shw_Frm(form, 1);
								GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
								GlobalConstants.DlgDrl = "";
							}
						}
						else if (Security.IsCurrentUserSupervisor)
						{
							MBMessageBox.mbMsgBox("You also need payroll administration rights to access this option.");
						}
						else if (PayrollSecurity.PayrollAdminExists)
						{
							MBMessageBox.mbMsgBox("You need both company administrator rights and payroll administration rights to access this option.");
						}
						else
						{
							MBMessageBox.mbMsgBox("You need company administrator rights to access this option.");
						}
						break;

					case "payuni":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 5) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("payuni");
						GlobalConstants.DlgTtl = "Payroll Unions";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "pchord":
					case "pcorln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 6, 1) == 0)
						{
							return;
						}

						using (var form = new Frm6_6_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "pchlst":
					case "pclsln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 7) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_7())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "plnrcd":
					case "pnrcln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 5) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_5())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "prmchg":
					case "sbcgln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 4, 1) == 0)
						{
							return;
						}

						using (var form = new Frm6_4_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "propsl":
					case "prplin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 9, 0) == 0)
						{
							return;
						}

						using (var form = new Frm6_9())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "prtcls":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 9, 4, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgOpt = 3;
						GlobalConstants.DlgTxt = Frm9_2.DefInstance.Text1[26].Text;
						using (var form = new Frm9_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "rcccrd":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 4, 7, 4) == 0)
						{
							return;
						}

						using (var form = new Frm4_7_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "rccpay":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 4, 6, 0) == 0)
						{
							return;
						}

						using (var form = new Frm4_6())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "rccrec":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 11, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_11())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "rcctrn":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 1, 4, 0) == 0)
						{
							return;
						}

						using (var form = new Frm1_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "reccln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_6())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "remids":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 7, 2, 3) == 0)
						{
							return;
						}

						using (var form = new Frm7_2_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "reqinf":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 2) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "reqprp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 1) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "schedl":
					case "schlin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 10, 3, 0) == 0)
						{
							return;
						}

						// When RcpJob's numeric value is zero, the schedule falls back to the
						// value left in DlgDrl by an earlier screen, and that value must be
						// present before Frm10_3 is created.
						if (MBString.Str_Num_Val(GlobalConstants.RcpJob) == 0m)
						{
							GlobalConstants.RcpJob = GlobalConstants.DlgDrl;
						}

						using (var form = new Frm10_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "schtsk":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 10, 2, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("schtsk");
						GlobalConstants.DlgTtl = "Task Master";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "soccde":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 1) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("soccde");
						GlobalConstants.DlgTtl = "Standard Occupational Classification Codes";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						break;

					case "srvcnt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						using (var form = new ServiceContracts())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "srveqp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						// The query is built by string concatenation from the numeric value of
						// ClnLoc. Only a decimal's ToString output enters the SQL. Example: ClnLoc
						// "12" yields "where recnum = 12".
						GlobalConstants.DlgTxt = "Select srveqp.eqpnum,srveqp.eqpnme,srveqp.manfct,srveqp.eqpmdl,srveqp.sernum,srveqp.locnum,srveqp.sitloc,srveqp.istdte,srveqp.isvdte,srveqp.oemexp,srveqp.lstsrv,srveqp.srvtrm,srveqp.nxtsrv,srveqp.usrdf1,srveqp.ntetxt From srveqp where recnum = " + MBString.Str_Num_Val(GlobalConstants.ClnLoc).ToString() + " order by srveqp.eqpnum";
						GlobalConstants.DlgTtl = "Client Equipment";
						// DlgParentFields holds a column name and a value separated by a tab, here
						// "srveqp.recnum" and the same ClnLoc number used in the query.
						GlobalConstants.DlgParentFields = "srveqp.recnum\t" + MBString.Str_Num_Val(GlobalConstants.ClnLoc).ToString();
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "srvgeo":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("srvgeo");
						GlobalConstants.DlgTtl = "Service Areas";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "srvinv":
					case "srvlin":
					case "srvsch":
					case "srtxdt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 11, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm11_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "srvloc":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0) == 0)
						{
							return;
						}

						// Same pattern as client equipment: the row filter and DlgParentFields
						// both use the numeric ClnLoc value. Setting DlgEdt before DlgParentFields
						// has no effect on the result, because all the fields are assigned before
						// the show call.
						GlobalConstants.DlgTxt = "Select srvloc.locnum,srvloc.locnme,srvloc.addrs1,srvloc.addrs2,srvloc.ctynme,srvloc.state_,srvloc.zipcde,srvloc.phnnum,srvloc.contct,srvloc.srvgeo,srvloc.maploc,srvloc.crsstr,srvloc.taxdst,srvloc.usrdf1,srvloc.ntetxt From srvloc where recnum = " + MBString.Str_Num_Val(GlobalConstants.ClnLoc).ToString() + " order by srvloc.locnum";
						GlobalConstants.DlgTtl = "Client Locations";
						GlobalConstants.DlgEdt = -1;
						GlobalConstants.DlgParentFields = "srvloc.recnum\t" + MBString.Str_Num_Val(GlobalConstants.ClnLoc).ToString();
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "srvrte":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 11, 2, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("srvrte");
						GlobalConstants.DlgTtl = "Service Routes";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "subcon":
					case "sbcnln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 7, 1) == 0)
						{
							return;
						}

						using (var form = new Frm6_7_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "submtl":
					case "sbmtln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 4) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_4())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "sbmsts":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 4) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("sbmsts");
						GlobalConstants.DlgTtl = "Submittal Line Status";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "taxdst":
						// Tax districts and tax entities accept either of the two group checks.
						// The method returns only when both return 0.
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0, true) == 0 && DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0, false) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("taxdst");
						GlobalConstants.DlgTtl = "Tax Districts";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "taxent":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0, true) == 0 && DBFunctions.Dbs_Vfy_Grp(connection, 3, 6, 0, false) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("taxent");
						GlobalConstants.DlgTtl = "Tax Entities";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						// Tax entities, like several other grid cases, leave DlgTxt holding the
						// query and do not copy DlgDrl back.
						break;

					case "timemp":
					case "tmemln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 10, 5) == 0)
						{
							return;
						}

						using (var form = new Frm3_10_5())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "timeqp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 10, 6) == 0)
						{
							return;
						}

						using (var form = new Frm3_10_6())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "timmat":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 10, 1) == 0)
						{
							return;
						}

						using (var form = new Frm3_10_1())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "vndprc":
					case "tkfprt":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 9, 2, 0) == 0)
						{
							return;
						}

						using (var form = new Frm9_2())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					// No form is shown for takeoffs. TakeoffLaunch checks the value in DlgDrl
					// first, and Send_To_Tkf runs only when Vld_Usr_Edt returns a nonzero result.
					case "tkflin": //Send to takeoffs
					case "ptotkf":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 9, 5, 0) == 0)
						{
							return;
						}

						TakeoffLaunch takeoffLaunch = new TakeoffLaunch();
						if (takeoffLaunch.Vld_Usr_Edt(connection, GlobalConstants.DlgDrl, true) != 0)
						{
							takeoffLaunch.Send_To_Tkf(GlobalConstants.DlgDrl, true);
						}

						// DlgDrl is cleared whether or not the send took place, so a refused
						// validation also discards the value.
						GlobalConstants.DlgDrl = "";
						// This only drops the local reference; TakeoffLaunch is not disposed here.
						takeoffLaunch = null;
						break;

					case "trnmtl":
					case "tnmtln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 3) == 0)
						{
							return;
						}

						using (var form = new Frm6_11_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "trntyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 1) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("trntyp");
						GlobalConstants.DlgTtl = "Training Types";
						// The training types grid follows the standard pattern: query from
						// Dbs_Mak_Qry, title, DlgEdt -1, then DlgDrl moved into DlgTxt once the
						// grid returns.
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "tsktyp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 10, 2, 0) == 0)
						{
							return;
						}

						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("tsktyp");
						GlobalConstants.DlgTtl = "Task Types";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;

					case "untbll":
					case "untlin":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 9, 0) == 0)
						{
							return;
						}

						using (var form = new Frm3_9())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "untcmp":
					case "uncpln":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 8, 3) == 0)
						{
							return;
						}

						using (var form = new Frm6_8_3())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "untprp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 10, 0) == 0)
						{
							return;
						}

						using (var form = new Frm6_10())
						{
							Frm_Shw_Frm(form, 1);
						}
						break;

					case "wkrcmp":
						if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 3, 2) == 0)
						{
							return;
						}

						// The last case. Workers' compensation uses the same grid pattern, guarded
						// by its own group check.
						GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("wkrcmp");
						GlobalConstants.DlgTtl = "Workers' Compensation";
						GlobalConstants.DlgEdt = -1;
						Frm_Shw_Frm(null, 1, "GridForm");
						GlobalConstants.DlgTxt = GlobalConstants.DlgDrl;
						GlobalConstants.DlgDrl = "";
						break;
				}
			}
		}
	}
}
