using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// The company's terms for the mobile app and when they last changed.
    /// </summary>
    public class LegaleseModel
    {
        public DateTime? LastModification { get; set; }
        public string Contents { get; set; }
    }
}
