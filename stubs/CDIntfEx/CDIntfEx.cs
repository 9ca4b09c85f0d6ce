// Stand-in for CDIntfEx, the COM interface of the third-party PDF/RTF export printer driver; the
// driver is not served here. Only the members ZalriRix.PrintingUtilities and its callers use.
// DriverInit attaches to the named printer only when such a printer is installed, and
// EnablePrinter always refuses: there is no driver here to activate, and no key is accepted.
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace CDIntfEx
{
    public class CDIntfEx
    {
        // HRESULT_FROM_WIN32(ERROR_INVALID_PRINTER_NAME)
        private const int InvalidPrinterName = unchecked((int)0x80070709);
        // E_ACCESSDENIED
        private const int AccessDenied = unchecked((int)0x80070005);

        private string printerName;

        public string DefaultFileName { get; set; }
        public string UserPassword { get; set; }
        public int Permissions { get; set; }
        public int FileNameOptionsEx { get; set; }

        public void DriverInit(string PrinterName)
        {
            foreach (string installed in PrinterSettings.InstalledPrinters)
            {
                if (string.Equals(installed, PrinterName, StringComparison.OrdinalIgnoreCase))
                {
                    printerName = installed;
                    return;
                }
            }
            throw new COMException("Printer \"" + PrinterName + "\" is not installed.", InvalidPrinterName);
        }

        public void SetDefaultConfig()
        {
            RequirePrinter();
            DefaultFileName = DefaultFileName ?? string.Empty;
            FileNameOptionsEx = 0;
        }

        public void EnablePrinter(string Licensee, string ActivationCode)
        {
            RequirePrinter();
            throw new COMException("The export printer driver cannot be activated on this machine.", AccessDenied);
        }

        public void DriverEnd()
        {
            printerName = null;
        }

        private void RequirePrinter()
        {
            if (printerName == null)
                throw new COMException("DriverInit has not attached a printer.", InvalidPrinterName);
        }
    }
}
