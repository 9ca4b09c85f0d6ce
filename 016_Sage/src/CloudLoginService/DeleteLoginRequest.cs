/*
 * Identifies a login to remove by its Id and email.
 */
namespace Sage.CloudLoginService
{
    public class DeleteLoginRequest
    {
        public string Id { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
    }
}
