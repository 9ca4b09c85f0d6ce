using System;
using ZalriRix.PrintingUtilities;
using System.ComponentModel;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// MBPrinterCombo class, used to select a printer on a form
    /// </summary>
    public class MBPrinterCombo : VbxComboBox
    {
        /// <summary>
        /// Internal flag used to determine if user has selected the PDF or RTF Exporter
        /// </summary>
        bool _isExport;

        IContainer components;

        /// <summary>
        /// Set/get the isexport variable
        /// </summary>
        public bool IsExport
        {
            get { return _isExport; }
            set { _isExport = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MBPrinterCombo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Function used to populate the combo box with the installed printer names
        /// </summary>
        /// <param name="printerName">The current value to select</param>
        internal void Populate(string printerName)
        {
            bool found = false;

            // Clearing first lets Populate be called again without duplicating entries.
            Items.Clear();

            foreach (string installed_printers in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                Items.Add(installed_printers);
            }


            if (printerName != null)
            {
                for (int i = 0; i <= Items.Count - 1; i++)
                {
                    // The saved name is compared against PrinterSetup.GetBasePrinterName of each
                    // entry, ignoring case, and the first match wins.
                    if (PrinterSetup.GetBasePrinterName(Items[i].ToString()).ToUpper() == printerName.ToUpper())
                    {
                        // Items.Clear left SelectedIndex at -1, so this assignment always raises
                        // SelectedIndexChanged, which makes the printer active and sets IsExport.
                        SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
                // When no installed printer matches, the first installed printer is selected.
                if (!found && Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }
            else if (Items.Count > 0)
            {
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// MBPrinterCombo_SelectedIndexChanged handles the SelectedIndexChanged event for the MBPrinterCombo control.
        /// </summary>
        /// <param name="sender">A reference to the object that fired the event.</param>
        /// <param name="e">A reference to an EventArgs that contains the event data.</param>
        void MBPrinterCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler is wired only to this control's own event in InitializeComponent.
            MBPrinterCombo r_printer_combo = (MBPrinterCombo)sender;

            // Only the two export printer names set the flag, ignoring case. Every other printer
            // clears it.
            if ((r_printer_combo.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT") ||
                r_printer_combo.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                _isExport = true;
            }
            else
            {
                _isExport = false;
            }

            // This runs on every selection change, including those made by Populate.
            PrinterSetup.SetPrinter(r_printer_combo.Text);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method - Do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        void InitializeComponent()
        {
            this.SuspendLayout();

            SelectedIndexChanged += new System.EventHandler(MBPrinterCombo_SelectedIndexChanged);

            this.ResumeLayout(false);
        }
    }
}
