/*
 * Installs a printer by running a setup executable from this program's folder with a fixed printer
 * name, licensee and license code plus an optional first argument, then waits for it to exit; if
 * the executable is missing, it prints an error and waits for input.
 */
using System;

namespace Sage.MasterBuilder
{

    class RTFInstall
    {
        /// <summary>
        /// The inner quotes keep the spaced name as one argument.
        /// </summary>
        private const string PrinterName = "\"Contoso 100 Contractor RTF Export\"";
        private const string Licensee = " -n \"Contoso Construction\"";
        private const string LicenseCode = " -c \"LICENSE_CODE_PLACEHOLDER\"";

        static void Main(string[] args)
        {
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string exe = System.IO.Path.Combine(path, "AmyuniSetup.exe");
            if (System.IO.File.Exists(exe)) {
                string addOptions = string.Empty;
                // Only args[0] is passed on; any further arguments are ignored.
                if (args.Length > 0) {
                    addOptions = " " + args[0];
                }
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = exe;
                    p.StartInfo.Arguments = PrinterName + Licensee + LicenseCode + addOptions;
                    p.Start();
                    p.WaitForExit();
                }
            } else {
                Console.WriteLine("Unable to install RTF printer: Cannot find the 'AmyuniSetup.exe' file in the " + path + " folder.");
                // Holds the console open so the message can be read.
                Console.Read();
            }
        }
    }

}
