/*
 * Declares asynchronous get, post, put and delete calls addressed by route, each returning its
 * outcome as a Result.
 */
using System.Threading.Tasks;

namespace NorveTor.SharedBetweenClientAndServer_v1
{
    public interface IWebAPI
    {
        Task<Result<T>> GetAsync<T>(string route);
        Task<Result<T>> PostAsync<T>(string route, T item);
        Task<Result<T>> PutAsync<T>(string route, T item);

        /// <summary>
        /// The response type RT may differ from the sent item type T.
        /// </summary>
        Task<Result<RT>> PutAsync<RT, T>(string route, T item);

        Task<Result<bool>> DeleteAsync(string route);
    }
}
