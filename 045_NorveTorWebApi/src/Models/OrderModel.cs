using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// An order of a field report as the API gives it.
    /// </summary>
    public class OrderModel
    {
        public string OrderNumber { get; set; }
        public string Description { get; set; }
        public string OrderType { get; set; }
        public string UserDefined { get; set; }
        public string Notes { get; set; }
        public long RecordNumber { get; set; }
    }
}
