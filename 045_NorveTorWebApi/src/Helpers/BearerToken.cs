using Sage.ExtensionMethods;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace NorveTor.WebApi.Helpers
{
    // S2068 --> S2068 False positive for hard-coded password
#pragma warning disable S2068 // "password" detected here, make sure this is not a hard-coded credential.
    public static class BearerToken 
    {
        /// <summary>
        /// Returns the SHA-512 hash of the token's "sub" claim. A null or empty token, or one the
        /// JWT handler cannot read, yields an empty string.
        /// </summary>
        public static string GetHashedAuthId(string bearerToken)
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(bearerToken))
            {
                // The "Bearer " scheme prefix must be removed first, or the handler cannot read
                // the raw JWT.
                bearerToken = bearerToken.TrimStart("Bearer ");
                var tokenHandler = new JwtSecurityTokenHandler();

                if(tokenHandler.CanReadToken(bearerToken))
                {
                    result = tokenHandler.ReadJwtToken(bearerToken)?.Claims?.First(c => c.Type == "sub")?.Value;
                    result = result.Hash_SHA512(); // Because it's potentially personal information we will strive to keep it disguised in our logs even if we log the Auth ID.
                }
            }

            return result;
        }
    }
#pragma warning restore S2068 // "password" detected here, make sure this is not a hard-coded credential.
}
