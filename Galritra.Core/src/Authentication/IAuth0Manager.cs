/*
 * Public contract for Auth0 access: configuration, OWIN sign-in setup, and async user operations
 * that return Auth0UserInfo.
 */
using System.Threading.Tasks;
using Owin;

namespace Galritra.Core.Authentication
{
    public interface IAuth0Manager
    {
        void StartUp(IAppBuilder app);
        /// <summary>
        /// The longer overload also enables management operations when a client secret and
        /// management token are given; the shorter one does not.
        /// </summary>
        void Configure(string domain, string clientId, string clientSecret, string managementToken, string connection);
        void Configure(string domain, string clientId, string connection);
        void ConfigureEmailClient(string server, int port, string username, string password);
        Task<bool> ResetPasswordAsync(string emailAddress);
        Task<Auth0UserInfo> GetUserByEmailAddressAsync(string emailAddress);
        Task<Auth0UserInfo> GetUserByTokenAsync(string token);
        Task UpdatePasswordAsync(string username, string oldPassword, string newPassword);
        Task<Auth0UserInfo> LoginAsync(string username, string password);
        Task<Auth0UserInfo> SignupAsync(string emailAddress, string password);
    }
}
