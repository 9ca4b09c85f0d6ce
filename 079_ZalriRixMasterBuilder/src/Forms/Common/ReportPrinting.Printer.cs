using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The printer part of the report window: the handlers its designer hooks up for the printer
	/// list, the printer attribute boxes and the sample's scroll bars, written as the printer
	/// selection window (PrinterSelect) does the same work; and the status bar prompt of the
	/// criteria boxes, as the criteria rows (CriteriaRow) show it.
	/// </summary>
	internal partial class ReportPrinting
	{
		/// <summary>
		/// Reads the trays, qualities and paper sizes of the named printer into their boxes and
		/// selects the printer's defaults; duplex is offered only when the printer can do it.
		/// </summary>
		private void SetUpReportPrinter(string printer)
		{
			_printer = new PrinterSettings();
			_printer.PrinterName = printer;

			cmbTray.Populate(_printer);
			chkDuplex.Enabled = _printer.CanDuplex;
			if (chkDuplex.Enabled == false)
			{
				chkDuplex.Checked = false;
			}
			cmbQuality.Populate(_printer);
			cmbPaperSize.Populate(_printer);

			if (cmbPaperSize.Items.Count > 0)
			{
				repDefMan.SetPaperSize(ref cmbPaperSize, _printer, _printer.DefaultPageSettings.PaperSize.PaperName);
				repDefMan.SetPaperTray(ref cmbTray, _printer, _printer.DefaultPageSettings.PaperSource.SourceName);

				// A custom resolution is named "XxY", the way the quality box lists it.
				PrinterResolution resolution = _printer.DefaultPageSettings.PrinterResolution;
				string quality = resolution.Kind == PrinterResolutionKind.Custom
					? resolution.X.ToString() + "x" + resolution.Y.ToString()
					: resolution.Kind.ToString();
				repDefMan.SetPrintQuality(ref cmbQuality, _printer, quality);
			}
		}

		private void OnPrinterSelected(object sender, EventArgs e)
		{
			SetUpReportPrinter(PrinterList.Text);
		}

		private void OnObjectKeyPress(object sender, KeyPressEventArgs e)
		{
			int keyascii = e.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyascii);
			// A zero key code from Frm_Cmb_Prs means the key is rejected.
			if (keyascii == 0) e.Handled = true;
			e.KeyChar = Convert.ToChar(keyascii);
		}

		/// <summary>
		/// Shows the prompt of the criteria box being entered in the status bar, without the
		/// " | range |" part a previous box may have left.
		/// </summary>
		private void UpdatePrompt(ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox textX)
		{
			int changes = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref changes, textX);
			if (StatusBar1.Items.Count > 0 && StatusBar1.Items[0].Text.Contains(" | "))
			{
				StatusBar1.Items[0].Text = StatusBar1.Items[0].Text.Substring(0, StatusBar1.Items[0].Text.IndexOf("|"));
			}
		}

		private void UpdatePrompt(ZalriRix.MasterBuilder.CodePort.Controls.PeriodCombo comboX)
		{
			if (StatusBar1.Items.Count > 0)
			{
				StatusBar1.Items[0].Text = "Select Period";
			}
		}

		private void ClearStatusBar()
		{
			if (StatusBar1.Items.Count > 0)
			{
				StatusBar1.Items[0].Text = "  ";
			}
		}

		private void ReportPrinting_Shown(object sender, EventArgs e)
		{
			// The caption is fitted to the window width, as the window's resize does.
			if (formBasicCaption.Length > 0)
			{
				this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
			}
		}

		private void HScroll1_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			if (eventArgs.Type == ScrollEventType.ThumbTrack)
			{
				HScroll1_Scroll_Renamed(eventArgs.NewValue);
			}
			else if (eventArgs.Type == ScrollEventType.EndScroll)
			{
				HScroll1_Change(eventArgs.NewValue);
			}
		}

		private void VScroll1_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			if (eventArgs.Type == ScrollEventType.ThumbTrack)
			{
				VScroll1_Scroll_Renamed(eventArgs.NewValue);
			}
			else if (eventArgs.Type == ScrollEventType.EndScroll)
			{
				VScroll1_Change(eventArgs.NewValue);
			}
		}
	}
}
