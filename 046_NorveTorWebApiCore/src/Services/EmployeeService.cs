/*
 * Binds the generic ServiceBase operations to Employee through its repository, and adds no members
 * of its own.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Core.Services
{
    public class EmployeeService : ServiceBase<Employee>, IEmployeeService
    {
        public EmployeeService(IEmployeeRepository employeeRepository, 
                               IConfiguration configuration) 
            : base(employeeRepository, configuration)
        {
        }
    }
}
