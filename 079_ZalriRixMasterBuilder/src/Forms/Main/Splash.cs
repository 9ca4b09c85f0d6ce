/*
 * Shows a borderless, topmost white window centred on the screen, with the product name, the
 * application's product version and a fixed loading caption; it stays out of the taskbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// The start-up screen: product name and version, shown while the program loads. The main menu
	/// closes it once it is up (Initialization.splashScreen).
	/// </summary>
	internal class Splash : Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Label lblLoading;

		public Splash()
		{
			this.InitializeComponent();
			this.lblProduct.Text = GateKeeper.FullProdName;
			this.lblVersion.Text = "Version " + Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.lblLoading = new Label();
			this.SuspendLayout();

			this.lblProduct.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
			this.lblProduct.Location = new Point(20, 40);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new Size(440, 40);
			this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;

			this.lblVersion.Font = new Font("Segoe UI", 9F);
			this.lblVersion.Location = new Point(20, 90);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(440, 20);
			this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;

			this.lblLoading.Font = new Font("Segoe UI", 9F);
			this.lblLoading.Location = new Point(20, 150);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new Size(440, 20);
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = ContentAlignment.MiddleCenter;

			this.BackColor = Color.White;
			this.ClientSize = new Size(480, 200);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblLoading);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = Properties.Resources.ProductIcon;
			this.Name = "Splash";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Splash";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
