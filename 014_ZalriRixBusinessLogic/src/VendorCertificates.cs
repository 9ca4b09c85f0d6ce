/*
 * Builds the text shown to a user about a vendor's expired certificates, in general or for one
 * job. GetApplicableExpiredVendorCertificates reads the vendor's vndcrt rows and keeps those
 * flagged for a warning or a stop-pay that expired before today. It also reports whether the job
 * lacks certificates for the vendor, using VendorHasJobSpecificCerts.
 * GetMessageForExpiredVendorCertificates sorts the certificates into job and general groups and
 * turns them into headed lines. When a font is given, description widths are measured with the
 * Graphics of a temporary WinForms Label.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessObjects.AP;


namespace ZalriRix.BusinessLogic
{
    /**
     * Checks AP Certificates
     */
    public class VendorCertificates
    {
        #region CHR165

        /// <summary>
        /// A visible end marker appended while measuring, so spaces inserted before it count toward
        /// the width, which trailing spaces alone do not by default in Graphics.MeasureString; it
        /// is cut off before the text is kept.
        /// </summary>
        private static string CHR165 = Convert.ToString('¥');

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Wrapper for the detailed overload
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="vendorNumber"></param>
        /// <param name="jobNumber"></param>
        /// <param name="checkForWarning"></param>
        /// <param name="checkForStopPay"></param>
        /// <returns></returns>
        public static string GetMessageForExpiredVendorCertificates(Connection connection,
            decimal vendorNumber, decimal jobNumber, 
            bool checkForWarning, bool checkForStopPay)
        {
            // Takes general and job certificates together and passes no font, so no column padding
            // is done.
            bool getOnlyJobCerts = false;
            return GetMessageForExpiredVendorCertificates(connection, vendorNumber,
                jobNumber, getOnlyJobCerts, checkForWarning, checkForStopPay, null);
        }
        /// <summary>
        /// Gets the text message for the expired vendor certificates
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="vendorNumber"></param>
        /// <param name="jobNumber"></param>
        /// <param name="getOnlyJobCerts"></param>
        /// <param name="checkForWarning"></param>
        /// <param name="checkForStopPay"></param>
        /// <param name="formFont"></param>
        /// <returns></returns>
        public static string GetMessageForExpiredVendorCertificates(Connection connection, 
            decimal vendorNumber, decimal jobNumber, 
            bool getOnlyJobCerts, 
            bool checkForWarning, bool checkForStopPay,
            Font formFont)
        {
            // No vendor, or neither check requested, gives an empty message without touching the
            // database.
            if (vendorNumber == 0 || (!checkForWarning && !checkForStopPay))
            {
                return string.Empty;
            }

            StringBuilder message = new StringBuilder();
            List<string> expiredCertificates = new List<string>();
            List<string> jobExpiredCertificates = new List<string>();
            List<string> vendorExpiredCertificates = new List<string>();
            bool isJobMissingCertsForVendor = false;

            // The out flag is true only when the job has no rows for this vendor, the vendor has
            // job-specific certificates, and the job's ncrtck value reads as zero.
            List<VendorCertificate> applicableCerts = GetApplicableExpiredVendorCertificates(connection, vendorNumber, jobNumber, getOnlyJobCerts, out isJobMissingCertsForVendor);

            if (applicableCerts.Count > 0)
            {
                foreach (VendorCertificate vendorCertificate in applicableCerts)
                {
                    if (checkForStopPay)
                    {
                        if (vendorCertificate.IsStopPayIfExpired.HasValue)
                        {
                            if (vendorCertificate.IsStopPayIfExpired.Value)
                            {
                                // Each line is the description, a tab, "   Expired " and the
                                // expiry date; it goes into the overall list and into the job list
                                // when the certificate has a job number, else into the general
                                // list.
                                expiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                if (vendorCertificate.JobNumber > 0)
                                {
                                    jobExpiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                }
                                else
                                {
                                    vendorExpiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                }
                                continue;
                            }
                        }
                    }

                    // if stop pay... warn pinger doesn't have a chance to warn cause we continue to the next certificate 
                    if (checkForWarning)
                    {
                        if (vendorCertificate.IsWarnIfExpired.HasValue)
                        {
                            if (vendorCertificate.IsWarnIfExpired.Value)
                            {
                                expiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                if (vendorCertificate.JobNumber > 0)
                                {
                                    jobExpiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                }
                                else
                                {
                                    vendorExpiredCertificates.Add(vendorCertificate.Description + "\t   Expired " + vendorCertificate.ExpiresDate);
                                }

                            }
                        }
                    }
                }
            }

            // This warning does not depend on expiry and can appear when no certificate expired; a
            // blank line separates it from any list that follows.
            if (checkForWarning && jobNumber > 0 && isJobMissingCertsForVendor)
            {
                message.AppendLine("Warning: Job " + jobNumber.ToString() + " doesn't have any certificates for this vendor.");
                if (expiredCertificates.Count > 0)
                {
                    message.AppendLine(string.Empty);
                }
            }

            if (expiredCertificates.Count > 0)
            {
                // Pads each description with spaces to the width of the widest description in
                // formFont, then joins it with two tabs to the rest of its line; the change is
                // written back into expiredCertificates.
                if (formFont != null)
                {
                    int maxWidth = 0;
                    Label tempLabel = new Label();
                    Graphics g = tempLabel.CreateGraphics();
                    foreach (string expiredCertificateInfo in expiredCertificates)
                    {
                        int tabIndex = expiredCertificateInfo.IndexOf("\t");
                        string description = expiredCertificateInfo.Substring(0, tabIndex) + CHR165;
                        int width = (int)g.MeasureString(description, formFont).Width;
                        if (width > maxWidth)
                        {
                            maxWidth = width;
                        }
                    }
                    for (int i = 0; i < expiredCertificates.Count; i++)
                    {
                        int tabIndex = expiredCertificates[i].IndexOf("\t");
                        string description = expiredCertificates[i].Substring(0, tabIndex) + CHR165;
                        string rest = expiredCertificates[i].Substring(tabIndex + 1);
                        // Spaces go in just before the marker, e.g. "Bond¥", then "Bond ¥", "Bond
                        // ¥" and so on, until the text is at least as wide as the widest
                        // description; the marker is then cut off.
                        while (g.MeasureString(description, formFont).Width < maxWidth)
                        {
                            description = description.Insert(description.Length - 1, " ");
                        }
                        expiredCertificates[i] = description.Substring(0, description.Length - 1) + "\t\t" + rest;
                    }
                }

                // Singular unless the group has more than one entry; the word is reset before the
                // general group so that its count is judged on its own.
                string certificateWord = "certificate";
                if (jobExpiredCertificates.Count > 0)
                {
                    if (jobExpiredCertificates.Count > 1)
                    {
                        certificateWord = "certificates";
                    }
                    // Headings carry the "Warning:" prefix only when warnings were requested.
                    if (checkForWarning)
                    {
                        message.AppendLine("Warning: Job " + jobNumber.ToString() + " has the following expired " + certificateWord + " for this vendor:");
                    }
                    else
                    {
                        message.AppendLine("Job " + jobNumber.ToString() + " has the following expired " + certificateWord + " for this vendor:");
                    }
                    message.AppendLine(string.Empty);

                    foreach (string expiredCertificateInfo in jobExpiredCertificates)
                    {
                        if (formFont != null)
                        {
                            // With a font, entries are indented by six spaces.
                            message.AppendLine("      " + expiredCertificateInfo);
                        }
                        else
                        {
                            message.AppendLine(expiredCertificateInfo);
                        }
                    }
                }
                certificateWord = "certificate";
                if (vendorExpiredCertificates.Count > 0)
                {
                    if (vendorExpiredCertificates.Count > 1)
                    {
                        certificateWord = "certificates";
                    }
                    // A blank line separates the general group from a job group printed above it.
                    if (jobExpiredCertificates.Count > 0)
                    {
                        message.AppendLine(string.Empty);
                    }
                    if (checkForWarning)
                    {
                        message.AppendLine("Warning: This vendor has the following expired general " + certificateWord + ":");
                    }
                    else
                    {
                        message.AppendLine("This vendor has the following expired general " + certificateWord + ":");
                    }
                    message.AppendLine(string.Empty);

                    foreach (string expiredCertificateInfo in vendorExpiredCertificates)
                    {
                        if (formFont != null)
                        {
                            message.AppendLine("      " + expiredCertificateInfo);
                        }
                        else
                        {
                            message.AppendLine(expiredCertificateInfo);
                        }
                    }
                }
            }
            return message.ToString();
        }

        /// <summary>
        /// Gets all of the applicable expired certificates
        /// These are the certificates whose WarnPing and\or StopPing attributes are checked
        /// </summary>
        /// <returns></returns>
        public static List<VendorCertificate> GetApplicableExpiredVendorCertificates(Connection connection,
            decimal vendorNumber, decimal jobNumber, bool getOnlyJobCerts, out bool isJobMissingCertsForVendor)
        {
            isJobMissingCertsForVendor = false;
            List<VendorCertificate> applicableVendorCertificates = new List<VendorCertificate>();

            bool vendorHasAtLeastOneCert = false;

            string columns = "jobnum,dscrpt,expdte,cntwrn,stppay";

            string sql = string.Empty;
            // With getOnlyJobCerts set, only the job's certificates are read. Otherwise general
            // certificates (jobnum 0) are read, plus the job's when a job is given.
            // getOnlyJobCerts with job 0 builds no query, so the list is empty and the flag false.
            if (getOnlyJobCerts)
            {
                if (jobNumber > 0)
                {
                    sql = "Select " + columns
                              + " from vndcrt where recnum = " + vendorNumber.ToString() + " and jobnum = " + jobNumber.ToString() + " order by expdte";
                }
            }
            else
            {
                if (jobNumber > 0)
                {
                    sql = "Select " + columns
                               + " from vndcrt where recnum = " + vendorNumber.ToString() + " and (jobnum = 0 or jobnum = " + jobNumber.ToString() + ") order by expdte";
                }
                else
                {
                    sql = "Select " + columns
                               + " from vndcrt where recnum = " + vendorNumber.ToString() + " and jobnum = 0 order by expdte";
                }
            }

            if (sql.Length > 0)
            {
                string[] expirationDateRow = new string[6];
                RowData result = MiddleMan_Extensions.ReadData(connection, sql);
                System.Collections.Generic.List<string> resultRows = result.GetFieldData();
                foreach (string resultRow in resultRows)
                {
                    // Columns 1 to 5 are jobnum, dscrpt, expdte, cntwrn and stppay, in the
                    // selected order.
                    expirationDateRow = MBString.ConvertToStringArray(resultRow);
                    // Any returned row with non-empty jobnum text counts, whether or not it
                    // expired or is flagged.
                    if (expirationDateRow[1].Length > 0)
                    {
                        vendorHasAtLeastOneCert = true;
                    }
                    if (expirationDateRow[4] == "Y" || expirationDateRow[5] == "Y")
                    {
                        // catching all certs with a expiration date less than today's date
                        if (MBDate.Date2Num(expirationDateRow[3]) < MBDate.Date2Num(MBDate.CurDte()))
                        {
                            // Reached only when Date2Num of the expiry is less than today's, so a
                            // certificate expiring today is not yet listed.
                            VendorCertificate vendorCertificate = new VendorCertificate(vendorNumber);
                            vendorCertificate.JobNumber = MBString.Str_Num_Val(expirationDateRow[1]);
                            vendorCertificate.Description = expirationDateRow[2];
                            vendorCertificate.ExpiresDate = expirationDateRow[3];
                            // Both flags come from the row, so one certificate can carry the
                            // warning and the stop-pay flag at once.
                            vendorCertificate.IsWarnIfExpired = (expirationDateRow[4] == "Y" ? true : false);
                            vendorCertificate.IsStopPayIfExpired = (expirationDateRow[5] == "Y" ? true : false);
                            applicableVendorCertificates.Add(vendorCertificate);
                        }
                    }
                }

                // Checked only when the query returned no rows. If the vendor has certificates on
                // some job, the flag is set when the ncrtck field of the actrec record whose
                // recnum is the job number reads as zero.
                if (jobNumber > 0 && vendorHasAtLeastOneCert == false)
                {
                    if (VendorHasJobSpecificCerts(connection, vendorNumber))
                    {
                        isJobMissingCertsForVendor = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "ncrtck", jobNumber.ToString(), "recnum"))
                            == 0;
                    }
                }
            }
            return applicableVendorCertificates;
        }

        /// <summary>
        /// True when the vendor has at least one certificate tied to any job, counted with
        /// Dbs_Qry_Cnt.
        /// </summary>
        public static bool VendorHasJobSpecificCerts(Connection connection, decimal vendorNumber)
        {
            string sql = "Select recnum from vndcrt where recnum = " + vendorNumber.ToString() + " and jobnum > 0";

            int count = MiddleMan.Dbs_Qry_Cnt(connection, sql, true, false);
            return (count > 0);
        }
        #endregion Public Static Methods
    }

    /// <summary>
    /// Members after Canada take 3, 4, 5 and so on in declaration order, so inserting or reordering
    /// members changes their numeric values.
    /// </summary>
    public enum ProductEdition
    {
        UnitedStates = 1,
        Canada = 2,
        // Other editions that screens compare with; GetProductEdition gives only UnitedStates or Canada.
        ACA, Accountant, Accounting, Accpac, Advanced, ApAc100, Australia, BCA, BCanada, BookKeeping,
        BuildingEdition, CAA, CAB, CAD, CAN_CORE, CBA, CS, CanadaResidential, CanadaSB, CanadaSalesTax,
        CanadaStandard, Chargemaster, Cheque, Chequewriter, Cloud, Command, Commercial, CommercialOrBond, Complete, Construction,
        ConstructionAccounting, Contractor, ContractorClassic, ContractorPM, Corporate, Developer, Dollars, ECI, ENTERPRISE, Eclipse,
        ElectronicReceipts, Enhanced, Enterprise, Essentials, FieldManagement, Foundation, Full, GeneralLedger, Global, GoldMine,
        GoldPlus, Government, Grading, GroupPlus, Industry, InternationalEdition, Lite, LiteContractor, Loaded, LocalEditionBanking,
        MBP, ManageProOnly, Manager, ManagerOnly, Manufacturing, Master, MasterBuilder, MasterBuilderLight, MasterBuilderPlus, MasterBuilderPro,
        MasterFormat, MasterFormatWithBridging, NonGovernmentWithAdvanced, NonPayroll, None, OFC, Office, OfflineBillPay, PM, PacificSoft,
        Payroll, PayrollTaxIncome, Preferred, Premier, Premiere, Premium, PremiumAccounting, PremiumConstruction, PremiumEdition, Pro,
        ProRun, ProSeries, ProVision, Professional, Progress, Proprietary, PsaOffline, QE, Quebec, QuotePro,
        S100Classic, SAC2006, SBE, SMB, Service, Services, Simple, Small, SmallBusiness, Small_Business_CA_Edition,
        Small_Business_US_Edition, SpecialCheck, Standard, StandardII, Timberline, Trade, Trial, UK, Up, UsaStandard,
        Website, cpContractorCanada, eMultiStateTax, pe100, pe500, preProduct, x50
    }
}
