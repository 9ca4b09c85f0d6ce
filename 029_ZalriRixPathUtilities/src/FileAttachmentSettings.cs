/*
 * Holds per-module permissions for copying and linking attached files, stored as
 * AdvancedFileAttachmentSettings.xml in a File Attachment Settings folder under
 * PathHelper.ProductShareName. GetFileAttachmentSettings creates that folder if needed and either
 * deserializes the file or saves and returns defaults that allow everything.
 * SaveFileAttachmentSettings clears the read-only attribute, rewrites the file and sets the
 * attribute again. IsAllowedToCopyOrLinkFiles reads the settings fresh on each call, maps an owner
 * table name onto one module and applies a cloud override to linking.
 */
using System;
using Cloud = Sage.Cloud;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZalriRix.PathUtilities
{
    public class FileAttachmentSettings
    {
        /// <summary>
        /// Each module starts with copy and link allowed. When a file is read, a module element
        /// that is missing keeps these true values, but a module element that is present without
        /// AllowCopy or AllowLink gets false there, because XmlSerializer builds a fresh
        /// FileAttachmentSetting for it.
        /// </summary>
        public FileAttachmentSetting GeneralLedger = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Jobs = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Clients = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Vendors = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Employees = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting PayrollManagement = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting ProjectManagement = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Equipment = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Estimating = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Scheduling = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };
        public FileAttachmentSetting Inventory = new FileAttachmentSetting() { AllowCopy = true, AllowLink = true };

        // Functions
        public FileAttachmentSettings()
        {
        }

        /// <summary>
        /// Same one-line-then-reformat approach: the default namespace declarations are removed, a
        /// line break plus four spaces goes between every pair of adjacent tags, and the root tags
        /// move back to the left margin. Nested elements such as AllowCopy therefore end up at the
        /// same four-space indent as their module element.
        /// </summary>
        private static string Serialize(FileAttachmentSettings value)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(FileAttachmentSettings));
            using (StringWriter swriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(swriter))
                {
                    xSerializer.Serialize(writer, value);
                    string s = swriter.ToString();
                    // Remove unneeded xmlns references
                    s = s.Replace("<FileAttachmentSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<FileAttachmentSettings>");
                    // Insert line breaks and indent the opening element of each child element.
                    s = s.Replace("><", ">\r\n    <");
                    // Dedent the root opening
                    s = s.Replace("\r\n    <FileAttachmentSettings>", "\r\n<FileAttachmentSettings>");
                    // Dedent the end element
                    s = s.Replace("\r\n    </FileAttachmentSettings>", "\r\n</FileAttachmentSettings>");
                    return s;
                }
            }
        }

        private static FileAttachmentSettings Deserialize(string s)
        {
            XmlSerializer xSerializer = new XmlSerializer(typeof(FileAttachmentSettings));
            using (StringReader sr = new StringReader(s))
            {
                return (FileAttachmentSettings)xSerializer.Deserialize(sr);
            }
        }

        /// <summary>
        /// Creating the folder here lets the first call on a fresh share save the defaults instead
        /// of failing on a missing directory.
        /// </summary>
        public static FileAttachmentSettings GetFileAttachmentSettings()
        {
            string fullname = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProductShareName, "File Attachment Settings");
            if (!Directory.Exists(fullname))
            {
                Directory.CreateDirectory(fullname);
            }

            fullname = Path.Combine(fullname, "AdvancedFileAttachmentSettings.xml");            
            if (File.Exists(fullname))
            {                
                string s = File.ReadAllText(fullname);
                return Deserialize(s);
            }
            // With no file yet, the defaults are written, which also marks the new file read-only.
            FileAttachmentSettings settings = new FileAttachmentSettings();
            SaveFileAttachmentSettings(settings);
            return settings;
        }

        /// <summary>
        /// The read-only flag left by a previous save is cleared before File.WriteAllText and set
        /// again afterward, so the stored file stays read-only between saves.
        /// </summary>
        public static void SaveFileAttachmentSettings(FileAttachmentSettings settings)
        {
            string fullname = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProductShareName, "File Attachment Settings");
            if (!Directory.Exists(fullname))
            {
                Directory.CreateDirectory(fullname);
            }

            fullname = Path.Combine(fullname, "AdvancedFileAttachmentSettings.xml");
            if (File.Exists(fullname))
            {// Windows doesn't let you delete or overwrite a read-only File
                File.SetAttributes(fullname, FileAttributes.Normal);
            }            
            string xml = FileAttachmentSettings.Serialize(settings);
            File.WriteAllText(fullname, xml);
            // The file is left read-only after every save; any later writer must clear the
            // attribute first, as the check above does.
            File.SetAttributes(fullname, FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Each call goes back to disk through GetFileAttachmentSettings, so a saved change applies
        /// to the next check, and on first use the call also creates the folder and default file.
        /// Matching on ownerTableName is exact and case-sensitive: "PO Receipt" takes the Vendors
        /// setting, "Budgets" the ProjectManagement one, and an unknown name or different casing
        /// such as "job" falls to the default that allows both.
        /// </summary>
        public static void IsAllowedToCopyOrLinkFiles(string ownerTableName, out bool isAllowedToCopyFile, out bool isAllowedToLinkFile)
        {
            FileAttachmentSettings settings = GetFileAttachmentSettings();

            switch (ownerTableName)
            {
                case "Ledger Transactions":
                case "Recurring Transactions":
                    isAllowedToCopyFile = settings.GeneralLedger.AllowCopy;
                    isAllowedToLinkFile = settings.GeneralLedger.AllowLink;
                    break;
                case "Job":
                case "AR Invoices":
                case "Progress Billings":
                case "Loan Draws":
                case "Unitary Billings":
                case "Recurring Receivable Invoices":
                    isAllowedToCopyFile = settings.Jobs.AllowCopy;
                    isAllowedToLinkFile = settings.Jobs.AllowLink;
                    break;
                case "Service Invoices":
                case "Client":
                    isAllowedToCopyFile = settings.Clients.AllowCopy;
                    isAllowedToLinkFile = settings.Clients.AllowLink;
                    break;
                case "AP Invoices":
                case "PO Receipt":
                case "Vendor":
                case "Recurring Payable Invoices":
                case "Recurring Credit Card":
                    isAllowedToCopyFile = settings.Vendors.AllowCopy;
                    isAllowedToLinkFile = settings.Vendors.AllowLink;
                    break;
                case "Employees":
                case "Payroll Records":
                    isAllowedToCopyFile = settings.Employees.AllowCopy;
                    isAllowedToLinkFile = settings.Employees.AllowLink;
                    break;
                case "Payroll Calculations":
                    isAllowedToCopyFile = settings.PayrollManagement.AllowCopy;
                    isAllowedToLinkFile = settings.PayrollManagement.AllowLink;
                    break;
                case "Punch Lists":
                case "Submittals":
                case "Unitary Proposal":
                case "Proposals":
                case "Purchase Orders":
                case "Request for Proposal":
                case "Budgets":
                case "Change Orders":
                case "Field Reports":
                case "Subcontracts":
                case "Transmittals":
                case "Plan Records":
                case "Request for Information":
                case "Correspondence":
                    isAllowedToCopyFile = settings.ProjectManagement.AllowCopy;
                    isAllowedToLinkFile = settings.ProjectManagement.AllowLink;
                    break;
                case "Equipment":
                    isAllowedToCopyFile = settings.Equipment.AllowCopy;
                    isAllowedToLinkFile = settings.Equipment.AllowLink;
                    break;
                case "Part":
                case "Assembly":
                case "Takeoffs":
                    isAllowedToCopyFile = settings.Estimating.AllowCopy;
                    isAllowedToLinkFile = settings.Estimating.AllowLink;
                    break;
                case "Schedules":
                    isAllowedToCopyFile = settings.Scheduling.AllowCopy;
                    isAllowedToLinkFile = settings.Scheduling.AllowLink;
                    break;
                case "Inventory Allocations":
                    isAllowedToCopyFile = settings.Inventory.AllowCopy;
                    isAllowedToLinkFile = settings.Inventory.AllowLink;
                    break;
                // Table names not listed above are not restricted by the stored settings.
                default:
                    isAllowedToCopyFile = true;
                    isAllowedToLinkFile = true;
                    break;
            }

            // In the cloud environment linking is refused for every table, even when the stored
            // setting or the default allows it; copying is left as decided above.
            if (Cloud.IsSageCloud())
            {
                isAllowedToLinkFile = false;
            }
        }
    }

    /// <summary>
    /// A module's pair of flags. A new instance has both set to false, so the true defaults come
    /// only from the initializers in FileAttachmentSettings.
    /// </summary>
    public class FileAttachmentSetting
    {
        public bool AllowCopy { get; set; }
        public bool AllowLink { get; set; }
    }
}
