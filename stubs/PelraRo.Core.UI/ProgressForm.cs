// Stand-in for the core UI library's ProgressForm: a small modal window with a progress bar
// that a background worker switches to marquee once the window is up. Disposing it closes it.
using System;
using System.Threading;
using System.Windows.Forms;

namespace PelraRo.Core.UI
{
    public class ProgressForm : Form
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Fill };
        private readonly ManualResetEvent _ready = new ManualResetEvent(false);

        public ProgressForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 24);
            Controls.Add(_progressBar);
        }

        /// <summary>
        /// Blocks the calling (worker) thread until the window is shown.
        /// </summary>
        public void WaitUntilReady()
        {
            _ready.WaitOne();
        }

        public void ShowMarqueeProgressBar()
        {
            MethodInvoker show = () => _progressBar.Style = ProgressBarStyle.Marquee;
            if (InvokeRequired)
                Invoke(show);
            else
                show();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _ready.Set();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _ready.Close();
            base.Dispose(disposing);
        }
    }
}
