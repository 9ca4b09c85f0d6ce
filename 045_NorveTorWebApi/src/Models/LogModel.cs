using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A log entry sent by a client: when (file time), its type and its text.
    /// </summary>
    public class LogModel
    {
        public long When { get; set; }
        public string Type { get; set; }
        public string Data { get; set; }
    }
}
