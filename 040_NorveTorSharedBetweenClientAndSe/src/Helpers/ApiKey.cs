/*
 * Issues API keys and checks them against one fixed string; IsValid accepts only an exact,
 * case-sensitive match.
 */
namespace NorveTor.SharedBetweenClientAndServer_v1.Helpers
{
    public static class ApiKey
    {
        public static string Generate()
        {
            return "API_KEY_PLACEHOLDER";
        }

        public static bool IsValid(string key) 
        {
            return key == "API_KEY_PLACEHOLDER";
        }
    }
}
