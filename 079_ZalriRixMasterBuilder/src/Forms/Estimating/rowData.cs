/*
 * Stores one takeoff row as a fixed array of 32 string cells, addressed by column index, with
 * helpers for blank checks, bid item and phase lookup, and export. Columns 0 to 2 act as the row's
 * identity: blank checks can skip them and Clear leaves them in place. Export turns selected
 * quantity and price cells into normalized number text and writes that text back into the row.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    using System;
    using System.Linq;
    using System.Text;

    class rowData
    {
        private string[] columns = new string[32];

        public rowData()
        {
        }

        /// <summary>
        /// Copies the given cells into the start of the row, so the array may hold at most 32
        /// entries; any unfilled cells stay null.
        /// </summary>
        public rowData(string[] rowData)
        {
            Array.Copy(rowData, columns, rowData.Length);
        }

        /// <summary>
        /// Null cells read back as empty strings.
        /// </summary>
        internal string GetColumnData(int col)
        {
            if (columns[col] != null)
            {
                return columns[col];
            }
            else
            {
                return string.Empty;
            }
        }

        internal void SetColumnData(int col, string text)
        {
            columns[col] = text;
        }

        internal int GetColumnCount()
        {
            return columns.Length;
        }

        /// <summary>
        /// With ignoreBidPhase set, the scan starts at column 3 and skips column 0, the bid item
        /// (1) and the phase (2). Null and empty cells both count as blank.
        /// </summary>
        internal bool IsEmpty(bool ignoreBidPhase)
        {
            int startCol = ignoreBidPhase ? 3 : 0;
            for (int c = startCol; c < columns.Length; c++)
            {
                if (!string.IsNullOrEmpty(columns[c]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the row's own array, not a copy.
        /// </summary>
        internal string[] GetRowData()
        {
            return columns;
        }

        /// <summary>
        /// Emits columns 0 to 29, each followed by a tab, so the last two columns are left out and
        /// the line ends with a tab.
        /// </summary>
        internal string GetRowForExport()
        {

            StringBuilder row = new StringBuilder();
            for (int c = 0; c < columns.Length - 2; c++)
            {
                if (c == 15)
                {
                    // 15 = CSI Csi_map   the VB code saved the actual text vs what is displayed
                    if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                    {
                        // For the PRO we only store the CSI value in the CSI_Map column
                        columns[c] = GetValueString(columns[c], c);
                    }
                }
                else if (c >= 22 && c <= 26)
                {
                    // 22 = TAKEOFF_QTY, 23 = BID_ITEM_QTY, 24 = BID_PRICE, 25 = ACT_BID_ITEM_QTY, 26 = EXTENSION
                    columns[c] = GetValueString(columns[c], c);
                }

                row.Append(columns[c]).Append("\t");
            }

            return row.ToString();
        }

        /// <summary>
        /// Null or empty input stays empty. Columns 23 and 25 get three decimals with at least one
        /// integer digit, so 12.5 becomes 12.500. Other columns use the decimal's default text.
        /// </summary>
        private string GetValueString(string cellData, int col)
        {
            string retVal = string.Empty;
            if (!string.IsNullOrEmpty(cellData))
            {
                decimal num = ZalriRix.StringUtilities.MBString.Str_Num_Val(cellData);
                if ((col == 23) || (col == 25))
                {
                    retVal = num.ToString("##############0.000");
                }
                else
                {
                    retVal = num.ToString();
                }
            }
            return retVal;
        }

        /// <summary>
        /// True when column 6 is empty while some other column from 3 onward has text.
        /// </summary>
        internal bool IsMissingDescription()
        {
            return string.IsNullOrEmpty(columns[6]) && !IsEmpty(true);
        }

        internal string GetBidItem()
        {
            return columns[1];
        }

        internal string GetPhase()
        {
            return columns[2];
        }

        /// <summary>
        /// Sets columns 3 onward to empty strings rather than null; columns 0 to 2 are kept.
        /// </summary>
        internal void Clear()
        {
            for (int c = 3; c < columns.Length; c++)
            {
                columns[c] = string.Empty;
            }
        }
    }

}
