// The main program behind its licence gate, one menu module a test.
//
// Where the tests begin, and what they do in the program's place (079_ZalriRixMasterBuilder/src):
//  1. Initialization.Main (AppInit/Initialization.cs:44) runs to `Licensed() && GateKeeper.GK_Initialize()`
//     (:183). Licensed() (:484-501) makes MBMainMenu.DefInstance's window (:490) and, with a licence
//     server, LicenseManagement.SetModuleAvailability (LicenseManagement.cs:636) sets the modules
//     through SetGateKeeperModules (:779-790). The tests set those seven GateKeeper.Modules as a
//     licence entitling every module would, and make the main menu's window the same way. Nothing
//     in the product changes: the gate stays in force for the program.
//     GK_Initialize (GateKeeper.cs:116) reads the gatekeeper file (PathHelper.GatekeeperFile) into the
//     lock lists; it is not run (there is no such file here and none is made), so the lists stay at
//     their empty start (GateKeeper.cs:92-101): nothing locked, as with every module entitled.
//  2. After the gate Main runs ReadSettings (:201 → :525-531, done), ReadBankingCloudEnvironmentVariables
//     (:202 → :536, machine variables only, left), GetProductEdition (:204, done), RunPEP (:206, left: it may
//     ask to opt in) and Application.Run(MBMainMenu.DefInstance) (:211). The menu is not shown:
//     MainMenu_Shown (Forms/Main/MBMainMenu.cs:275-358) opens ConnectToServer (:322) and CompanyList (:353) modal.
//  3. Connect: ConnectToServer.Connect (Forms/Main/ConnectToServer.cs:186-233) with the settings it
//     keeps in MBMainMenu.ConnectToServer_* (MBMainMenu.Fields.cs:32-42) and the password typed into its
//     box. It sets DatabaseConnection.Server and PathHelper.ProductShareName.
//  4. Company: Server_Extensions.CreateNewRalviZoDatabase (018 Database/Server_Extensions.Company.cs:56),
//     which runs 018's UpgradeScripts/Baseline.sql, with the login as company administrator.
//  5. Open: CompanyList's double-click (CompanyList.cs:383-449) queues MBMainMenu.CompList_DblClick
//     (MBMainMenu.OpenCompany.cs:316). The tests do its steps in its order: flags reset (:329-331),
//     DatabaseConnection.singleton.Database (:353), supervisor and exclusive access (:358-362),
//     Security.Supervisors (:365-376), LoadStaticColumnProperties/LoadStaticFieldProperties (:428-429),
//     dbprps flags (:433-436), GetUserSecurityGroups (:445), LedgerSetup.GetLedgerSetUp into
//     LedgerProps (:446), IsArchiveCompany/UsePeriodSetFromDate (:447-448), Fill_MenuOutline (:464),
//     Dbs_Scr_Lst (:465), SetEncryption (:466-470), job/GL-source/payroll security (:474-502),
//     Dte_Wknd_Off (:508). Left out: LicenseManagement.RequestUses (:382, the licence use: without a
//     licence server it shows its message and closes the company), the company share check
//     (:397-412, a Windows share), MessageForDatabaseCorruption/MessageForUnableToCheckDataIntegrity
//     (:415-421, message boxes), the per-user folders (:424-427), HiddenSystemReports and desktop
//     colour (:452-463), the refresh-service subscriber (:505-507, a WCF service), reminders,
//     dashboard, PEP and backup warnings (:509-682).
//     GlobalConstants.CurUsr is the connected login, which Connect sets.
//     GlobalConstants.DtaPth stays "": with the data in SQL Server it holds no folder (GlobalConstants.cs:688-693).
//  6. Menus: Run_Mnu (MBMainMenu.RunMenu.cs:48) checks group rights (:98) and then
//     LicenseManagement.IsUseAuthorized (:109), which is false while no licence use is held
//     (LicenseManagement.cs:293-405): behind the gate Run_Mnu opens nothing, and the first test shows
//     that. The module tests do what Run_Mnu does once that check passes: its globals (:79-89), its
//     group-rights check (Dbs_Vfy_Grp), and the FormManager.Frm_Shw_Frm call of its switch (:122) for the
//     menu number; the screen is then made the active window (the screens load a typed record only
//     when they are Form.ActiveForm), the record number typed into the record box (Text1[0]) and the
//     box left, which runs the screen's own Text1_Leave/Dsp_Rcd.
//  Every step runs with a DialogWatch: a message box fails the test with its text instead of
//  hanging it.

using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using AP = ZalriRix.MasterBuilder.Forms.AP;
using AR = ZalriRix.MasterBuilder.Forms.AR;
using Equipment = ZalriRix.MasterBuilder.Forms.Equipment;
using Estimating = ZalriRix.MasterBuilder.Forms.Estimating;
using GL = ZalriRix.MasterBuilder.Forms.GL;
using Inventory = ZalriRix.MasterBuilder.Forms.Inventory;
using Payroll = ZalriRix.MasterBuilder.Forms.Payroll;
using ProjectManagement = ZalriRix.MasterBuilder.Forms.ProjectManagement;
using Scheduling = ZalriRix.MasterBuilder.Forms.Scheduling;
using Service = ZalriRix.MasterBuilder.Forms.Service;
using Utilities = ZalriRix.MasterBuilder.Forms.Utilities;

namespace MainProgram.Tests
{
    public class MenuModuleTests : IClassFixture<MainProgramFixture>
    {
        private readonly MainProgramFixture program;

        public MenuModuleTests(MainProgramFixture program)
        {
            this.program = program;
        }

        /// <summary>
        /// Opens a screen as the menu does, types a record number into its record box, and gives
        /// back what the screen shows in the box read. No dialog may come up on the way.
        /// </summary>
        private static string ReadThrough<TForm>(int mn1, int mn2, int mn3, TForm screen, string record, System.Func<TForm, Control> recordBox, System.Func<TForm, Control> shown) where TForm : Form
        {
            using (var watch = new DialogWatch())
            {
                MainProgramFixture.OpenAsTheMenuDoes(mn1, mn2, mn3, screen);
                MainProgramFixture.TypeAndLeave(recordBox(screen), record);
                string text = shown(screen).Text.Trim();
                Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                MainProgramFixture.CloseQuietly(screen);
                return text;
            }
        }

        [SqlStandInFact]
        public void Run_Mnu_Opens_Nothing_Without_A_Licence_Use()
        {
            Ui.Run(() =>
            {
                using (var watch = new DialogWatch())
                {
                    MBMainMenu.DefInstance.Run_Mnu(1, 8, 0);
                    Assert.Empty(watch.Seen);
                }
                Assert.Equal(1, GlobalConstants.RptMn1);
                Assert.False(LicenseManagement.IsUseAuthorized());
                Assert.Empty(Application.OpenForms.OfType<GL.Frm1_8>());
            });
        }

