using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// The certification statement a time entry carries.
    /// </summary>
    public class CertificationModel
    {
        public short Number { get; set; }
        public string Text { get; set; }
        public bool HasNote { get; set; }
    }
}
