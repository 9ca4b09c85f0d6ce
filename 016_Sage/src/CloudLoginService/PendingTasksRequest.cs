/*
 * Request payload carrying only an email address, empty by default.
 */
namespace Sage.CloudLoginService
{
    public class PendingTasksRequest
    {
        public string Email { get; set; } = string.Empty;
    }
}
