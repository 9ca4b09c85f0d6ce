using System;
using System.Windows.Forms;
using Bratalin.Calvitro.Cloud.SkyClient;

namespace Bratalin.Calvitro.Cloud.SkyClientApi
{
    /// <summary>
    /// What the client is started with: its command line, the page server it works against and
    /// where its start-up messages go.
    /// </summary>
    public class ClientSettings
    {
        public ClientSettings(Action<string> log, string[] args)
        {
            Log = log;
            Args = args;
        }

        public Action<string> Log { get; private set; }
        public string[] Args { get; private set; }
        public string PageServerUrl { get; set; }
    }

    public static class Launcher
    {
        /// <summary>
        /// Opens the navigator on the page server and returns when it closes; the caption of the
        /// last page it showed comes back in lastEfinPageTitle. Nothing here counts PIN entries,
        /// so lastEfinPinCounter is left as given.
        /// </summary>
        public static void RunSkyClient(ClientSettings settings, ref string lastEfinPageTitle, ref decimal lastEfinPinCounter)
        {
            Application.EnableVisualStyles();
            settings.Log("Opening the navigator on " + settings.PageServerUrl);
            using (CalvitroNavigator navigator = new CalvitroNavigator(settings.PageServerUrl, settings.Args))
            {
                if (!navigator.IsDisposed)
                {
                    Application.Run(navigator);
                }
                lastEfinPageTitle = navigator.Text;
            }
        }
    }
}
