using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A piece of equipment as the API gives it.
    /// </summary>
    public class EquipmentModel
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
    }
}
