using System;

namespace Sage.InProductMessaging
{
    /// <summary>
    /// One message shown in the carousel and the message center. Property names are the grid's
    /// DataPropertyName values.
    /// </summary>
    public class InProductMessage : IComparable<InProductMessage>
    {
        const string CRITICAL = "Critical";

        public int Id { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Category { get; set; }
        public string Severity { get; set; }
        public string URL { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool Read { get; set; }
        public bool Dismissed { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// The grid's check box column; it is not kept with the message.
        /// </summary>
        public bool Select { get; set; }

        public string Status
        {
            get { return Read ? "Read" : "Unread"; }
            set { Read = string.Compare(value, "Read", true) == 0; }
        }

        public bool IsCritical
        {
            get { return string.Compare(Severity, CRITICAL, true) == 0; }
        }

        /// <summary>
        /// Critical messages come first, then the newest by start date.
        /// </summary>
        public int CompareTo(InProductMessage other)
        {
            if (other == null) return -1;
            if (IsCritical != other.IsCritical) return IsCritical ? -1 : 1;
            return other.StartDate.CompareTo(StartDate);
        }
    }
}
