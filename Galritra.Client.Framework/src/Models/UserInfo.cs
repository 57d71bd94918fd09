namespace Galritra.Client.Framework.Models
{
    /// <summary>
    /// The signed-in user as the portal's claims page returns it; the access token is a JWT.
    /// </summary>
    public class UserInfo
    {
        public string AccessToken { get; set; }
    }
}
