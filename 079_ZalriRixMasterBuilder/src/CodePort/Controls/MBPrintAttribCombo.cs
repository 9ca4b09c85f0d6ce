/*
 * Holds the choices for one printer attribute: paper size, paper tray or print quality.
 * AttributeType selects which one and sets the box's text. Either Populate overload clears the
 * items and then fills them for that attribute, from PrinterProps string lists or from a
 * System.Drawing PrinterSettings. Afterwards the box is enabled with its first item selected, or
 * it is disabled when nothing was added. Set AttributeType before calling Populate, because
 * Populate reads it to choose what to load.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Constrained list that holds Printer settings
    /// </summary>
    public partial class MBPrintAttribCombo : VbxComboBox
    {
        private PrintAttributeType _attributeType;    // type passed in from master

        public PrintAttributeType AttributeType
        {
            get
            {
                return _attributeType;
            }

            set
            {
                // Only stores the type and sets the text; items already loaded stay until the next
                // Populate call.
                _attributeType = value;
                switch (_attributeType)
                {
                    case PrintAttributeType.eNone:
                        Text = string.Empty;    // default text
                        break;
                    case PrintAttributeType.ePaperSize:
                        Text = "Paper Size";
                        break;
                    case PrintAttributeType.ePaperTray:
                        Text = "Paper Tray";
                        break;
                    case PrintAttributeType.ePrnitQuality:
                        Text = "Quality";
                        break;
                    default:
                        Text = string.Empty;    // default text
                        break;
                }

            }

        }

        public MBPrintAttribCombo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Populate the control based on the props
        /// </summary>
        /// <param name="props"></param>
        internal void Populate(PrinterProps props)
        {
            // For eNone or any other type, the items are cleared, none are added, and SetEnabled
            // disables the box.
            Items.Clear();
            switch (_attributeType)
            {
                case PrintAttributeType.ePaperSize:
                    PopulatePaperSize(props.PaperSizes);
                    break;
                case PrintAttributeType.ePaperTray:
                    PopulatePaperTray(props.Trays);
                    break;
                case PrintAttributeType.ePrnitQuality:
                    PopulateQuality(props.Resolutions);
                    break;
                default:
                    break;
            }
            SetEnabled();

        }

        /// <summary>
        /// Gives the same result as the other overload, but reads the installed printer's
        /// collections directly.
        /// </summary>
        internal void Populate(System.Drawing.Printing.PrinterSettings printerSettings)
        {
            Items.Clear();

            switch (_attributeType)
            {
                case PrintAttributeType.ePaperSize:
                    PopulatePaperSize(printerSettings.PaperSizes);
                    break;
                case PrintAttributeType.ePaperTray:
                    PopulatePaperTray(printerSettings.PaperSources);
                    break;
                case PrintAttributeType.ePrnitQuality:
                    PopulateQuality(printerSettings.PrinterResolutions);
                    break;
            }

            SetEnabled();
        }

        private void SetEnabled()
        {
            if (Items.Count > 0)
            {
                Enabled = true;
                // Selecting the first item replaces the text set by AttributeType with a real
                // choice.
                SelectedIndex = 0;
            }
            else
            {
                Enabled = false;
            }
        }


        /// <summary>
        /// Copies the given strings in their order, duplicates included.
        /// </summary>
        private void PopulatePaperSize(List<string> sizes)
        {
            foreach (string paperSize in sizes)
            {
                Items.Add(paperSize);
            }
        }

        private void PopulatePaperTray(List<string> trays)
        {
            foreach (string tray in trays)
            {
                Items.Add(tray);
            }
        }

        private void PopulateQuality(List<string> resolutions)
        {
            foreach (string res in resolutions)
            {
                Items.Add(res);
            }
        }

        private void PopulatePaperSize(System.Drawing.Printing.PrinterSettings.PaperSizeCollection paperSizeCollection)
        {
            foreach (System.Drawing.Printing.PaperSize paperSize in paperSizeCollection)
            {
                // Only the display name is kept, so the box holds strings whichever overload
                // filled it.
                Items.Add(paperSize.PaperName);
            }
        }

        private void PopulatePaperTray(System.Drawing.Printing.PrinterSettings.PaperSourceCollection paperSourceCollection)
        {
            foreach (System.Drawing.Printing.PaperSource tray in paperSourceCollection)
            {
                Items.Add(tray.SourceName);
            }
        }

        private void PopulateQuality(System.Drawing.Printing.PrinterSettings.PrinterResolutionCollection printerResolutionCollection)
        {
            // Each resolution becomes the string that ConvertPrinterProps.FilterResolution returns
            // for it, and that value is added to the box as it is.
            ConvertPrinterProps props = new ConvertPrinterProps();
            foreach (System.Drawing.Printing.PrinterResolution res in printerResolutionCollection)
            {
                Items.Add(props.FilterResolution(res));
            }
        }
    }
}
