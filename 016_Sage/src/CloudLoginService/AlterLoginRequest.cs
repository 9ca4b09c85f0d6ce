/*
 * Carries the fields for changing an existing login: its Id, email, first and last name and
 * administrator flag.
 */
namespace Sage.CloudLoginService
{
    public class AlterLoginRequest
    {
        public string Id { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public bool IsAdministrator { get; set; }
    }
}
