using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AuditFileDLL
{
    /// <summary>
    /// The paper warnings read from a tab-separated file (vendor code, form name, special paper,
    /// warning text), one warning a line. With no file the list is empty.
    /// </summary>
    public class PaperWarnings
    {
        private static List<PaperWarning> warnings = new List<PaperWarning>();

        /// <summary>
        /// A relative name is read from the application's directory.
        /// </summary>
        public static void Load(string fileName)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            warnings = File.Exists(path)
                ? File.ReadAllLines(path).Where(line => line.Trim().Length > 0).Select(line => new PaperWarning(line)).ToList()
                : new List<PaperWarning>();
        }

        private static PaperWarning Find(string vendorCode, string formName)
        {
            return warnings.FirstOrDefault(w => w.VendorCode == vendorCode && w.FormName == formName) ?? new PaperWarning();
        }

        public static string Lookup(string vendorCode, string formName)
        {
            return Find(vendorCode, formName).WarningText;
        }

        public static string SpecialPaperLookup(string vendorCode, string formName)
        {
            return Find(vendorCode, formName).SpecialPaper;
        }
    }
}
