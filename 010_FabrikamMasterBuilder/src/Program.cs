/*
 * Runs an installer executable found beside this program, passing it a printer name, licensee and
 * license code, and waits for it to finish. An optional first argument is passed on as an extra
 * argument. If the installer is missing, a message is printed and the program waits for input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Fabrikam.MasterBuilder
{
    class PDFInstall
    {
        /// <summary>
        /// The quotes are part of the value, so the printer name stays one argument despite its
        /// spaces.
        /// </summary>
        private const string PrinterName = "\"Fabrikam 100 Contractor PDF Export\"";
        /// <summary>
        /// Each option string starts with a space, so plain concatenation yields separate
        /// arguments.
        /// </summary>
        private const string LicenseCode = " -c \"<AMYUNI_LICENSE_CODE>\"";
        private const string Licensee = " -n \"Fabrikam Construction\"";

        static void Main(string[] args)
        {
            // Uses this assembly's folder rather than the working directory, so the installer is
            // found wherever the program is started from.
            string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string exePath = Path.Combine(currentPath, "AmyuniSetup.exe");
            if (File.Exists(exePath))
            {
                string redirectLogName = string.Empty;
                if (args.Length > 0)
                {
                    // Only the first argument is forwarded; any others are ignored.
                    redirectLogName = " " + args[0];
                }
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = exePath;
                    process.StartInfo.Arguments = PrinterName + Licensee + LicenseCode + redirectLogName;
                    process.Start();
                    // Wait for the process to end
                    process.WaitForExit();
                }
            }
            else
            {
                Console.WriteLine($"Unable to install PDF printer: Cannot find the 'AmyuniSetup.exe' file in the {currentPath} folder.");
                // Keeps the console open so the message can be read before exit.
                Console.Read();
            }
        }

    }
}
