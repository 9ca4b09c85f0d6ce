// Stand-in for AmyuniSetup.exe, the setup program of the third-party PDF/RTF export printer
// driver that the 006 and 010 installers start; the driver is not served here. It reads the
// command line those installers give ("printer name" -n "licensee" -c "code" [option]) and
// activates the named printer through the CDIntfEx stand-in, which refuses: no printer of that
// name is installed here, and no activation code is accepted. The refusal is printed and is the
// exit code.
using System;
using System.Runtime.InteropServices;

namespace AmyuniSetup
{
    static class Program
    {
        static int Main(string[] args)
        {
            string printer = args.Length > 0 ? args[0] : string.Empty;
            string licensee = string.Empty, code = string.Empty;
            for (int i = 1; i + 1 < args.Length; i++)
            {
                if (args[i] == "-n") licensee = args[++i];
                else if (args[i] == "-c") code = args[++i];
            }
            var driver = new CDIntfEx.CDIntfEx();
            try
            {
                driver.DriverInit(printer);
                driver.EnablePrinter(licensee, code);
                Console.WriteLine("Printer \"" + printer + "\" installed.");
                return 0;
            }
            catch (COMException e)
            {
                Console.WriteLine("Setup failed: " + e.Message);
                return e.ErrorCode;
            }
        }
    }
}
