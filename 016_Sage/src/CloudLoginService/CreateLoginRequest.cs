/*
 * Holds the email, names and administrator flag for a new login; its strings start empty, not
 * null.
 */
namespace Sage.CloudLoginService
{
    public class CreateLoginRequest
    {
        public string Email { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public bool IsAdministrator { get; set; }
    }
}
