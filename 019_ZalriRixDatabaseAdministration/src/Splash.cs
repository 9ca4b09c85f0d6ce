using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration
{
    /// <summary>
    /// The window shown while the main form is being built (Sage Cloud only); Main closes it once shown.
    /// </summary>
    public class Splash : Form
    {
        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(400, 120);
            BackColor = Color.FromArgb(0, 127, 100);
            Controls.Add(new Label { Text = "Database Administration is starting...", ForeColor = Color.White, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 12F) });
        }
    }
}
