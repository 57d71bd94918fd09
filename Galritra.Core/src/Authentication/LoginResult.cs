/*
 * Token endpoint response shape, with properties named after its snake_case JSON fields such as
 * access_token and id_token, plus error fields.
 */
using System.Web;

namespace Galritra.Core.Authentication
{
    public class LoginResult
    {
        public LoginResult() { }
        public string Access_token { get; set; }
        public string Error { get; set; }
        public string Error_description { get; set; }
        public string Id_token { get; set; }
        public string Token_type { get; set; }
    }
}
