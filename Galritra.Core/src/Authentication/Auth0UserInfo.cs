/*
 * Holds the user fields the rest of the program reads from Auth0, built from either a management
 * API user or an authentication API profile. Name uses the full name when present and falls back
 * to the nickname; Token and IdToken are empty strings when the source supplies no token.
 */
using Auth0.ManagementApi.Models;

namespace Galritra.Core.Authentication
{
    public class Auth0UserInfo
    {
        internal Auth0UserInfo(User user)
        {
            Email = user.Email;
            Name = user.FullName ?? user.NickName;
            Token = string.Empty;
            UserId = user.UserId;
            IdToken = string.Empty;
        }

        /// <summary>
        /// Used for token lookups, where only the access token is known.
        /// </summary>
        internal Auth0UserInfo(Auth0.AuthenticationApi.Models.UserInfo userInfo, string token)
        {
            Email = userInfo.Email;
            Name = userInfo.FullName ?? userInfo.NickName;
            Token = token;
            UserId = userInfo.UserId;
            IdToken = string.Empty;
        }

        internal Auth0UserInfo(Auth0.AuthenticationApi.Models.UserInfo userInfo, string token, string idToken)
        {
            Email = userInfo.Email;
            Name = userInfo.FullName ?? userInfo.NickName;
            Token = token;
            UserId = userInfo.UserId;
            IdToken = idToken;
        }

        public string Email { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        public string UserId { get; set; }
        public string IdToken { get; set; }
    }
}
