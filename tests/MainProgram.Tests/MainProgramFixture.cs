using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;

// The main program's types are internal: these tests need
// [assembly: InternalsVisibleTo("MainProgram.Tests")] in 079 (as 049 has for Licensing.Tests).

namespace MainProgram.Tests
{
    /// <summary>
    /// Runs a test only when the SQL Server stand-in (stubs/SqlServer) answers at SQLSTUB_SERVER
    /// (default tcp:127.0.0.1,14330); skipped otherwise. Same rule as tests/Data.Tests/SqlStub.cs.
    /// </summary>
    public sealed class SqlStandInFactAttribute : FactAttribute
    {
        public SqlStandInFactAttribute()
        {
            if (!SqlStandIn.IsListening())
                Skip = "No SQL Server at " + SqlStandIn.Address + " (SQLSTUB_SERVER).";
        }
    }

    internal static class SqlStandIn
    {
        public static string Address => Environment.GetEnvironmentVariable("SQLSTUB_ADDRESS") ?? Environment.GetEnvironmentVariable("SQLSTUB_SERVER") ?? "tcp:127.0.0.1,14330";
        public static string User => Environment.GetEnvironmentVariable("SQLSTUB_USER") ?? "sa";
        public static string Password => Environment.GetEnvironmentVariable("SQLSTUB_PASSWORD") ?? Environment.GetEnvironmentVariable("SQLSTUB_SA_PASSWORD") ?? "StandIn-sa-1";

        public static bool IsListening()
        {
            string address = Address.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) ? Address.Substring(4) : Address;
            string[] parts = address.Split(',');
            int port;
            if (parts.Length != 2 || !int.TryParse(parts[1], out port))
                return true;
            try
            {
                using (var client = new TcpClient())
                    return client.ConnectAsync(parts[0], port).Wait(1000) && client.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One STA thread owns every window of the run (the main menu, the DefInstance screens), as the
    /// program's one UI thread does; each test body runs on it.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        // Main hooks Application.ThreadException (Initialization.cs:135) to log an exception that a
        // window's event raises and end the program; here it ends the test that raised it.
        private static Exception eventFailure;

        static Ui()
        {
            Application.ThreadException += (s, e) => eventFailure = eventFailure ?? e.Exception;
            var thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true, Name = "UI" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    eventFailure = null;
                    try { action(); }
                    catch (Exception ex) { failure = ex; }
                    finally { failure = eventFailure ?? failure; done.Set(); }
                });
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    /// <summary>
    /// No human answers here: while it is open, every modal window (MBMessageBox.mbMsgBox is
    /// MessageBox.Show) is noted with its text and answered Cancel, so a test fails on it instead of
    /// hanging.
    /// </summary>
    internal sealed class DialogWatch : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
        public readonly List<string> Seen = new List<string>();

