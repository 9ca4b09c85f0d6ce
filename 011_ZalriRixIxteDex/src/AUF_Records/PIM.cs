/*
 * Builds one tab-separated text line for a PIM record. The constructor fixes the title and the
 * numeric ID, and optional setters fill the other five fields. GetRecord then joins every field in
 * a fixed order. Any field never set stays empty, so each value keeps its position in the line.
 */
using System.Text;

namespace ZalriRix.IxteDex.AUF_Records
{
    public class PIM
    {

        /// <summary>
        /// Starting every field at string.Empty means an unset field adds only its tab to the
        /// record, never the text "null".
        /// </summary>
        string _title = string.Empty;
        string _PIM_ID = string.Empty;
        string _description = string.Empty;
        string _taxType = string.Empty;
        string _state = string.Empty;
        string _W2Locality = string.Empty;
        string _accountNumber = string.Empty;

        public PIM(string title, int PIM_ID)
        {
            _title = title;
            // The integer is stored as its decimal text, so 42 becomes "42".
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
        /// Returns "PIM", then each field in declared order, each followed by a tab, so the result
        /// ends with a tab; the last Append of an empty string adds nothing.
        /// </summary>
        public string GetRecord()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("PIM\t");
            stringBuilder.Append(_title + "\t");
            stringBuilder.Append(_PIM_ID + "\t");
            stringBuilder.Append(_description + "\t");
            stringBuilder.Append(_taxType + "\t");
            stringBuilder.Append(_state + "\t");
            stringBuilder.Append(_W2Locality + "\t");
            stringBuilder.Append(_accountNumber + "\t");
            stringBuilder.Append("");
            return stringBuilder.ToString();
        }
    }
}
