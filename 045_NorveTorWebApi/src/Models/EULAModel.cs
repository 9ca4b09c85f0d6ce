using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// The licence agreement text and its checksum.
    /// </summary>
    public class EULAModel
    {
        public string Checksum { get; set; }
        public string Contents { get; set; }
    }
}
