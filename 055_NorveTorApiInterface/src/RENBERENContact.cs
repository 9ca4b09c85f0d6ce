/*
 * Describes one contact's name, title, phone, fax and email fields. Most string properties are
 * tagged with ApiStringValidation, which carries a display label and a numeric argument. The
 * read-only Memo property builds a stamp from ActContactId. Unlike the settings classes beside it,
 * the class has no serialization attributes.
 */
using System;

using NorveTor.ApiInterface.ValidationAttributes;

namespace NorveTor.ApiInterface
{
    public class RENBERENContact
    {
        private string _firstName;
        private string _lastName;
        private string _title;
        private string _phone;
        private string _extension;
        private string _fax;
        private string _email;
        private string _actContactId;

        private string _mobile;
        private string _otherPhone;
        private string _otherDescription;

        #region properties

        /// <summary>
        /// The first argument is the label ApiStringValidation uses for this field.
        /// OtherDescription below is the only string property without the attribute.
        /// </summary>
        [ApiStringValidation("First Name", 50)]
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        [ApiStringValidation("Last Name", 50)]
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        [ApiStringValidation("Title", 50)]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ApiStringValidation("Phone", 14)]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        [ApiStringValidation("Extension", 14)]
        public string Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        [ApiStringValidation("Fax", 14)]
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        [ApiStringValidation("Email Address", 75)]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        [ApiStringValidation("Mobile Phone", 14)]
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        [ApiStringValidation("Other Phone", 14)]
        public string OtherPhone
        {
            get { return _otherPhone; }
            set { _otherPhone = value; }
        }

        public string OtherDescription
        {
            get { return _otherDescription; }
            set { _otherDescription = value; }
        }

        /// <summary>
        /// Computed on every read and never stored. Two reads on different days return different
        /// dates.
        /// </summary>
        public string Memo
        {
            get { return GetMemoStamp(); }
        }

        /// <summary>
		/// Internal ACT identifier
		/// </summary>
		public string ActContactId
        {
            get { return _actContactId; }
            set { _actContactId = value; }
        }

        #endregion
        /// <summary>
        /// Formats a fixed banner containing the word "Contact", ActContactId and today's date in
        /// the current culture's short date pattern. A null ActContactId formats as an empty slot,
        /// giving "[ID=]".
        /// </summary>
        private string GetMemoStamp()
        {
            return string.Format("*** Created from ACT! {0} [ID={1}] {2} ***", "Contact", ActContactId, DateTime.Now.ToShortDateString());
        }
    }
}
