using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// In the cloud the program starts a second copy of itself with "quickstart", which shows this
	/// notice at once while the first copy loads. It closes when the first copy shows its main
	/// window, or after a minute at most.
	/// </summary>
	internal class CloudQuickStart : Form
	{
		private const int MaximumWaitMilliseconds = 60000;

		private Label lblMessage;
		private Timer timerCheck;
		private System.ComponentModel.IContainer components;
		private readonly DateTime started = DateTime.Now;

		public CloudQuickStart()
		{
			this.InitializeComponent();
			this.lblMessage.Text = GateKeeper.FullProdName + " is starting. Please wait...";
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblMessage = new Label();
			this.timerCheck = new Timer(this.components);
			this.SuspendLayout();

			this.lblMessage.Dock = DockStyle.Fill;
			this.lblMessage.Font = new Font("Segoe UI", 11F);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;

			this.timerCheck.Interval = 500;
			this.timerCheck.Tick += new EventHandler(this.timerCheck_Tick);

			this.BackColor = Color.White;
			this.ClientSize = new Size(420, 120);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = Properties.Resources.ProductIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CloudQuickStart";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = GateKeeper.FullProdName;
			this.Load += new EventHandler(this.CloudQuickStart_Load);
			this.ResumeLayout(false);
		}

		private void CloudQuickStart_Load(object sender, EventArgs e)
		{
			this.timerCheck.Start();
		}

		private void timerCheck_Tick(object sender, EventArgs e)
		{
			if (MainCopyShowsWindow() || (DateTime.Now - this.started).TotalMilliseconds >= MaximumWaitMilliseconds)
			{
				this.timerCheck.Stop();
				this.Close();
			}
		}

		/// <summary>
		/// Whether another process of this program already shows a main window.
		/// </summary>
		private static bool MainCopyShowsWindow()
		{
			using (Process current = Process.GetCurrentProcess())
			{
				return Process.GetProcessesByName(current.ProcessName)
					.Where(p => p.Id != current.Id)
					.Any(p => p.MainWindowHandle != IntPtr.Zero);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
