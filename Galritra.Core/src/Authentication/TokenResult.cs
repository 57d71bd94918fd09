/*
 * Client-credentials token response deserialized by GetManagementToken; property names match the
 * JSON fields.
 */
namespace Galritra.Core.Authentication
{
    class TokenResult
    {
        public TokenResult() { }
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public string scope { get; set; }
        public string token_type { get; set; }
    }
}
