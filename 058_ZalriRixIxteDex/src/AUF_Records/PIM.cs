/*
 * Builds one tab-separated text line that starts with the fixed tag PIM and then holds seven
 * fields. The constructor fills the title and the numeric ID, optional setters fill the rest, and
 * GetRecord joins them in a fixed column order. A field that is never set stays empty, so its
 * column still appears as an empty slot between tabs.
 */
using System.Text;

namespace ZalriRix.IxteDex.AUF_Records
{
    public class PIM
    {
        string _title               = string.Empty;
        string _PIM_ID              = string.Empty;
        string _description         = string.Empty;
        string _taxType             = string.Empty;
        string _state               = string.Empty;
        string _W2Locality          = string.Empty;
        string _accountNumber       = string.Empty;

        public PIM(string title, int PIM_ID)
        {
            _title = title;
            // The ID and the tax type are stored as decimal text, so GetRecord only has to join
            // strings; for example, ID 42 becomes the column text 42.
            _PIM_ID = PIM_ID.ToString();
        }

        public void SetDescription(string description)
        {
            _description = description;
        }

        public void SetTaxType(int taxType)
        {
            _taxType = taxType.ToString();
        }

        public void SetState(string state)
        {
            _state = state;
        }

        public void SetW2Locality(string locality)
        {
            _W2Locality = locality;
        }

        public void SetAccountNumber(string accountNumber)
        {
            _accountNumber = accountNumber;
        }

        /// <summary>
        /// Output always has eight columns and seven tabs, with no tab after the account number;
        /// for example, title T with ID 5 and nothing else set gives PIM, T, 5 and then five empty
        /// columns.
        /// </summary>
        public string GetRecord()
        {
            StringBuilder sbRecord = new StringBuilder();

            sbRecord.Append("PIM" + "\t");
            sbRecord.Append(_title + "\t");
            sbRecord.Append(_PIM_ID + "\t");
            sbRecord.Append(_description + "\t");
            sbRecord.Append(_taxType + "\t");
            sbRecord.Append(_state + "\t");
            sbRecord.Append(_W2Locality + "\t");
            sbRecord.Append(_accountNumber);

            return sbRecord.ToString();
        }
    }
}
