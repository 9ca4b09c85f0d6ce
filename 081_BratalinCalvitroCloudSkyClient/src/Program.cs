/*
 * Starts the sky client by opening a session log, reading a config path from the command line,
 * choosing the server address and handing both to the navigator and Launcher. Logger appends to a
 * log under the common application data folder and swallows its own errors. If its setup throws,
 * permTurnOff stops normal writes for the rest of the process, while toggleLog can switch logging
 * at runtime. Main has to assign CalvitroNavigator.Logger before calling Launcher.RunSkyClient so
 * that both write through the one open stream.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Security.Principal;
using Ini;
using System.IO;
using Bratalin.Calvitro.Cloud.SkyClientApi;
using System.Configuration;

namespace Bratalin.Calvitro.Cloud.SkyClient
{
    /// <summary>
    /// Session log whose public methods never throw; LogMessageLine prefixes each line with the
    /// local time and a tab and flushes at once.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Stays null when the constructor fails, so writes rely on permTurnOff or the catch
        /// blocks.
        /// </summary>
        private StreamWriter sw;
        /// <summary>
        /// Set only in the constructor's catch, and no member resets it.
        /// </summary>
        private bool permTurnOff;
        public string LogPath { get; private set; }

        public Logger()
        {
            //If either of these fail, there is not much we can do, just turn off logging so we don't cause others
            try
            {
                // Install.ini is looked up beside the entry executable, not in the working
                // directory.
                string configPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Install.ini");
                // Default location is
                // CommonApplicationData\Bratalin\SkyClient\CalvitroSession.log.
                string logPath = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Bratalin"), "SkyClient"), "CalvitroSession.log");

                if (File.Exists(configPath))
                {
                    IniFile iniFile = new IniFile(configPath);

                    // With an Install.ini beside the executable, its MAIN/AppSubDir value replaces
                    // the Bratalin\SkyClient folder under CommonApplicationData.
                    logPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), iniFile.IniReadValue("MAIN", "AppSubDir")), "CalvitroSession.log");
                }

                DirectoryInfo di = new FileInfo(logPath).Directory;

                // The folder must exist before the file is created or opened, or those calls
                // throw.
                if (!di.Exists)
                {
                    di.Create();
                }

                // Assigned only after the directory step succeeds, so it stays null if an earlier
                // step threw.
                LogPath = logPath;

                if (!File.Exists(LogPath))
                {
                    // Closing the handle from File.Create right away lets the FileStream below
                    // open the same file.
                    File.Create(LogPath).Close();
                }

                // Append keeps earlier sessions' lines, FileShare.Read lets other processes read
                // but not write, and WriteThrough asks the OS not to hold writes in its cache.
                sw = new StreamWriter(new FileStream(LogPath, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough));
                sw.AutoFlush = true;
            }
            catch
            {
                permTurnOff = true;
            }
        }

        public void LogMessageLine(string logMessage)
        {
            try
            {
                if (enableLog && !permTurnOff)
                {
                    sw.WriteLine(DateTime.Now + "\t" + logMessage);
                    sw.Flush();
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// With overrider true the line is written even when toggleLog is false; Main uses this for
        /// its startup and error messages.
        /// </summary>
        public void LogMessageLine(string logMessage, bool overrider)
        {
            try
            {
                if ((enableLog && !permTurnOff) || overrider)
                {
                    sw.WriteLine(DateTime.Now + "\t" + logMessage);
                    sw.Flush();
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Writes raw text with no timestamp or newline, so a line can be built in pieces.
        /// </summary>
        public void LogMessage(string logMessage)
        {
            try
            {
                if (enableLog && !permTurnOff)
                {
                    sw.Write(logMessage);
                    sw.Flush();
                }
            }
            catch
            {
                return;
            }
        }
        private Boolean enableLog = true;
        /// <summary>
        /// Runtime switch that starts true; unlike permTurnOff it can be turned back on.
        /// </summary>
        public Boolean toggleLog
        {
            get { return enableLog; }
            set { enableLog = value; }
        }

        /// <summary>
        /// Any write after this hits a closed writer, and the catch blocks swallow the error.
        /// </summary>
        public void CloseLogger()
        {
            try
            {
                sw.Close();
            }
            catch
            { }
        }
    }
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Logger startupLog = new Logger();
            startupLog.toggleLog = true;
            try
            {
                // The first token after "/cfg" becomes cfgPath and the loop stops there; with args
                // "/x /cfg C:\a.ini" cfgPath is "C:\a.ini", and without "/cfg" it stays "".
                Boolean nextArgIsCfg = false;
                String cfgPath = "";

                foreach (String token in args)
                {
                    switch (token)
                    {
                        case "/cfg":
                            nextArgIsCfg = true;
                            break;
                        default:
                            if (nextArgIsCfg == true)
                                cfgPath = token;
                            break;
                    }
                    if (cfgPath != "")
                        break;
                }

                // Start Actual Processing
                String startupArgLog = "";
                startupLog.LogMessageLine("Starting program with following arguments: ");

                foreach (String token in args)
                {
                    // For args a and b this builds "a, b, ", trailing separator included.
                    startupArgLog = startupArgLog + token + ", ";
                }

                startupLog.LogMessageLine(startupArgLog);

                // Hard-coded server that we are attached to. Every Install.ini should have this set.
                IniFile iniFile = new IniFile(cfgPath);

                String productionUrl = iniFile.IniReadValue("BRATALIN", "CalvitroServerAddress");

                productionUrl = VerifyIsNewWebAddr(productionUrl); //if the we STILL see the old server url 

                // An overrideLocalSettings value of "true" in app.config beats the INI value even
                // when that is set; otherwise an empty INI value falls back to the built-in
                // server.
                if (ConfigurationManager.AppSettings["overrideLocalSettings"] == "true")
                {
                    startupLog.LogMessageLine("Overriding local settings.", true);
                    productionUrl = ConfigurationManager.AppSettings["pageServer"];
                }
                else if (productionUrl == "")
                {
                    startupLog.LogMessageLine("No Key 'PageServer' found in app.config or [BRATALIN] 'CalvitroServerAddress' in config.ini, using default", true);
                    productionUrl = "https://efileserver.example";
                }
                startupLog.LogMessageLine("ServerAddress: " + productionUrl + ", starting Navigator", true);

                // The navigator writes to this session log; a second writer could not open it.
                CalvitroNavigator.Logger = startupLog;
                // The delegate logs without the override, so client messages obey toggleLog.
                ClientSettings clientSettings = new ClientSettings(s => startupLog.LogMessageLine(s), args) { PageServerUrl = productionUrl };
                string LastEfinPageTitle = "";
                decimal LastEfinPinCounter = 0;
                Launcher.RunSkyClient(clientSettings, ref LastEfinPageTitle, ref LastEfinPinCounter);
            }
            catch (Exception e)
            {
                // Logging is switched back on before the error is written.
                startupLog.toggleLog = true;
                startupLog.LogMessageLine("Program exited with error: " + e.ToString(), true);
                MessageBox.Show("An Error has occurred: " + e.ToString());
                Environment.Exit(0);
            }
            finally
            {
                startupLog.CloseLogger();
            }
        }

        /// <summary>
        /// Maps addresses containing one of the listed hosts (each matched after a slash) to a
        /// fixed production or test server; anything else, "" included, is returned unchanged so
        /// Main's empty check still applies.
        /// </summary>
        private static String VerifyIsNewWebAddr(string webAddr)
        {
            if (webAddr.Contains("/calvitro.example") //prod
                || webAddr.Contains("/efilewebsite.example") //prod
                || webAddr.Contains("/efileca.example"))
                return "https://efileserver.example";
            else if (webAddr.Contains("/efiletest.example") //test
                || webAddr.Contains("/efilewebsitetest.example") //test
                || webAddr.Contains("/efilecatest.example")) //test
                return "https://efileservertest.example";
            return webAddr; //if no match, return webAddr as is
        }
        private static void ExitCodesDefinition()
        {
        }
    }
}