        [SqlStandInFact]
        public void GL_1_7_Shows_An_Account_By_Its_Number()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1010\tPetty\tPetty cash\t1\t1");
                Assert.Equal("Petty", ReadThrough(1, 7, 0, GL.Frm1_7.DefInstance, "1010", f => f.Text1[0], f => f.Text1[1]));
            });
        }

        [SqlStandInFact]
        public void GL_1_11_Opens_And_Switches_Between_Its_Date_Options()
        {
            Ui.Run(() =>
            {
                // The company's field definitions ask for no calendar button on 1-11's date boxes.
                GL.Frm1_11 screen = GL.Frm1_11.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(1, 11, 0, screen);
                    screen.Option1[2].Checked = true;
                    Assert.True(screen.Text1[7].Enabled && !screen.Text1[6].Enabled);
                    screen.Option1[1].Checked = true;
                    Assert.True(screen.Text1[6].Enabled && !screen.Text1[7].Enabled);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void AR_3_2_Shows_A_Receivable_Invoice_By_Its_Record_Number()
        {
            Ui.Run(() =>
            {
                // acrinv numbers its records itself (recnum is its identity); 3-2 reads the status (1 - Open) of what it shows.
                MainProgramFixture.Insert("acrinv", "invnum\tstatus", "AR-501\t1");
                string record = MainProgramFixture.Field("acrinv", "recnum", "AR-501", "invnum");
                Assert.Equal("AR-501", ReadThrough(3, 2, 0, AR.Frm3_2.DefInstance, record, f => f.Text1[0], f => f.Text1[1]));
            });
        }

        [SqlStandInFact]
        public void AP_4_2_Shows_A_Payable_Invoice_By_Its_Record_Number()
        {
            Ui.Run(() =>
            {
                // acpinv numbers its records itself (recnum is its identity); an entered invoice is 1 - Open.
                MainProgramFixture.Insert("acpinv", "invnum\tstatus", "AP-601\t1");
                string record = MainProgramFixture.Field("acpinv", "recnum", "AP-601", "invnum");
                Assert.Equal("AP-601", ReadThrough(4, 2, 0, AP.Frm4_2.DefInstance, record, f => f.Text1[0], f => f.Text1[1]));
            });
        }

        [SqlStandInFact]
        public void AP_4_3_1_Invoice_Selection_Keeps_Set_To_Pay_In_Its_Column_When_No_Discount_Date()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actpay", "recnum\tvndnme", "4311\tNorth Gravel");
                // No discount date (dscdte stays null), as most invoices are entered.
                MainProgramFixture.Insert("acpinv", "vndnum\tinvnum\tinvttl\tinvnet\tsetpay\tstatus", "4311\tNG-1\t500\t1\t200\t1");
                AP.InvoiceSelection selection = AP.InvoiceSelection.DefInstance;
                using (var watch = new DialogWatch())
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(selection);
                    selection.Text1[1].Text = "4311";
                    selection.Text1[2].Text = "4311";
                    selection.Display[2].Checked = false;
                    selection.DspOpt[1].Checked = true;
                    using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        selection.Crt_Qry(connection);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(selection);
                // 4-3-1's columns: record, vendor, job, invoice#, dates (invoice, due, discount), status,
                // amount, balance, discount, set to pay (Frm4_3_1 GridColumn).
                string[] row = GlobalConstants.GrdClp43.Split('\r')[0].Split('\t');
                Assert.Equal("NG-1", row[3]);
                Assert.Equal("200.00", row[11]);
            });
        }

        [SqlStandInFact]
        public void AP_4_7_3_Invoice_Over_Subcontract_Applies_The_Tolerance_Type_Set()
        {
            Ui.Run(() =>
            {
                // A subcontract line of 10,000.00 with 1,000.00 remaining, billed 1,050.00: 50.00 over.
                MainProgramFixture.Insert("subcon", "recnum\tctcnum", "4730\t4730");
                MainProgramFixture.Insert("sbcnln", "recnum\tlinref\tdscrpt\tcntrct\tremain", "4730\tSL-4730\tFraming\t10000\t1000");
                MainProgramFixture.Insert("mscdta", "dtanme", "INVOICEOVERSUBCONTRACT");
                AP.Frm4_7_3 screen = AP.Frm4_7_3.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(4, 7, 3, screen);
                    screen.Text1[4].Text = "4730";
                    screen.Grid1.set_TextMatrix(1, ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "apivln.linref"), "SL-4730");
                    screen.Grid1.set_TextMatrix(1, ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "apivln.extttl"), "1050");
                    // Warning, then the tolerance type (0 none, 1 amount, 2 percent), amount, percent, maximum, as the settings dialog saves it.
                    foreach (var setting in new[] { "1,1,100,0,0", "1,2,0,1,0", "1,0,0,0,0" })
                    {
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                Assert.True(ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", setting, "INVOICEOVERSUBCONTRACT", "dtanme"));
                                transaction.Commit();
                            }
                            var over = new System.Collections.Generic.Dictionary<int, string>();
                            typeof(AP.Frm4_7_3).GetMethod("InvoiceOverSubcontract", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                .Invoke(screen, new object[] { connection, true, over });
                            // 100.00, or 1 percent of 10,000.00, covers the 50.00; no tolerance flags it.
                            Assert.True((setting == "1,0,0,0,0") == (over.Count == 1), setting + ": " + string.Join(" | ", over.Values));
                        }
                    }
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Payroll_5_2_1_Shows_An_Employee_By_Number()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("employ", "recnum\tlstnme\tfstnme", "7\tSmith\tPat");
                Assert.Equal("Smith", ReadThrough(5, 2, 1, Payroll.Frm5_2_1.DefInstance, "7", f => f.Text1[0], f => f.Text1[1]));
            });
        }

        [SqlStandInFact]
        public void Payroll_5_2_3_Adds_A_Deduction_To_The_State_Taxable_Wages_Once()
        {
            Ui.Run(() =>
            {
                // An add-to-gross calculation (type 2) of 100 with the state tax flag, on a check of two
                // 20-hour timecard lines: Clc_Tax (Frm5_2_3.TaxableWages.cs) adds it once to column 11, the wages
                // taxable for state (SteGrs, Frm5_2_3.StateTax.cs:487), and spreads it over the lines by hours.
                var lines = new TcdLin[3];
                lines[1].LinNum = 1;
                lines[1].HrsWrk = 20m;
                lines[2].LinNum = 2;
                lines[2].HrsWrk = 20m;
                var sub = new decimal[3, 13];
                Payroll.Frm5_2_3 screen = Payroll.Frm5_2_3.DefInstance;
                typeof(Payroll.Frm5_2_3).GetMethod("Clc_Tax", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(screen, new object[] { 1, 40m, 100m, sub, lines, new ClcAry { ClcTyp = 2, SteTax = 1 }, new decimal[3], new[] { 0m, 500m, 500m }, 1000m });
                screen.Dispose();
                Assert.Equal(100m, sub[0, 11]);
                Assert.Equal(50m, sub[1, 11]);
                Assert.Equal(50m, sub[2, 11]);
            });
        }

        [SqlStandInFact]
        public void ProjectManagement_6_2_Opens_A_Jobs_Budget_And_Keeps_Its_Cost_Codes_Decimals()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tshtnme\tstatus", "42\tMain Street\tMain\t4");
                // Two cost codes of one whole number (a cost code has three decimals).
                MainProgramFixture.Insert("cstcde", "recnum\tcdenme", "1.100\tPermits");
                MainProgramFixture.Insert("cstcde", "recnum\tcdenme", "1.200\tSurvey");
                ProjectManagement.Frm6_2 screen = ProjectManagement.Frm6_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(6, 2, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "42");
                    // A found job opens the budget grid and lists its phases after "0 - None" (Frm6_2.cs:430-437).
                    Assert.True(screen.Grid1.CtlEnabled);
                    Assert.Equal("0 - None", screen.BdgtCombo.Text);
                    int code = ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "bdglin.cstcde");
                    int material = ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "bdglin.matbdg");
                    screen.Grid1.set_TextMatrix(1, code, "1.100");
                    screen.Grid1.set_TextMatrix(1, material, "100");
                    screen.Grid1.set_TextMatrix(2, code, "1.200");
                    screen.Grid1.set_TextMatrix(2, material, "250");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen.Mnu_Save, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                // Read back as the screen reads a budget.
                screen = ProjectManagement.Frm6_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(6, 2, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "42");
                    int code = ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "bdglin.cstcde");
                    // A related field's cell shows the code, then its description after " - ".
                    Assert.StartsWith("1.100", screen.Grid1.get_TextMatrix(1, code));
                    Assert.StartsWith("1.200", screen.Grid1.get_TextMatrix(2, code));
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// 6-6-1 keeps a shown line's Taxable flag from its taxabl column (Frm6_6_1.DisplayAndDefaults.cs:205), which its over-budget check reads.
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_6_6_1_Keeps_A_Taxable_Lines_Flag()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("pchord", "ordnum\tstatus", "PO-TAX\t1");
                string record = MainProgramFixture.Field("pchord", "recnum", "PO-TAX", "ordnum");
                MainProgramFixture.Insert("pcorln", "recnum\tlinnum\tprtdsc\tlinqty\tlinprc\ttaxabl", record + "\t1\tLumber\t2\t10\tYes");
                ProjectManagement.Frm6_6_1 screen = ProjectManagement.Frm6_6_1.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(6, 6, 1, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], record);
                    object shown = typeof(ProjectManagement.Frm6_6_1).GetField("_poDisplayed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
                    object line = ((System.Collections.IEnumerable)shown.GetType().GetField("PurchaseOrderLines").GetValue(shown)).Cast<object>().Single();
                    Assert.True((bool)line.GetType().GetField("Taxable").GetValue(line));
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// A start order or scheduled date given alone keeps the purchase orders on or after it (PurchaseOrderSelection.cs:1430, :1452).
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_Purchase_Order_Selection_Takes_A_Start_Date_Given_Alone_As_The_Earliest()
        {
            Ui.Run(() =>
            {
                var selection = new ProjectManagement.PurchaseOrderSelection();
                selection.Text1[9].Text = "02/01/2026";
                selection.Text1[10].Text = "03/01/2026";
                string query = selection.Crt_Qry();
                selection.Dispose();
                Assert.Contains(" and pchord.orddte >= #02/01/2026# and pchord.schdte >= #03/01/2026#", query);
            });
        }

        /// <summary>
        /// 6-10's proposal export writes the notes box as it is, a line each (Frm6_10.ProposalImportExport.cs:152-157);
        /// the import reads every notes line back (ReadHeaderData).
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_6_10_Import_Reads_Every_Notes_Line()
        {
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "True", "False", "0", "@*EndLock*@", "1250.00", "@*EndCstTtl*@", "Call before delivery", "Gate code 1234", "@*EndNote*@" });
            Ui.Run(() =>
            {
                using (var reader = new ZalriRix.MasterBuilder.IO.GenReader(file))
                {
                    object[] read = { reader, null, null, null };
                    typeof(ProjectManagement.Frm6_10).GetMethod("ReadHeaderData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(ProjectManagement.Frm6_10.DefInstance, read);
                    Assert.Equal("1250.00", read[2]);
                    Assert.Equal("Call before delivery\r\nGate code 1234", read[3]);
                }
            });
        }

        /// <summary>
        /// 6-2's HCSS import overwrites the budget: rows past the file's last line keep nothing of
        /// the old budget (Frm6_2.CostCodeRecap.cs ImportHcssSingleGridFile).
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_6_2_Hcss_Import_Keeps_No_Old_Row_Past_The_File()
        {
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "1.100,0,100" });
            Ui.Run(() =>
            {
                ProjectManagement.Frm6_2 screen = ProjectManagement.Frm6_2.DefInstance;
                // The import ends with its "complete" message, which the watch answers.
                using (new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(6, 2, 0, screen);
                    screen.Grid1.set_TextMatrix(1, 1, "1.100");
                    screen.Grid1.set_TextMatrix(2, 1, "1.200");
                    screen.Grid1.set_TextMatrix(2, 3, "250");
                    using (var reader = new ZalriRix.MasterBuilder.IO.GenReader(file))
                        typeof(ProjectManagement.Frm6_2).GetMethod("ImportHcssSingleGridFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(screen, new object[] { reader, reader.ReadLine() });
                    Assert.Equal("", screen.Grid1.get_TextMatrix(2, 1));
                    Assert.Equal("", screen.Grid1.get_TextMatrix(2, 3));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// A detail line without a comma in a phased HCSS file is passed over like a phase line
        /// without one (Frm6_2.HcssImport.cs ImportHcssWithPhases); here no budget line is left to import.
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_6_2_Hcss_Phased_Import_Passes_Over_A_Line_Without_A_Comma()
        {
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "#PHASES#", "1,Site", "#LINES#", "Bid notes" });
            Ui.Run(() =>
            {
                ProjectManagement.Frm6_2 screen = ProjectManagement.Frm6_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(6, 2, 0, screen);
                    screen.Text1[0].Text = "42";
                    Field(screen, "Changes").SetValue(screen, 0);
                    using (var reader = new ZalriRix.MasterBuilder.IO.GenReader(file))
                        typeof(ProjectManagement.Frm6_2).GetMethod("ImportHcssWithPhases", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(screen, new object[] { reader, reader.ReadLine() });
                    Assert.Contains(watch.Seen, m => m.Contains("no budget lines"));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// A change order's save rebuilds its subcontract's taxes (Frm6_4_1.SubcontractUpdate.cs UpdateSalesTax): with
        /// compounded PST each line's PST is on the line plus its own GST.
        /// </summary>
        [SqlStandInFact]
        public void ProjectManagement_6_4_1_Compounded_PST_Of_A_Subcontract_Takes_Each_Lines_Own_GST()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("ca_tax", "recnum\tgstrte\tpstrte\tcompnd", "7\t5\t7\tY");
                MainProgramFixture.Insert("actpay", "recnum\tvndnme\ttaxcde", "70\tNorth Supply\t7");
                MainProgramFixture.Insert("subcon", "recnum\tvndnum", "700\t70");
                MainProgramFixture.Insert("sbcnln", "recnum\tlinnum\tcntrct\tgstsbj\tpstsbj", "700\t1\t100\tY\tY");
                MainProgramFixture.Insert("sbcnln", "recnum\tlinnum\tcntrct\tgstsbj\tpstsbj", "700\t2\t100\tY\tY");
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    typeof(ProjectManagement.Frm6_4_1).GetMethod("UpdateSalesTax", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(ProjectManagement.Frm6_4_1.DefInstance, new object[] { transaction, 700m });
                    transaction.Commit();
                }
                ProjectManagement.Frm6_4_1.DefInstance.Dispose();
                // Each line: GST 5.00, PST (100 + 5.00) x 7% = 7.35.
                Assert.Equal(14.70m, ZalriRix.StringUtilities.MBString.Str_Num_Val(MainProgramFixture.Field("subcon", "pstamt", "700", "recnum")));
            });
        }

        [SqlStandInFact]
        public void Utilities_7_1_Shows_The_Company_And_Saves_Its_Address()
        {
            Ui.Run(() =>
            {
                Utilities.Frm7_1 screen = Utilities.Frm7_1.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(7, 1, 0, screen);
                    Assert.Equal(program.CompanyName, screen.Text1[7].Text.Trim());
                    screen.Text1[1].Text = "1 Test Road";
                    screen.Mnu_Save_Click(screen.Mnu_Save, System.EventArgs.Empty);
                    Assert.Empty(watch.Seen);
                }
                Assert.Equal("1 Test Road", MainProgramFixture.Field("cmpany", "cmpad1", "", ""));
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// 7-1 with a blank company name (Frm7_1.FormLoad.cs:174-182, 248-256): the ID code designator columns are
        /// read either way, so the vendor routing number still lands in its box.
        /// </summary>
        [SqlStandInFact]
        public void Utilities_7_1_Reads_Every_Field_When_The_Company_Name_Is_Blank()
        {
            System.Action<string> setCompany = values =>
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    Assert.True(ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "cmpany", "cmpnme\trtnvnd", values, "", "cmpnme", false));
                    transaction.Commit();
                }
            };
            Ui.Run(() =>
            {
                setCompany("\t123456780");
                Utilities.Frm7_1 screen = Utilities.Frm7_1.DefInstance;
                try
                {
                    using (var watch = new DialogWatch())
                    {
                        MainProgramFixture.OpenAsTheMenuDoes(7, 1, 0, screen);
                        Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                    }
                    Assert.Equal("123456780", screen.Text1[24].Text.Trim());
                }
                finally
                {
                    MainProgramFixture.CloseQuietly(screen);
                    setCompany(program.CompanyName + "\t");
                }
            });
        }

        /// <summary>
        /// Data migration's duplicate removal deletes by every shown column (DataMigrationUtility.cs:303-334), so a
        /// checked copy that no column tells apart from its twin is refused (IsValidDuplicateRecordRemoval).
        /// </summary>
        [SqlStandInFact]
        public void Utilities_7_4_Marks_No_Empty_Row_For_Outlook_When_Dragged_Up_From_Below_The_Contacts()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actpay", "recnum\tvndnme", "7401\tTile Co");
                MainProgramFixture.Insert("vndcnt", "recnum\tcntnme\tlinref", "7401\tPat Smith\t1");
                Utilities.Frm7_4 screen = Utilities.Frm7_4.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(7, 4, 0, screen);
                    int last = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(screen.Grid1);
                    // From the second empty row below the contacts up to the first, then "add to Outlook" (Btn_Grd 12).
                    screen.Grid1.Row = last + 2;
                    screen.Grid1.RowSel = 1;
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen.Btn_Grd[12], new object[] { System.EventArgs.Empty });
                    // Column 5 is the Outlook link status.
                    Assert.Equal("Add||", string.Join("|", Enumerable.Range(last, 3).Select(row => screen.Grid1.get_TextMatrix(row, 5))));
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Utilities_Data_Migration_Refuses_A_Duplicate_Identical_To_Its_Twin()
        {
            Ui.Run(() =>
            {
                var screen = new Utilities.DataMigrationUtility();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var list = screen.lstDuplicateRecords;
                list.Columns.Add("Record#");
                list.Columns.Add("Name");
                list.Columns.Add("GUID");
                list.Items.Add(new ListViewItem(new[] { "5", "Same", "g1" }) { Checked = true });
                list.Items.Add(new ListViewItem(new[] { "5", "Same", "g1" }));
                using (var watch = new DialogWatch())
                {
                    Assert.False((bool)typeof(Utilities.DataMigrationUtility).GetMethod("IsValidDuplicateRecordRemoval", flags).Invoke(screen, null));
                    Assert.Contains("too similar", string.Join(" | ", watch.Seen));
                }
                screen.Dispose();
            });
        }

        [SqlStandInFact]
        public void Utilities_Execute_Sql_Commits_An_Update_Typed_After_A_Delete_That_Failed()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1075\tPetty\tPetty cash\t1\t1");
                var screen = new Utilities.ExecuteSql();
                var click = typeof(Utilities.ExecuteSql).GetMethod("Btn_Sql_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                using (var watch = new DialogWatch())
                {
                    screen.Text1.Text = "delete from nosuch where recnum = 1";
                    click.Invoke(screen, new object[] { screen.Btn_Sql[1], System.EventArgs.Empty });
                    screen.Text1.Text = "update lgract set shtnme = Cash where recnum = 1075";
                    click.Invoke(screen, new object[] { screen.Btn_Sql[1], System.EventArgs.Empty });
                    Assert.Contains("Unable to execute", string.Join(" | ", watch.Seen));
                }
                Assert.Equal("Cash", MainProgramFixture.Field("lgract", "shtnme", "1075", "recnum"));
                screen.Dispose();
            });
        }

        /// <summary>
        /// The report printing screen's Schedule (ReportPrinting.FormEvents.cs:494-504): ReportScheduling saves
        /// the schedule in rptscd and has the task writer, which the programs folder holds as
        /// Sage.100.Contractor.TaskWriter.exe, write the Windows task that starts Sara on it.
        /// </summary>
        [SqlStandInFact]
        public void Scheduling_A_Report_Saves_It_And_Writes_Its_Task()
        {
            string store = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MenuTasks_" + System.Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", store);
            // Under Mono, File.Exists takes the relative programs folder's backslashes as part of a name (README).
            if (System.IO.Path.DirectorySeparatorChar == '/')
                using (var link = System.Diagnostics.Process.Start("ln", "-sfn \"Sage/Sage 100 Contractor/Sage.100.Contractor.TaskWriter.exe\" \"Sage\\Sage 100 Contractor\\Sage.100.Contractor.TaskWriter.exe\""))
                    link.WaitForExit();
            Ui.Run(() =>
            {
                GlobalConstants.RptFnm = "02010021.RPF";
                var schedule = new ZalriRix.MasterBuilder.Forms.Common.ReportScheduling { mstrReportTitle = "Trial Balance" };
                using (var watch = new DialogWatch())
                {
                    schedule.Show();
                    ((Button)typeof(ZalriRix.MasterBuilder.Forms.Common.ReportScheduling).GetField("btnSave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(schedule)).PerformClick();
                    Assert.Contains("The report Trial Balance is scheduled", string.Join(" | ", watch.Seen));
                }
                string record = MainProgramFixture.Field("rptscd", "recnum,tskgid", "02010021.RPF", "rptkey");
                string task = System.IO.File.ReadAllText(System.IO.Path.Combine(store, record.Split('\t')[1] + ".xml"));
                Assert.Contains("<Command>Sage\\Sage 100 Contractor\\Sage.100.Contractor.Sara.exe</Command>", task);
                Assert.Contains("<Arguments>N" + record.Split('\t')[0] + " SERVER=", task);
            });
        }

        [SqlStandInFact]
        public void Equipment_8_2_Shows_An_Equipment_Cost_By_Its_Record_Number()
        {
            Ui.Run(() =>
            {
                // eqpcst numbers its records itself (recnum is an identity), as 8-2's save leaves it to.
                MainProgramFixture.Insert("eqpcst", "trnnum", "EC-801");
                string record = MainProgramFixture.Field("eqpcst", "recnum", "EC-801", "trnnum");
                Assert.Equal("EC-801", ReadThrough(8, 2, 0, Equipment.Frm8_2.DefInstance, record, f => f.Text1[0], f => f.Text1[1]));
            });
        }

        [SqlStandInFact]
        public void Estimating_9_2_Shows_A_Part_By_Its_Number()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("tkfprt", "recnum\tprtnme", "901\tCopper pipe");
                Assert.Equal("Copper pipe", ReadThrough(9, 2, 0, Estimating.Frm9_2.DefInstance, "901", f => f.Text1[0], f => f.Text1[1]));
            });
        }

        /// <summary>
        /// Reading a part into a takeoff line whose labor line already stands below it (as
        /// Update_Part_Prices does, Frm9_5.Exports.cs:384) fills that labor line, not the part's own.
        /// </summary>
        [SqlStandInFact]
        public void Estimating_Part_Import_Fills_The_Labor_Line_Below()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("tkfprt", "recnum\tprtnme\tlabnum", "911\tDoor\t912");
                MainProgramFixture.Insert("tkfprt", "recnum\tprtnme", "912\tHang door");
                var grid = new Estimating.TakeoffGrid();
                grid.Rows = 0; grid.Rows = 0; grid.Rows = 0;
                grid.set_TextMatrix(1, 5, "911");
                grid.set_TextMatrix(2, 5, "912");
                grid.Row = 1;
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Imp_Estimating(connection, 0, "", false, grid, false, false);
                Assert.Equal("Door", grid.get_TextMatrix(1, 6));
                Assert.Equal("Hang door", grid.get_TextMatrix(2, 6));
                Assert.Equal(3, grid.Rows);
            });
        }

        [SqlStandInFact]
        public void Assembly_Import_Marks_A_Taxable_Assembly_Taxable()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("assemb", "recnum\tasmnme\ttaxabl", "921\tPorch\t1");
                using (var grid = new ZalriRix.MasterBuilder.UIManagement.MBGrid())
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    grid.Cols = 30;
                    grid.Rows = 3;
                    grid.Row = 1;
                    grid.set_TextMatrix(1, 1, "921");
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ima(connection, 0, "4010", "4020", "", "", "", 1, 0, "", false, 0, 0, 0, grid, "", 1, 0m, 0);
                    Assert.Equal("Yes", grid.get_TextMatrix(1, 15));
                    Assert.Equal("4010", grid.get_TextMatrix(1, 22));
                }
            });
        }

        /// <summary>
        /// A template line with two bad values (a part and a cost code) lists a row for each in
        /// InvalidDataReview; OK gives each issue its own row's action (RebuildBadData).
        /// </summary>
        [SqlStandInFact]
        public void Estimating_Invalid_Data_Review_Keeps_Each_Rows_Action_On_Its_Own_Issue()
        {
            Ui.Run(() =>
            {
                var part = new Estimating.InvalidData("prtnum", "77", "Part#", " was not found.", 1, 3);
                var code = new Estimating.InvalidData("cstcde", "9.9", "Cost Code", " was not found.", 1, 5);
                var bad = new System.Collections.Generic.SortedDictionary<System.Tuple<decimal, decimal, decimal>, System.Collections.Generic.List<Estimating.InvalidData>>
                    { { System.Tuple.Create(1m, 0m, 1m), new System.Collections.Generic.List<Estimating.InvalidData> { part, code } } };
                System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                using (var watch = new DialogWatch())
                using (var review = new Estimating.InvalidDataReview(ref bad))
                {
                    review.Show();
                    Application.DoEvents();
                    var rows = Member<Control>(review, "pnlRows").Controls.OfType<Estimating.TemplateDataRow>();
                    // The part's row is set to Remove; the cost code's row is left as it opens.
                    ((ComboBox)typeof(Estimating.TemplateDataRow).GetField("cmbAction", own).GetValue(rows.Single(r => r.Key == "prtnum77"))).SelectedIndex = 2;
                    Member<Button>(review, "btnOK").PerformClick();
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                Assert.Equal(Estimating.InvDataResoltuion.Remove, part.Resolution);
                Assert.Equal(Estimating.InvDataResoltuion.Ignore, code.Resolution);
            });
        }

        [SqlStandInFact]
        public void Scheduling_10_3_Shows_A_Jobs_Schedule()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "43\tElm Street\t4");
                Scheduling.Frm10_3 screen = Scheduling.Frm10_3.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(10, 3, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "43");
                    // A found job is shown as "number - name" in the job box (Frm10_3.ScheduleDisplay.cs:498).
                    Assert.Equal("43 - Elm Street", screen.Text1[0].Text.Trim());
                    // Typing into the grid's edit box puts the text into the grid's cell (Text2_TextChanged);
                    // the Gantt view button opens the chart beside the grid (Btn_View_Click).
                    screen.Grid1.Row = 1;
                    screen.Grid1.Col = 2;
                    screen.Text2[0].Text = "Excavate";
                    Assert.Equal("Excavate", screen.Grid1.get_TextMatrix(1, 2));
                    SplitContainer split = Member<SplitContainer>(screen, "splitContainer1");
                    split.Panel2Collapsed = true;
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen.Btn_View[2], new object[] { System.EventArgs.Empty });
                    Assert.False(split.Panel2Collapsed);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Scheduling_10_3_Recap_Opens_With_Its_Notes_Column()
        {
            Ui.Run(() =>
            {
                using (var watch = new DialogWatch())
                {
                    // 10-3's Options > Recap opens it modal (Frm10_3.GridImport.cs Mnu_Recap_Click); shown modeless here. Its load heads column 6 "Notes".
                    var recap = new Scheduling.SchedulingRecap();
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(recap);
                    Assert.Equal("Notes", recap.Grid1.get_TextMatrix(0, 6));
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                    MainProgramFixture.CloseQuietly(recap);
                }
            });
        }

        [SqlStandInFact]
        public void Scheduling_10_3_Opens_Again_With_The_Options_Its_Close_Saved()
        {
            Ui.Run(() =>
            {
                // 10-3's close keeps the user's options as a line of text in MscTbl.dtalin (Frm10_3.Save.cs Save_Defaults);
                // its load reads them back (Frm10_3.ToolbarCommands.cs RecallDefaults).
                Scheduling.Frm10_3 screen = Scheduling.Frm10_3.DefInstance;
                MainProgramFixture.OpenAsTheMenuDoes(10, 3, 0, screen);
                screen.Mnu_StartFinish.Checked = true;
                MainProgramFixture.CloseQuietly(screen);
                screen = Scheduling.Frm10_3.DefInstance;
                MainProgramFixture.OpenAsTheMenuDoes(10, 3, 0, screen);
                Assert.True(screen.Mnu_StartFinish.Checked);
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Service_11_2_Shows_A_Work_Order_By_Its_Record_Number()
        {
            Ui.Run(() =>
            {
                // srvinv numbers its records itself (recnum is an identity), as 11-2's save leaves it to;
                // a saved work order has a status (1 - Open), which its display reads as a number.
                MainProgramFixture.Insert("srvinv", "invnum\tstatus", "WO-1101\t1");
                string record = MainProgramFixture.Field("srvinv", "recnum", "WO-1101", "invnum");
                Assert.Equal("WO-1101", ReadThrough(11, 2, 0, Service.Frm11_2.DefInstance, record, f => f.Text1[0], f => f.Text1[1]));
            });
        }

        private static System.Reflection.FieldInfo Field(Form screen, string name)
        {
            return screen.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        }

        /// <summary>A control the screen keeps to itself.</summary>
        private static T Member<T>(Form screen, string name)
        {
            return (T)Field(screen, name).GetValue(screen);
        }

        /// <summary>A screen's count of unsaved changes, as its key and grid handlers set it when the user types.</summary>
        private static void MarkChanged(Form screen)
        {
            Field(screen, "Changes").SetValue(screen, -1);
        }

        [SqlStandInFact]
        public void AR_3_7_Saves_A_Line_With_Each_Value_In_Its_Own_Column()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("aiafrm", "recnum\tstatus", "3701\t1");
                // A line is kept under its application (_idref), as 3-7's save writes it.
                MainProgramFixture.Insert("aialin", "_idref\trecnum\tlinnum\tdscrpt\tschamt\tprvbll\tcurbll\tstrmat\tretamt\tusrdf1",
                    MainProgramFixture.Field("aiafrm", "_idnum", "3701", "recnum") + "\t3701\t1\tFoundations\t1000\t200\t300\t50\t55\tLot 7");
                AR.Frm3_7 screen = AR.Frm3_7.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(3, 7, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "3701");
                    System.Func<AR.Frm3_7.GridColumn, decimal> cell = c => ZalriRix.StringUtilities.MBString.Str_Num_Val(screen.Grid1.get_TextMatrix(1, (int)c));
                    Assert.Equal("Foundations", screen.Grid1.get_TextMatrix(1, (int)AR.Frm3_7.GridColumn.Description).Trim());
                    Assert.Equal(1000m, cell(AR.Frm3_7.GridColumn.Scheduled));
                    Assert.Equal(200m, cell(AR.Frm3_7.GridColumn.PrevComplete));
                    Assert.Equal(300m, cell(AR.Frm3_7.GridColumn.CurrentComplete));
                    Assert.Equal(50m, cell(AR.Frm3_7.GridColumn.TotalStored));
                    Assert.Equal(55m, cell(AR.Frm3_7.GridColumn.TotalRetention));
                    Assert.Equal("Lot 7", screen.Grid1.get_TextMatrix(1, (int)AR.Frm3_7.GridColumn.UserDef).Trim());
                    screen.Grid1.set_TextMatrix(1, (int)AR.Frm3_7.GridColumn.CurrentStored, "25");
                    screen.Grid1.set_TextMatrix(1, (int)AR.Frm3_7.GridColumn.Notes, "Poured");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    Assert.Single(ZalriRix.DataAccess.MiddleMan.ReadData(connection, "Select _idnum From aialin Where recnum = 3701").GetFieldData());
                Assert.Equal("25", MainProgramFixture.Field("aialin", "curstr", "3701", "recnum").Trim());
                Assert.Equal("Poured", MainProgramFixture.Field("aialin", "ntetxt", "3701", "recnum").Trim());
                Assert.Equal("Foundations", MainProgramFixture.Field("aialin", "dscrpt", "3701", "recnum").Trim());
                Assert.Equal(50m, ZalriRix.StringUtilities.MBString.Str_Num_Val(MainProgramFixture.Field("aialin", "strmat", "3701", "recnum")));
            });
        }

        [SqlStandInFact]
        public void AR_3_7_Voiding_A_Paid_Application_With_No_Later_One_Sets_It_To_Submitted()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("aiafrm", "recnum\tstatus\tjobnum", "3704\t4\t3704");
                AR.Frm3_7 screen = AR.Frm3_7.DefInstance;
                using (var watch = new DialogWatch(DialogResult.Yes))
                {
                    MainProgramFixture.OpenAsTheMenuDoes(3, 7, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "3704");
                    screen.Mnu_Delete_Click(screen, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 1, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                Assert.Equal("2", MainProgramFixture.Field("aiafrm", "status", "3704", "recnum").Trim());
            });
        }

        [SqlStandInFact]
        public void AR_3_11_Shows_A_Recurring_Invoice_In_The_Period_Of_Its_Date()
        {
            Ui.Run(() =>
            {
                // A date five months into the fiscal year is in period 5; the screen stands at period 1 before.
                System.DateTime yearEnd = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.BusinessLogic.LedgerProps.FiscalYearEnd);
                MainProgramFixture.Insert("rccrec", "recnum\tnxtdte", "3111\t" + yearEnd.AddMonths(-7).ToString("MM/dd/yyyy"));
                AR.Frm3_11 screen = AR.Frm3_11.DefInstance;
                bool fromDate = GlobalConstants.UsePeriodSetFromDate;
                GlobalConstants.UsePeriodSetFromDate = true;
                try
                {
                    using (var watch = new DialogWatch())
                    {
                        MainProgramFixture.OpenAsTheMenuDoes(3, 11, 0, screen);
                        screen.mbToolBar1.SetPostingPeriodOnButton(1, yearEnd.Year);
                        MainProgramFixture.TypeAndLeave(screen.Text1[0], "3111");
                        screen.mbToolBar1.GetPeriodAndYearFromButton(out int period, out int year);
                        Assert.Equal(5, period);
                        Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                    }
                }
                finally
                {
                    GlobalConstants.UsePeriodSetFromDate = fromDate;
                    MainProgramFixture.CloseQuietly(screen);
                }
            });
        }

        [SqlStandInFact]
        public void AP_4_4_Shows_And_Saves_A_Contacts_Email_In_Its_Own_Column()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actpay", "recnum\tvndnme\tshtnme", "4401\tSteel Supply\tSteel");
                // A contact is kept under its vendor (_idref), as 4-4's save writes it; 4-4 reads its e-mail in column 5 and fax in 7.
                MainProgramFixture.Insert("vndcnt", "_idref\trecnum\tlinnum\tcntnme\tjobttl\te_mail\tfaxnum",
                    MainProgramFixture.Field("actpay", "_idnum", "4401", "recnum") + "\t4401\t1\tAnn Lee\tBuyer\tann@steel.example\t555-0101");
                AP.Frm4_4 screen = AP.Frm4_4.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(4, 4, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "4401");
                    Assert.Equal("ann@steel.example", screen.Grid1.get_TextMatrix(1, 5).Trim());
                    Assert.Equal("555-0101", screen.Grid1.get_TextMatrix(1, 7).Trim());
                    screen.Grid1.set_TextMatrix(1, 5, "ann.lee@steel.example");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                Assert.Equal("ann.lee@steel.example", MainProgramFixture.Field("vndcnt", "e_mail", "4401", "recnum").Trim());
                Assert.Equal("Buyer", MainProgramFixture.Field("vndcnt", "jobttl", "4401", "recnum").Trim());
            });
        }

        [SqlStandInFact]
        public void AP_4_7_6_Opens_With_Its_Card_Issuer()
        {
            Ui.Run(() =>
            {
                // 4-7-6 lists the card issuer accounts (lgract.iscrcd = 1, FormManager.DpiAdjustment.cs:55); its Shown handler then runs.
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tiscrcd", "2076\tVisa\tVisa card\t2\t1");
                AP.Frm4_7_6 screen = AP.Frm4_7_6.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(4, 7, 6, screen);
                    Application.DoEvents();
                    Assert.Contains("2076 - Visa card", Member<ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox>(screen, "cmbCardIssuer").Items.Cast<object>().Select(i => i.ToString()));
                    Assert.False(screen.IsDisposed);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Estimating_9_5_Saves_And_Reads_Back_A_Takeoff_With_Two_Lines()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "95\tOak Lane\t4");
                MainProgramFixture.Insert("biditm", "recnum\titmnum\titmnme", "95\t1\tSite");
                MainProgramFixture.Insert("tkflin", "recnum\titmnum\tphsnum\tlinnum\tprtdsc\tlinqty\tntetxt", "95\t1\t0\t1\tGravel\t12\tNorth side");
                MainProgramFixture.Insert("tkflin", "recnum\titmnum\tphsnum\tlinnum\tprtdsc\tlinqty\tntetxt", "95\t1\t0\t2\tSand\t4\tSouth side");
                Estimating.Frm9_5 screen = Estimating.Frm9_5.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(9, 5, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "95");
                    // The bid item's lines are shown in Grid6, each value in its own column: the description, the quantity, the notes.
                    System.Func<string, int> column = field => ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid6, "tkflin." + field);
                    Assert.Equal("Gravel", screen.Grid6.get_TextMatrix(1, column("prtdsc")));
                    Assert.Equal(12m, ZalriRix.StringUtilities.MBString.Str_Num_Val(screen.Grid6.get_TextMatrix(1, column("linqty"))));
                    Assert.Equal("South side", screen.Grid6.get_TextMatrix(2, column("ntetxt")));
                    screen.Grid6.set_TextMatrix(2, column("prtdsc"), "Washed sand");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                var lines = new System.Collections.Generic.Dictionary<string, string>();
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    foreach (string row in ZalriRix.DataAccess.MiddleMan.ReadData(connection, "Select linnum,prtdsc,ntetxt From tkflin Where recnum = 95 Order By linnum").GetFieldData())
                    {
                        string[] fields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(row);
                        lines[fields[1]] = fields[2].Trim() + "|" + fields[3].Trim();
                    }
                Assert.Equal(2, lines.Count);
                Assert.Equal("Gravel|North side", lines["1"]);
                Assert.Equal("Washed sand|South side", lines["2"]);
            });
        }

        [SqlStandInFact]
        public void Service_11_2_Priority_List_Shows_The_Rows_Its_Relation_Names()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("priort", "recnum\ttitle_\tcolor_", "1\tUrgent\tRed");
                MainProgramFixture.Insert("priort", "recnum\ttitle_\tcolor_", "2\tRoutine\tGreen");
                Service.Frm11_2 screen = Service.Frm11_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(11, 2, 0, screen);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                ComboBox priority = Member<ComboBox>(screen, "cmbPriority");
                Assert.Contains("1 - Urgent", priority.Items.Cast<object>().Select(x => x.ToString()));
                Assert.Contains("2 - Routine", priority.Items.Cast<object>().Select(x => x.ToString()));
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Inventory_12_2_Shows_An_Allocation_By_Its_Record_Number_And_Keeps_A_Lines_Decimal_Quantity()
        {
            Ui.Run(() =>
            {
                // 12-2 reads the status (1 - Open) of what it shows.
                MainProgramFixture.Insert("invalc", "recnum\ttrnnum\tstatus", "1201\tIA-1201\t1");
                MainProgramFixture.Insert("tkfprt", "recnum\tprtnme", "1202\tConduit");
                Inventory.Frm12_2 screen = Inventory.Frm12_2.DefInstance;
                System.Func<string, int> column = field => ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "invtln." + field);
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(12, 2, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "1201");
                    Assert.Equal("IA-1201", screen.Text1[1].Text.Trim());
                    // An allocation line of two and a half of the part, saved as the open allocation it is.
                    screen.Grid1.set_TextMatrix(1, column("prtnum"), "1202");
                    screen.Grid1.set_TextMatrix(1, column("invqty"), "2.5");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen.Mnu_Save, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
                screen = Inventory.Frm12_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(12, 2, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], "1201");
                    Assert.Equal(2.5m, ZalriRix.StringUtilities.MBString.Str_Num_Val(screen.Grid1.get_TextMatrix(1, column("invqty"))));
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// A double-click on the empty space below the menu tree's items: the mouse-down there leaves no item
        /// selected (MBMainMenu.TreeEvents.cs OnTreeMouseDown), and the double-click runs nothing.
        /// </summary>
        [SqlStandInFact]
        public void Double_Click_Below_The_Menu_Items_Runs_Nothing()
        {
            Ui.Run(() =>
            {
                var tree = Member<TreeView>(MBMainMenu.DefInstance, "TV1");
                Assert.NotEqual(System.IntPtr.Zero, tree.Handle);
                tree.CollapseAll();
                int below = tree.Nodes[tree.Nodes.Count - 1].Bounds.Bottom + 4;
                Assert.Null(tree.GetNodeAt(4, below));
                using (var watch = new DialogWatch())
                {
                    typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 4, below, 0) });
                    typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { System.EventArgs.Empty });
                    Assert.Null(tree.SelectedNode);
                    Assert.Empty(watch.Seen);
                }
            });
        }

        [SqlStandInFact]
        public void Calculator_Divides_By_The_Corrected_Entry_After_A_Zero_Divisor()
        {
            Ui.Run(() =>
            {
                ZalriRix.MasterBuilder.Forms.Common.Calculator calculator = ZalriRix.MasterBuilder.Forms.Common.Calculator.DefInstance;
                using (var watch = new DialogWatch())
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(calculator);
                    // 10 / 0 = is refused; the entry is corrected to 2 and = pressed again.
                    calculator.Entry.Text = "10";
                    calculator.key[11].PerformClick();
                    calculator.Entry.Text = "0";
                    calculator.key[10].PerformClick();
                    Assert.Contains(watch.Seen, seen => seen.Contains("Unable to divide by zero!"));
                    calculator.Entry.Text = "2";
                    calculator.key[10].PerformClick();
                    Assert.Equal(5m, ZalriRix.StringUtilities.MBString.Str_Num_Val(calculator.Total.Text));
                }
                MainProgramFixture.CloseQuietly(calculator);
            });
        }

        [SqlStandInFact]
        public void Inventory_12_2_Refuses_A_New_Allocation_Of_A_Part_That_Is_Not_A_Stock_Item()
        {
            Ui.Run(() =>
            {
                // A part without the stock-item flag (tkfprt.stkitm 0) but with an average cost (a part whose three
                // fields read empty is refused as unknown, Frm12_2.Buttons.cs:91-95), taken from a location (column 9) to an
                // expense account (column 10), as Vld_Prt_Grd reads the columns.
                MainProgramFixture.Insert("tkfprt", "recnum\tprtnme\tavgcst", "1212\tSite sign\t12.5");
                MainProgramFixture.Insert("invloc", "recnum\tlocnme", "1213\tYard");
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "5012\tSupplies\tSupplies\t15\t1");
                Inventory.Frm12_2 screen = Inventory.Frm12_2.DefInstance;
                System.Func<string, int> column = field => ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(screen.Grid1, "invtln." + field);
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(12, 2, 0, screen);
                    screen.Text1[1].Text = "IA-1212";
                    screen.InvStatus[0].SelectedIndex = 0;
                    screen.Grid1.set_TextMatrix(1, column("prtnum"), "1212");
                    screen.Grid1.set_TextMatrix(1, column("invqty"), "1");
                    screen.Grid1.set_TextMatrix(1, 9, "1213");
                    screen.Grid1.set_TextMatrix(1, 10, "5012");
                    MarkChanged(screen);
                    screen.Mnu_Save_Click(screen.Mnu_Save, System.EventArgs.Empty);
                    Assert.True(watch.Seen.Count == 1 && watch.Seen[0].Contains("Part 1212 is not a valid stock item"), string.Join(" | ", watch.Seen));
                }
                Assert.Equal("", MainProgramFixture.Field("invalc", "recnum", "IA-1212", "trnnum"));
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void GL_Equipment_Costs_Check_The_Status_Of_A_Number_That_Ends_Like_An_Earlier_One()
        {
            Ui.Run(() =>
            {
                // Equipment 812 (status 4, Sold) on the line after 5812: Lgr_Vfy_Eqc must still ask Dbs_Eqp_Sts about it.
                MainProgramFixture.Insert("eqpmnt", "recnum\teqpnme\tstatus", "5812\tLoader\t1");
                MainProgramFixture.Insert("eqpmnt", "recnum\teqpnme\tstatus", "812\tTruck\t4");
                var costs = new ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts();
                string[] lines = { "5812\tLoader\t1\t1\t10", "812\tTruck\t1\t1\t5" };
                for (int row = 1; row <= 2; row++)
                    for (int col = 2; col <= 6; col++)
                        costs.Grid1.set_TextMatrix(row, col, lines[row - 1].Split('\t')[col - 2]);
                using (var watch = new DialogWatch())
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Assert.Equal(-1, ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Eqc(connection, 15m, 15m, costs));
                    Assert.True(watch.Seen.Count == 1 && watch.Seen[0].Contains("Equipment# 812 - Truck has a status of Sold"), string.Join(" | ", watch.Seen));
                }
                costs.Dispose();
            });
        }

        [SqlStandInFact]
        public void Service_11_2_Turns_Off_Posting_For_A_Status_6_Order_Shown_After_A_Status_7_One()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("srvinv", "invnum\tstatus", "WO-1107\t7");
                MainProgramFixture.Insert("srvinv", "invnum\tstatus", "WO-1106\t6");
                Service.Frm11_2 screen = Service.Frm11_2.DefInstance;
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.OpenAsTheMenuDoes(11, 2, 0, screen);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], MainProgramFixture.Field("srvinv", "recnum", "WO-1107", "invnum"));
                    Assert.True(Member<ToolStripMenuItem>(screen, "Mnu_PstRec").Enabled);
                    MainProgramFixture.TypeAndLeave(screen.Text1[0], MainProgramFixture.Field("srvinv", "recnum", "WO-1106", "invnum"));
                    Assert.Equal("WO-1106", screen.Text1[1].Text.Trim());
                    Assert.False(Member<ToolStripMenuItem>(screen, "Mnu_PstRec").Enabled, "Post stays on for status 6");
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        [SqlStandInFact]
        public void Desktop_Map_Saved_And_Read_Again_At_Scale_1_5_Keeps_A_Shortcut_In_Its_Cell()
        {
            Ui.Run(() =>
            {
                string title = "Scale " + System.Guid.NewGuid().ToString("N").Substring(0, 8);
                var pages = new ZalriRix.MasterBuilder.DesktopManagement.TabPageManager();
                pages.SetTitles(new System.Collections.Generic.List<string> { title });
                pages.GetPage(0).MapFile = title + ".map";
                double factor = GlobalConstants.dpiFactor;
                GlobalConstants.dpiFactor = 1.5;
                try
                {
                    // 195 at a factor of 1.5 is the third column (130 at 96 DPI), as a load puts it.
                    pages.GetPage(0).Shortcuts.Add(new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("Ledger", "195", "195", "1-7", 1, "", "", "", false));
                    using (var watch = new DialogWatch())
                    {
                        pages.SavePages();
                        pages.LoadPages(false);
                        Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                    }
                    Assert.Equal(new System.Drawing.Point(195, 195), pages.GetPage(0).Shortcuts.Single().Location);
                }
                finally
                {
                    GlobalConstants.dpiFactor = factor;
                    System.IO.File.Delete(ZalriRix.PathUtilities.PathHelper.UserMapsFolderSQL(GlobalConstants.CurUsr) + title + ".map");
                }
            });
        }
    }
}
