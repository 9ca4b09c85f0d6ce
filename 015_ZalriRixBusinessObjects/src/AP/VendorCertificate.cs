/*
 * Describes one certificate on file for a vendor, optionally tied to a job, with received and
 * expiry dates as strings and the save action to take.
 */
using System;

namespace ZalriRix.BusinessObjects.AP
{
    public class VendorCertificate
    {
        /// <summary>
        /// Undetermined is the first member and so the default; the constructor never sets
        /// SavingMode, so a new certificate starts Undetermined until a caller picks Insert, Update
        /// or Delete.
        /// </summary>
        public enum SaveMode
        {
            Undetermined,
            Insert,
            Update,
            Delete
        }

        public String RecordId { get; set; }
        public String VendorRecordId { get; set; }
        public decimal VendorNumber { get; set; }
        public decimal JobNumber { get; set; }
        public String Description { get; set; }
        public String ReceivedDate { get; set; }
        public String ExpiresDate { get; set; }
        /// <summary>
        /// These flags are nullable, so null (not set) is distinct from false.
        /// </summary>
        public Boolean? IsWarnIfExpired { get; set; }
        public Boolean? IsStopPayIfExpired { get; set; }
        public String Notes { get; set; }
        public SaveMode SavingMode { get; set; }


        public VendorCertificate(
            decimal vendorNumber)
        {
            VendorNumber = vendorNumber;
        }
    }
}
