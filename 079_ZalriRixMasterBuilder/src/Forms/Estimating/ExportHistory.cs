/*
 * Holds one export record's identifier, date and vendor list as plain strings, all defaulting to
 * empty.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    class ExportHistory
    {
        public string Record = string.Empty;
        public string Date = string.Empty;
        public string Vendors = string.Empty;

        internal ExportHistory(string record, string date, string vendorList)
        {
            Record = record;
            Date = date;
            Vendors = vendorList;
        }
    }
}
