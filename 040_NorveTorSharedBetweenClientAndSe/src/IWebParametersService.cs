/*
 * Declares an asynchronous way to obtain a Parameters object.
 */
using System.Threading.Tasks;

namespace NorveTor.SharedBetweenClientAndServer_v1
{
    public interface IWebParametersService
    {
        Task<Parameters> GetParametersAsync();
    }
}
