using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A phase of a job as the API gives it.
    /// </summary>
    public class PhaseModel
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
    }
}