        /// <param name="answer">What each dialog is answered; Cancel unless a test answers a question.</param>
        public DialogWatch(DialogResult answer = DialogResult.Cancel)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // Mono draws a message box's text (its MessageBoxForm keeps it in msgbox_text); the program's methods that showed it follow.
                    object message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                    Seen.Add(form.Text + ": " + message + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text))
                        + " @ " + string.Join(" < ", new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod())
                            .Where(m => m.DeclaringType?.Namespace?.StartsWith("ZalriRix") == true).Select(m => m.DeclaringType.Name + "." + m.Name).Take(12)));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    /// <summary>
    /// The screens load a typed record only when they are Form.ActiveForm. Under Xvfb no window
    /// manager runs, so nothing marks a window active; this records the window as the active one on
    /// the root window (_NET_ACTIVE_WINDOW), as a desktop's window manager does on a click.
    /// </summary>
    internal static class WindowManagerStandIn
    {
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
        [DllImport("libX11")] private static extern int XFlush(IntPtr display);

        private static IntPtr display;

        public static void Activate(Form form)
        {
            form.Activate();
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                if (display == IntPtr.Zero)
                    display = XOpenDisplay(IntPtr.Zero);
                IntPtr window = form.Handle;
                XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33 /* XA_WINDOW */, 32, 0 /* replace */, ref window, 1);
                XFlush(display);
            }
            Application.DoEvents();
        }
    }

    /// <summary>
    /// The program from where Initialization.Main goes on after its licence gate, connected to the
    /// SQL Server stand-in, with a company made by 018's own schema open. See MenuModuleTests.cs
    /// for the sequence with file:line references.
    /// </summary>
    public sealed class MainProgramFixture : IDisposable
    {
        public string CompanyName { get; }

        public MainProgramFixture() : this(null)
        {
        }

        /// <summary>The program with a company of its own made, or with an existing company open.</summary>
        internal MainProgramFixture(string existingCompany)
        {
            CompanyName = existingCompany ?? "menus_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            if (!SqlStandIn.IsListening())
                return;
            Ui.Run(() =>
            {
                PassTheGateAsALicenceWould();
                ConnectAsTheConnectDialogDoes();
                if (existingCompany == null)
                    using (Server_Extensions.CreateNewRalviZoDatabase(DatabaseConnection.Server, CompanyName, true, LocalizedVersion.UnitedStates)) { }
                OpenTheCompanyAsCompList_DblClickDoes();
            });
        }

        /// <summary>
        /// LicenseManagement.SetGateKeeperModules (LicenseManagement.cs:779-790) with every module
        /// entitled, then what Main does after the gate (Initialization.cs:201-204), and the main
        /// menu's window made as Licensed() makes it (Initialization.cs:490), not shown.
        /// </summary>
        private static void PassTheGateAsALicenceWould()
        {
            GateKeeper.Modules[(int)ModuleID.Jobsite] = true;
            GateKeeper.Modules[(int)ModuleID.Equipment] = true;
            GateKeeper.Modules[(int)ModuleID.Estimating] = true;
            GateKeeper.Modules[(int)ModuleID.Service] = true;
            GateKeeper.Modules[(int)ModuleID.Inventory] = true;
            GateKeeper.Modules[(int)ModuleID.PluginForAct] = true;
            GateKeeper.Modules[(int)ModuleID.Mobility] = true;

            // ReadSettings (Initialization.cs:525-531)
            ZalriRix.MasterBuilder.Properties.Settings settings = new ZalriRix.MasterBuilder.Properties.Settings();
            GlobalConstants.UsePrinterCaching = settings.UsePrinterCaching;
            GlobalConstants.EditingPostedTransactionsEnabled = !settings.DisableEditingPostedTransactions;
            ZalriRix.DateUtilities.MBDate.SetDateFormat(GateKeeper.GetProductEdition() == ProductEdition.Canada ? "CA" : "US");

            Assert.NotEqual(IntPtr.Zero, MBMainMenu.DefInstance.Handle);
            // Application.Run shows the menu, which raises its Load (the menu manager, the tabs) and
            // then Shown (the connect and company dialogs, done below in their place): Load alone.
            typeof(Form).GetMethod("OnLoad", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(MBMainMenu.DefInstance, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// ConnectToServer.Connect (ConnectToServer.cs:186-233) with the kept settings it reads
        /// (ConnectToServer.cs:151-167) and the password typed into its box.
        /// </summary>
        private static void ConnectAsTheConnectDialogDoes()
        {
            MBMainMenu.ConnectToServer_LastServerName = SqlStandIn.Address;
            MBMainMenu.ConnectToServer_AuthenticationMode = 1;
            MBMainMenu.ConnectToServer_LastLoginName = SqlStandIn.User;
            using (var watch = new DialogWatch())
            using (var connect = new ConnectToServer())
            {
                connect.Controls["txtPassword"].Text = SqlStandIn.Password;
                connect.Connect();
                Assert.Empty(watch.Seen);
                Assert.Equal(DialogResult.OK, connect.DialogResult);
            }
            Assert.NotNull(DatabaseConnection.Server);
        }

        /// <summary>
        /// MBMainMenu.CompList_DblClick (MBMainMenu.OpenCompany.cs:316-686) from the company's name on, less
        /// the steps noted in MenuModuleTests.cs. The company list dialog would offer the company
        /// only when ConnectToServer's filter takes it (ConnectToServer.cs:225-229).
        /// </summary>
        private void OpenTheCompanyAsCompList_DblClickDoes()
        {
            Server server = DatabaseConnection.Server;
            var companies = server.EnumerateValidRalviZoDatabases_WithExtendedProperties(10);
            Assert.True(companies.Any(x => x.DatabaseName == CompanyName && x.Version == Database_Extensions.GetRequiredDatabaseVersion()
                && (int)x.Edition == (int)GateKeeper.GetProductEdition()),
                string.Join("; ", companies.Select(x => x.DatabaseName + " " + x.Version + " " + x.Edition)) + " / " + GateKeeper.GetProductEdition());

            GlobalConstants.DontShowArchiveWarning = false;
            GlobalConstants.IsArchiveCompany = false;
            GlobalConstants.IsCorruptedDatabase = false;
            DatabaseConnection.singleton.Database = server.GetDatabase(CompanyName);
            // Connect set CurUsr to the connected login, the company's administrator.
            Assert.Equal(server.CurrentLogin(), GlobalConstants.CurUsr);
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Security.IsCurrentUserSupervisor = true; // CompanyList's "administrator rights" box, ticked
                DatabaseConnection.singleton.Database.ClearExlusiveAccess();
                Security.Supervisors.Clear();
                using (Command command = connection.CreateCommand())
                using (Reader reader = command.ExecuteQuery("SELECT [usrnme] FROM [dbo].[usrlst] WHERE [cmpadm] = N'Y' ORDER BY [usrnme]"))
                    while (reader.Read())
                        Security.Supervisors.Add(reader.GetString(0));
                MiddleMan.LoadStaticColumnProperties(connection);
                MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
                string dbprps = MiddleMan.GetField(connection, "dbprps", "isarch,oneise,issmpl,dshbrd", "", "");
                bool isArchive = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref dbprps, "\t")) == decimal.One;
                bool encrypted = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref dbprps, "\t")) == decimal.One;
                DBFunctions.GetUserSecurityGroups(connection);
                LedgerSetup.GetLedgerSetUp(connection, ref LedgerProps.LgrDed, ref LedgerProps.FiscalYearEnd, ref LedgerProps.DefaultPeriod, ref LedgerProps.VerifyPeriod, ref LedgerProps.RequireCostTypeOnExpenseAccount, ref LedgerProps.RequireUseTaxExpensePostingAccounts);
                GlobalConstants.IsArchiveCompany = isArchive;
                GlobalConstants.UsePeriodSetFromDate = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "prddte", "", "")) == decimal.One;
                using (var watch = new DialogWatch())
                {
                    MBMainMenu.DefInstance.Fill_MenuOutline(connection, true);
                    Assert.Empty(watch.Seen);
                }
                DBFunctions.Dbs_Scr_Lst(connection);
                MiddleMan.SetEncryption(encrypted);
                GlobalConstants.UserSubjectToJobLevelSecurity = false;
                JobSecurity.UserSubjectToJobSecurity = false;
                GLSourceSecurity.UserSubjectToGLSourceSecurity = false;
                // A new company has no payroll administrator (MBMainMenu.OpenCompany.cs:488-502 then clears the flag).
                Assert.False(PayrollSecurity.HasPayrollAdmin(connection));
                GlobalConstants.UserSubjectToPayrollSecurity = false;
                ZalriRix.MasterBuilder.Utilities.DateFunctions.Dte_Wknd_Off(connection);
            }
        }

        /// <summary>
        /// What Run_Mnu does for a menu number once its licence-use check has passed
        /// (MBMainMenu.RunMenu.cs:79-109 and its switch at :122): group rights, then the screen shown modeless.
        /// The screen is then made the active window, as the user's click makes it.
        /// </summary>
        public static void OpenAsTheMenuDoes(int mn1, int mn2, int mn3, Form screen)
        {
            GlobalConstants.DlgTxt = "";
            GlobalConstants.DlgDrl = "";
            GlobalConstants.RptMn1 = mn1;
            GlobalConstants.RptMn2 = mn2;
            GlobalConstants.RptMn3 = mn3;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                Assert.Equal(-1, DBFunctions.Dbs_Vfy_Grp(connection, mn1, mn2, mn3));
            FormManager.Frm_Shw_Frm(screen);
            WindowManagerStandIn.Activate(screen);
        }

        /// <summary>
        /// Types into a box and leaves it, which raises the Leave handler the designer hooked.
        /// </summary>
        public static void TypeAndLeave(Control box, string text)
        {
            box.Text = text;
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// A row written through the MiddleMan, as the screens write theirs.
        /// </summary>
        public static void Insert(string table, string fields, string values)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                Assert.True(MiddleMan.IsUpdatedRecord(transaction, table, fields, values, "", ""));
                transaction.Commit();
            }
        }

        public static string Field(string table, string field, string key, string keyField)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                return MiddleMan.GetField(connection, table, field, key, keyField);
        }

        /// <summary>
        /// Closes a screen; a "save your changes?" question on the way is answered Cancel.
        /// </summary>
        public static void CloseQuietly(Form screen)
        {
            using (new DialogWatch())
            {
                screen.Close();
                Application.DoEvents();
            }
            if (!screen.IsDisposed)
                screen.Dispose();
        }

        public void Dispose()
        {
            if (DatabaseConnection.Server == null)
                return;
            Ui.Run(() =>
            {
                // The main menu stays: closing it asks "Exit?" and saves the user's defaults (MBMainMenu.TreeEvents.cs:134).
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is MBMainMenu)).ToArray())
                    CloseQuietly(form);
                DatabaseConnection.singleton.Database = null;
                MiddleMan.FlushCaches();
                Server server = DatabaseConnection.Server;
                if (server.DoesDatabaseExist(CompanyName))
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + CompanyName + "]");
            });
        }
    }
}
