/*
 * Maps an Employee domain object to an EmployeeModel, copying Id, FirstName and LastName; a null
 * employee throws ArgumentNullException instead of producing a null model.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class EmployeeMapper
    {
        public static EmployeeModel ToModel(this Employee employee)
        {
            if (employee == null)
            {
                throw new ArgumentNullException("employee");
            }

            return new EmployeeModel
            {
                Id = employee.Id,
                FirstName = employee.FirstName,
                LastName = employee.LastName
            };
        }
    }
}
