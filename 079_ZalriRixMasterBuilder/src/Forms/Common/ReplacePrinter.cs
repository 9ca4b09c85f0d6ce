using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using GlobalValues = ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Asked when the printer saved with a report's defaults is no longer installed: the user
	/// picks the printer to use instead (the Windows default when the window is closed without a
	/// choice). The saved printer settings then go with the new printer: orientation and duplex
	/// stay, while tray, quality and paper size, which belonged to the old printer, are left for
	/// the new printer's defaults.
	/// </summary>
	internal class ReplacePrinter : VbxForm
	{
		private Label lblMessage;
		private ComboBox cmbPrinters;
		private Button cmdOK;
		private Button cmdCancel;
		private string _selectedPrinter;

		public ReplacePrinter(string defData, string printer)
		{
			InitializeComponent();
			lblMessage.Text = "The printer \"" + printer + "\" saved with this report is not available.\n\nSelect the printer to use instead:";
			_selectedPrinter = new PrinterSettings().PrinterName;
			foreach (string installed in PrinterSettings.InstalledPrinters)
			{
				cmbPrinters.Items.Add(installed);
			}
			int index = cmbPrinters.Items.IndexOf(_selectedPrinter);
			if (cmbPrinters.Items.Count > 0) cmbPrinters.SelectedIndex = index >= 0 ? index : 0;
		}

		public string GetSelectedPrinter()
		{
			return _selectedPrinter;
		}

		/// <summary>
		/// The saved row without the old printer's tray, quality and paper size (the fourth to
		/// sixth fields of its first part); keepPrinterSettings keeps them as they are.
		/// </summary>
		public string GetNewSettingsData(string defData, bool keepPrinterSettings)
		{
			if (keepPrinterSettings || defData.Length == 0) return defData;
			string rest = defData;
			string printerPart = MBString.Str_Nxt_Stx(ref rest, GlobalValues.CHR165);
			string orientation = MBString.Str_Nxt_Stx(ref printerPart, ",");
			string second = MBString.Str_Nxt_Stx(ref printerPart, ",");
			string duplex = MBString.Str_Nxt_Stx(ref printerPart, ",");
			return orientation + "," + second + "," + duplex + ",,," + GlobalValues.CHR165 + rest;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (cmbPrinters.SelectedItem != null) _selectedPrinter = cmbPrinters.SelectedItem.ToString();
			Close();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			lblMessage = new Label();
			cmbPrinters = new ComboBox();
			cmdOK = new Button();
			cmdCancel = new Button();
			this.SuspendLayout();
			lblMessage.Location = new Point(12, 12);
			lblMessage.Size = new Size(360, 60);
			cmbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbPrinters.Location = new Point(12, 78);
			cmbPrinters.Size = new Size(360, 21);
			cmdOK.Location = new Point(216, 112);
			cmdOK.Size = new Size(75, 25);
			cmdOK.Text = "OK";
			cmdOK.Click += new EventHandler(cmdOK_Click);
			cmdCancel.Location = new Point(297, 112);
			cmdCancel.Size = new Size(75, 25);
			cmdCancel.Text = "Cancel";
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			this.AcceptButton = cmdOK;
			this.CancelButton = cmdCancel;
			this.ClientSize = new Size(384, 149);
			this.Controls.AddRange(new Control[] { lblMessage, cmbPrinters, cmdOK, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplacePrinter";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Replace Printer";
			this.ResumeLayout(false);
		}
	}
}
