using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratalin;
using Bratalin.Calvitro.Cloud.Website;

namespace CalvitroEnroll
{
    /// <summary>
    /// CalvitroEnroll -i&lt;input file&gt; [-o&lt;result file&gt;]: opens the wizard on the values of the
    /// input file (KEY=VALUE lines; CalvitroServerAddress names the server). On Finish the
    /// collected values are written to the result file in the same form; the exit code is 0 on
    /// Finish and 1 on Cancel.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            bool isThirdPartyPreparer = false, isUserDefined = false;
            var enrollmentValues = new Dictionary<string, string>();
            string vendorCode = "";
            string inputFile = CommandLine.GetValue("-i");
            if (inputFile != "")
                InputFileReader.ReadInputFile(inputFile, out isThirdPartyPreparer, out isUserDefined, out enrollmentValues, out vendorCode);
            string server;
            if (enrollmentValues.TryGetValue("CalvitroServerAddress", out server)) EnrollmentWebService.ServerUrl = server;

            Application.EnableVisualStyles();
            using (var wizard = new EnrollWizard(enrollmentValues, vendorCode))
            {
                if (wizard.ShowDialog() != DialogResult.OK) return 1;
                string resultFile = CommandLine.GetValue("-o");
                if (resultFile != "")
                    File.WriteAllLines(resultFile, wizard.EnrollmentValues.Select(v => v.Key + "=" + v.Value));
                return 0;
            }
        }
    }
}
