using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// An employee as the API gives it.
    /// </summary>
    public class EmployeeModel
    {
        public ulong Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
