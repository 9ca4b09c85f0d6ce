/*
 * Reads positional command-line arguments into connection settings, fills in defaults for any that
 * are absent, and opens the status window with them. The order is protocol, server (optionally
 * "host\instance"), port, database, login, password, action, period and passphrase. Before the
 * message loop starts, it hooks application exit and unhandled UI-thread exceptions so both are
 * appended to the log through StatusWindow.Log.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DatabasePing
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // GetCommandLineArgs puts the executable path at index 0, so the positional values
            // start at index 1.
            string[] CmdLine = Environment.GetCommandLineArgs();
            // Defaults used when an argument is absent are TCP, empty text, port 0 and a 5-second
            // period.
            string protocol = "tcp";
            string server = string.Empty;
            int port = 0;
            string instance = string.Empty;
            string database = string.Empty;
            string login = string.Empty;
            string password = string.Empty;
            string passphrase = string.Empty;
            string action = string.Empty;
            int period = 5;
            if (CmdLine.Length > 1) { protocol = CmdLine[1]; }
            if (CmdLine.Length > 2)
            {
                server = CmdLine[2];
                // For example, "db01\SQLEXPRESS" becomes server "db01" and instance "SQLEXPRESS".
                if (server.Contains(@"\"))
                {
                    string[] host = server.Split(new[] { '\\' });
                    server = host[0];
                    instance = host[1];
                }
            }
            if (CmdLine.Length > 3)
            {
                // A non-numeric port falls back to 0, which the window then shows as "0".
                try { port = Convert.ToInt32(CmdLine[3]); }
                catch { port = 0; }
            }
            if (CmdLine.Length > 4) { database = CmdLine[4]; }
            if (CmdLine.Length > 5) { login = CmdLine[5]; }
            if (CmdLine.Length > 6) { password = CmdLine[6]; }
            // The window matches the action by substring, so one value such as "start,hide" can
            // carry both keywords.
            if (CmdLine.Length > 7) { action = CmdLine[7]; }
            if (CmdLine.Length > 8)
            {
                // A non-numeric period falls back to the 5-second default.
                try { period = Convert.ToInt32(CmdLine[8]); }
                catch { period = 5; }
            }
            if (CmdLine.Length > 9) { passphrase = CmdLine[9]; }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new StatusWindow(protocol, server, port, instance, database, login, password, passphrase, action, period));
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            DateTime startTime = DateTime.Now;
           
            string message = string.Empty;
            // Walks the inner-exception chain from the outermost exception inward, putting each
            // message on its own line.
            for (System.Exception ex = e.Exception; ex != null; ex = ex.InnerException)
            {
                message += $"{Environment.NewLine}{ex.Message}";
            }
            // Uses the same date and time prefix as the window's other log lines.
            StatusWindow.Log(string.Format("{0} {1} Thread exception. {2} ", startTime.ToShortDateString(), startTime.ToLongTimeString(), message));
        }

        static void Application_ApplicationExit(object sender, EventArgs e)
        {
            DateTime startTime = DateTime.Now;
            StatusWindow.Log(string.Format("{0} {1} Application Exit.", startTime.ToShortDateString(), startTime.ToLongTimeString()));
        }

    }
}
