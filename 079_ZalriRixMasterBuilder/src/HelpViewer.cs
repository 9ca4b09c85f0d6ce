using System.ServiceModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace ZalriRix.MasterBuilder
{
    // Named ProductHelp, not HelpViewer: a class HelpViewer here would hide the help library's
    // namespace ZalriRix.HelpViewer (HelpManager, HelpSystem) from every file of the program.
    internal static class ProductHelp    {	    
        static string HelpProductEdition { get; set; }
        static string HelpProductVersion { get; set; }

        static void InitializeHelp()
        {
            HelpProductEdition = AppInit.GateKeeper.GetProductEdition().ToString();

            // The version is computed once per process and cached, while the edition is re-read on
            // every call, so an edition change shows up immediately but a version change needs a
            // restart.
            if (string.IsNullOrEmpty(HelpProductVersion))
            {
                int MajorVersion = FileVersionInfo.GetVersionInfo(
                    Assembly.GetExecutingAssembly().Location).FileMajorPart;
                int MinorVersion = FileVersionInfo.GetVersionInfo(
                    Assembly.GetExecutingAssembly().Location).FileMinorPart;

                // Major and minor are joined with an underscore to form one path segment; file
                // version 12.3.x.x gives "12_3".
                HelpProductVersion = MajorVersion.ToString() + "_" + MinorVersion.ToString();
            }
        }

	    public static void ShowHelp(int helpTopicId)
	    {
	        InitializeHelp();
 
		    // Check for context sensitive topics id's and use the relevant topic context to invoke help here
		    string helpTopicUrl =
                "http://producthelp.example/help/product/" +
                HelpProductEdition + "/" + 
                HelpProductVersion + "/product.htm#cshid=" + helpTopicId;
		    // The URL is handed to the shell, which opens it in the default browser.
		    GlobalConstants.ShellExecute(0, "Open", helpTopicUrl, "", "", 0);
	    }
    }
}
