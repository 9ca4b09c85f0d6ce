/*
 * Keeps the data for a contact synchronisation pass in memory. Contact holds one contact's text
 * fields, an int row value and flags saying which fields to write and whether the contact is
 * skipped or already handled. ContactManager offers one lazily built shared instance. Its string
 * and bool dictionaries, all keyed by an int, carry per-field values and per-field update choices
 * for many entries at once, plus a cancel flag. Cancel replaces those dictionaries and drops the
 * shared reference, so the next DefInstance read builds a new manager. CopyCat wraps a single
 * string in a serializable object.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Plain data holder: each property reads and writes its own backing field with no checks, so
    /// null or empty strings are stored exactly as given.
    /// </summary>
    public class Contact
    {
        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        private string _fullName;
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        private string _jobTitle;
        public string JobTitle
        {
            get { return _jobTitle; }
            set { _jobTitle = value; }
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        private string _phone;
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        private string _phoneExt;
        public string PhoneExt
        {
            get { return _phoneExt; }
            set { _phoneExt = value; }
        }

        private string _phonePlusExt;
        public string PhonePlusExt
        {
            get { return _phonePlusExt; }
            set { _phonePlusExt = value; }
        }

        private string _othPhone;
        public string OtherPhone
        {
            get { return _othPhone; }
            set { _othPhone = value; }
        }

        private string _faxNumber;
        public string FaxNumber
        {
            get { return _faxNumber; }
            set { _faxNumber = value; }
        }

        private string _mobilePhone;
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set { _mobilePhone = value; }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _velnenixOutlookGUID;
        public string VELNENIXOutlookGUID
        {
            get { return _velnenixOutlookGUID; }
            set { _velnenixOutlookGUID = value; }
        }

        /// <summary>The same Outlook ID under its other root name (SMB = VELNENIX).</summary>
        public string SMBOutlookGUID
        {
            get { return _velnenixOutlookGUID; }
            set { _velnenixOutlookGUID = value; }
        }

        private string _customerID;
        public string CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        private string _companyName;
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        private string _businessAddress;
        public string BusinessAddress
        {
            get { return _businessAddress; }
            set { _businessAddress = value; }
        }

        private string _businessAddress2;
        public string BusinessAddress2
        {
            get { return _businessAddress2; }
            set { _businessAddress2 = value; }
        }
        private string _businessCity;
        public string BusinessCity
        {
            get { return _businessCity; }
            set { _businessCity = value; }
        }

        private string _businessState;
        public string BusinessState
        {
            get { return _businessState; }
            set { _businessState = value; }
        }

        private string _businessZip;
        public string BusinessZip
        {
            get { return _businessZip; }
            set { _businessZip = value; }
        }

        private string _contactGUID;
        public string ContactGUID
        {
            get { return _contactGUID; }
            set { _contactGUID = value; }
        }
        
        private string _companyDirectory;
        public string CompanyDirectory
        {
            get { return _companyDirectory; }
            set { _companyDirectory = value; }
        }

        /// <summary>
        /// Stays 0 until assigned, so a contact whose row was never set cannot be told apart from
        /// one at row 0.
        /// </summary>
        private int _gridRow;
        public int GridRow
        {
            get { return _gridRow; }
            set { _gridRow = value; }
        }

        /// <summary>
        /// Starts false, so a new contact counts as not yet processed until some caller marks it.
        /// </summary>
        private bool _IsProcessedForSync = false;
        public bool IsProcessedForSync
        {
            get { return _IsProcessedForSync; }
            set { _IsProcessedForSync = value; }
        }

        /// <summary>
        /// The Update flags are auto-properties that start false, so no field is marked for writing
        /// until a caller sets its flag.
        /// </summary>
        public bool UpdateFullName { get; set; }

        public bool UpdateJobTitle { get; set; }

        public bool UpdatePhone { get; set; }

        public bool UpdatePhoneExt { get; set; }

        public bool UpdateEmail { get; set; }

        public bool UpdateMobile { get; set; }

        public bool UpdateFax { get; set; }

        public bool UpdateOther { get; set; }

        /// <summary>
        /// Also false by default, so a newly built contact is not skipped.
        /// </summary>
        public bool SkipSync { get; set; }

        /// <summary>
        /// Has no default, so it stays null until assigned.
        /// </summary>
        public string UniqueContactSync { get; set; }

    }

    /// <summary>
    /// Contact manager with a shared default instance.
    /// </summary>
    public class ContactManager
    {
        /// <summary>
        /// Backing reference for DefInstance; it is null until the first read and is set back to
        /// null by Cancel.
        /// </summary>
        private static ContactManager defInstance;

        /// <summary>
        /// Builds the shared manager on the first read and returns that same object on every later
        /// read until Cancel clears the reference.
        /// </summary>
        public static ContactManager DefInstance
        {
            get
            {
                // Only the first read after start or after Cancel takes this branch. The
                // dictionaries are filled only here and in Cancel, so a manager made with the
                // implicit parameterless constructor has every dictionary null.
                if (defInstance == null)
                {
                    defInstance = new ContactManager();

                    // Each dictionary is created empty so callers can add or look up entries
                    // straight away without a null check.
                    defInstance.FullNameSync = new Dictionary<int, string>();
                    defInstance.JobTitleSync = new Dictionary<int, string>();
                    defInstance.PhoneSync = new Dictionary<int, string>();
                    defInstance.PhoneExtSync = new Dictionary<int, string>();
                    defInstance.EmailSync = new Dictionary<int, string>();
                    defInstance.MobileSync = new Dictionary<int, string>();
                    defInstance.FaxSync = new Dictionary<int, string>();
                    defInstance.OtherSync = new Dictionary<int, string>();

                    defInstance.OutlookIDSync = new Dictionary<int, string>();
                    defInstance.LineRefSync = new Dictionary<int, string>();
                    defInstance.CompanySync = new Dictionary<int, string>();

                    defInstance.Address1Sync = new Dictionary<int, string>();
                    defInstance.Address2Sync = new Dictionary<int, string>();
                    defInstance.CitySync = new Dictionary<int, string>();
                    defInstance.StateSync = new Dictionary<int, string>();
                    defInstance.ZipSync = new Dictionary<int, string>();

                    // These hold one flag per int key for each field. Reading a key that was never
                    // added through the indexer throws KeyNotFoundException, so readers need
                    // TryGetValue or ContainsKey unless the key is known to be present.
                    defInstance.UpdateFullName = new Dictionary<int, bool>();
                    defInstance.UpdateJobTitle = new Dictionary<int, bool>();
                    defInstance.UpdatePhone = new Dictionary<int, bool>();
                    defInstance.UpdatePhoneExt = new Dictionary<int, bool>();
                    defInstance.UpdateEmail = new Dictionary<int, bool>();
                    defInstance.UpdateMobile = new Dictionary<int, bool>();
                    defInstance.UpdateFax = new Dictionary<int, bool>();
                    defInstance.UpdateOther = new Dictionary<int, bool>();
                    defInstance.SkipSync = new Dictionary<int, bool>();

                    // A freshly built shared manager always starts with the cancel flag cleared.
                    defInstance.CancelSync = false;
                 }

                return defInstance;
            }
        }

        /// <summary>
        /// Resets the instance it is called on, then detaches the shared reference. A caller that
        /// kept the old object still sees it, now with empty dictionaries, while the next
        /// DefInstance read gets a separate new manager. Called on a manager that is not the shared
        /// one, it still drops the shared one.
        /// </summary>
        public void Cancel()
        {
            // New dictionaries replace the old ones instead of clearing them, so code holding a
            // reference to an old dictionary keeps its entries.
            FullNameSync = new Dictionary<int, string>();
            JobTitleSync = new Dictionary<int, string>();
            PhoneSync = new Dictionary<int, string>();
            PhoneExtSync = new Dictionary<int, string>();
            EmailSync = new Dictionary<int, string>();
            MobileSync = new Dictionary<int, string>();
            FaxSync = new Dictionary<int, string>();
            OtherSync = new Dictionary<int, string>();

            OutlookIDSync = new Dictionary<int, string>();
            LineRefSync = new Dictionary<int, string>();
            CompanySync = new Dictionary<int, string>();

            Address1Sync = new Dictionary<int, string>();
            Address2Sync = new Dictionary<int, string>();
            CitySync = new Dictionary<int, string>();
            StateSync = new Dictionary<int, string>();
            ZipSync = new Dictionary<int, string>();

            UpdateFullName = new Dictionary<int, bool>();
            UpdateJobTitle = new Dictionary<int, bool>();
            UpdatePhone = new Dictionary<int, bool>();
            UpdatePhoneExt = new Dictionary<int, bool>();
            UpdateEmail = new Dictionary<int, bool>();
            UpdateMobile = new Dictionary<int, bool>();
            UpdateFax = new Dictionary<int, bool>();
            UpdateOther = new Dictionary<int, bool>();
            SkipSync = new Dictionary<int, bool>();

            // Reset here as well, so after Cancel the old object reports no cancel request.
            CancelSync = false;

            // Clearing the shared reference makes the lazy branch in DefInstance run again on its
            // next read.
            defInstance = null;
        }

        /// <summary>
        /// Setters are public, so a caller can swap in or null out any dictionary. Within this
        /// class, only DefInstance and Cancel fill them all.
        /// </summary>
        public Dictionary<int, string> FullNameSync { get; set; }
        public Dictionary<int, string> JobTitleSync { get; set; }
        public Dictionary<int, string> PhoneSync { get; set; }
        public Dictionary<int, string> PhoneExtSync { get; set; }
        public Dictionary<int, string> EmailSync { get; set; }
        public Dictionary<int, string> MobileSync { get; set; }
        public Dictionary<int, string> FaxSync { get; set; }
        public Dictionary<int, string> OtherSync { get; set; }


        public Dictionary<int, string> OutlookIDSync { get; set; }
        public Dictionary<int, string> LineRefSync { get; set; }
        public Dictionary<int, string> CompanySync { get; set; }


        public Dictionary<int, string> Address1Sync { get; set; }
        public Dictionary<int, string> Address2Sync { get; set; }
        public Dictionary<int, string> CitySync { get; set; }
        public Dictionary<int, string> StateSync { get; set; }
        public Dictionary<int, string> ZipSync { get; set; }

        public Dictionary<int, bool> UpdateFullName { get; set; }
        public Dictionary<int, bool> UpdateJobTitle { get; set; }
        public Dictionary<int, bool> UpdatePhone { get; set; }
        public Dictionary<int, bool> UpdatePhoneExt { get; set; }
        public Dictionary<int, bool> UpdateEmail { get; set; }
        public Dictionary<int, bool> UpdateMobile { get; set; }
        public Dictionary<int, bool> UpdateFax { get; set; }
        public Dictionary<int, bool> UpdateOther { get; set; }

        public Dictionary<int, bool> SkipSync { get; set; }


        /// <summary>
        /// A plain flag that nothing in this class reads; DefInstance and Cancel both leave it
        /// false.
        /// </summary>
        public bool CancelSync { get; set; }

    }

    /// <summary>
    /// The attribute lets runtime serializers that honour it write out the clipValue field.
    /// </summary>
    [Serializable()]
    class CopyCat
    {
        /// <summary>
        /// The empty default is always overwritten by the constructor, which stores whatever it
        /// receives, null included.
        /// </summary>
        private string clipValue = string.Empty;

        public CopyCat(System.String clip)
        {
            clipValue = clip;
           
        }

        /// <summary>
        /// Read-only view of the stored text; nothing in the class changes it after construction.
        /// </summary>
        public string Clip
        {
            get { return clipValue; }
        }
    }
}
