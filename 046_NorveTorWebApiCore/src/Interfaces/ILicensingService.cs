/*
 * One synchronous licence check that takes no inputs and returns a bool.
 */
namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ILicensingService
    {
        bool IsLicensed();
    }
}
