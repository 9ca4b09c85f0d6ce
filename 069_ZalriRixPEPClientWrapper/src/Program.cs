/*
 * Runs a client-side data collection tool from command-line switches. When /Version or
 * /updateOptIn is given without administrator rights, it relaunches itself elevated and waits for
 * that copy. Otherwise it either applies an opt-in update through OptInHandler, shows PEPUIForm,
 * or checks the disable flags and then collects and uploads data through PEPEngine. A registry
 * value under HKLM is set to "1" before the form or engine runs and to "0" afterwards. Switches
 * are read from Environment.GetCommandLineArgs, while positional values come from the arguments
 * passed to Main.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using Microsoft.Win32;
using ZalriRix.PEP.Internal;

namespace ZalriRix.PEP.ClientWrapper
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] arguments)
        {
            return DoMain(arguments);
        }

        private static int DoMain(string[] arguments)
        {
            // Only these two switches need elevation. The non-elevated process waits for its
            // elevated copy and returns 0 either way.
            if (VersionUpload || UpdateOptIn)
            {
                if (!IsAdmin)
                {
                    try
                    {
                        Process proc = LaunchAsAdmin(arguments);
                        proc.WaitForExit();
                        Environment.ExitCode = proc.ExitCode;
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // Process.Start raises Win32Exception when elevation is refused or fails,
                        // so that case is treated as a normal exit.
                        Environment.ExitCode = 0;
                    }
                    return 0;
                }
            }

            if (UpdateOptIn)
            {
                // Assumes the data path is the second argument, so at least two arguments must be
                // present.
                OptInHandler updater = new OptInHandler(arguments[1]); //DataPath results in appropriate PEP client-side datapath.
                updater.DoWork();
            }
            else
            {
                SetInProgressFlag(true);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (ShowForm)
                {
                    Application.Run(new PEPUIForm());
                }
                else
                {
                    // Run PEP
                    PEPEngine pepEngine = new PEPEngine();
                    // The positional reads below need at least five arguments in a fixed order.
                    // Fewer arguments throw IndexOutOfRangeException.
                    if (IsOkToRunPEP(pepEngine))
                    {
                        // Set up command line parameters for collecting PEP data.
                        pepEngine.DataPath = arguments[0].Substring(1).Replace(Convert.ToString('\u00A5'), " ");
                        pepEngine.UserName = arguments[1].Substring(1).Replace(Convert.ToString('\u00A5'), " ");
                        // These three values only lose their first character and get no space
                        // substitution.
                        pepEngine.ProductKey = arguments[2].Substring(1);
                        pepEngine.Language = arguments[3].Substring(1);
                        pepEngine.ProductEdition = arguments[4].Substring(1);
                        // Set up the AppID Guid provided by App Installer.
                        pepEngine.SetApplicationId(pepEngine.GetApplicationId());

                        // The upload runs only if collection reports success. Both calls receive
                        // the same two switch values.
                        if (pepEngine.CollectPEPData(VersionUpload, CompanyDataUpload))
                        {
                            pepEngine.UploadPEPData(VersionUpload, CompanyDataUpload);
                        }
                    }
                }
                SetInProgressFlag(false);
            }
            return 0;
        }

        private static bool IsOkToRunPEP(PEPEngine pepEngine)
        {
            // All four checks must return false. The expression stops at the first check that
            // returns true.
            return !pepEngine.GetCustomerOptOut() && !pepEngine.GetPEPRegistryDisable() && !pepEngine.GetPEPGloballyDisabled() && !pepEngine.GetPEPStopped();
        }

        /// <summary>
        /// Rebuilds the command line for the elevated copy, quoting any argument that contains a
        /// space. For "/d:C:\My Data", a quote goes after the first colon and at the end, giving
        /// "/d:"C:\My Data"". With no colon, IndexOf gives -1, so the quote goes at index 0.
        /// </summary>
        private static Process LaunchAsAdmin(string[] arguments)
        {
            // Pipe the command-line arguments in as strings.
            StringBuilder argsString = new StringBuilder();
            foreach (String arg in arguments)
            {
                String newArg = arg;
                if (newArg.Contains(" "))
                {
                    newArg = newArg.Insert(newArg.IndexOf(":") + 1, "\"");
                    newArg = newArg.Insert(newArg.Length, "\"");
                }
                argsString.AppendFormat("{0} ", newArg);
            }

            // The "runas" verb asks Windows to start the same executable with elevation.
            return Process.Start(new ProcessStartInfo(System.Reflection.Assembly.GetExecutingAssembly().Location, argsString.ToString())
            {
                Verb = "runas"
            });
        }

        private static void SetInProgressFlag(bool isInProgress)
        {
            // OpenSubKey with one argument opens the key read-only. CreateSubKey opens or creates
            // a writable key, so the value is written through that second handle.
            RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(Strings.PEPSubKey);
            if (parentKey == null)
            {
                parentKey = Registry.LocalMachine.CreateSubKey(Strings.PEPSubKey);
            }
            RegistryKey pepKey = Registry.LocalMachine.CreateSubKey(Strings.PEPSubKey);
            
            if(isInProgress)
            {
                // Stored as the strings "1" and "0", not as DWORDs.
                pepKey.SetValue(Strings.PEPInProgress, "1");
            }
            else
            {
                pepKey.SetValue(Strings.PEPInProgress, "0");
            }
        }

        #region properties

        /// <summary>
        /// Each switch property rescans the full argument list on every access, including the
        /// executable path at index 0. A token matches only when it equals the switch exactly,
        /// ignoring case, so "/showForm:1" would not match.
        /// </summary>
        internal static bool ShowForm
        {
            get
            {
                string[] argumentList = Environment.GetCommandLineArgs();
                return (!(Array.FindIndex<string>(argumentList, ((argument) => { return argument.Equals("/showForm", StringComparison.InvariantCultureIgnoreCase); })) == (-1)));
            }
        }

        internal static bool RegisterSMB
        {
            get
            {
                string[] argumentList = Environment.GetCommandLineArgs();
                return (!(Array.FindIndex<string>(argumentList, ((argument) => { return argument.Equals("/registerSMB", StringComparison.InvariantCultureIgnoreCase); })) == (-1)));
            }
        }


        internal static bool UpdateOptIn
        {
            get
            {
                string[] argumentList = Environment.GetCommandLineArgs();
                return (!(Array.FindIndex<string>(argumentList, ((argument) => { return argument.Equals("/updateOptIn", StringComparison.InvariantCultureIgnoreCase); })) == (-1)));
            }
        }

        internal static bool VersionUpload
        {
            get
            {
                string[] argumentList = Environment.GetCommandLineArgs();
                return (!(Array.FindIndex<string>(argumentList, ((argument) => { return argument.Equals("/Version", StringComparison.InvariantCultureIgnoreCase); })) == (-1)));
            }
        }
        static internal bool CompanyDataUpload
        {
            get
            {
                String[] argumentList = Environment.GetCommandLineArgs();
                return (!(Array.FindIndex<string>(argumentList, ((argument) => { return argument.Equals("/CompanyData", StringComparison.InvariantCultureIgnoreCase); })) == (-1)));
            }
        }

        /// <summary>
        /// Checks whether the current process token is in the built-in Administrators role. Under
        /// UAC, a non-elevated admin token reports false, which triggers the relaunch.
        /// </summary>
        internal static bool IsAdmin
        {
            get
            {
                System.Security.Principal.WindowsIdentity currentIdentity =
                  System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal currentPrincipal =
                  new System.Security.Principal.WindowsPrincipal(currentIdentity);
                return currentPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
        }

        #endregion
    }
}
