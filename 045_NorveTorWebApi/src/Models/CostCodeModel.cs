using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A cost code as the API gives it.
    /// </summary>
    public class CostCodeModel
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }
}
