// Stand-in for the Auth0 sign-in service and its SDK (Auth0.Core, Auth0.AuthenticationApi,
// Auth0.ManagementApi, Auth0.Owin), which can't be had. Plain: each tenant domain is an in-memory
// user store; a password sign-in hands out an opaque access token that names the user. Only the
// members Galritra.Core's Auth0Manager uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Auth0.AuthenticationApi.Models;
using Auth0.Core.Exceptions;
using Auth0.ManagementApi.Models;

namespace Auth0.Core.Exceptions
{
    public class ApiException : Exception
    {
        public ApiException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }
}

namespace Auth0.Core
{
    /// <summary>
    /// The users of one tenant domain, shared by the authentication and management clients.
    /// </summary>
    internal class Tenant
    {
        /// <summary>
        /// The users live only in this process's memory, keyed by the host of the base URI, and are
        /// lost when it ends. The Auth0 SDK reaches the tenant over HTTPS.
        /// </summary>
        private static readonly Dictionary<string, Tenant> _tenants = new Dictionary<string, Tenant>(StringComparer.OrdinalIgnoreCase);

        internal readonly List<User> Users = new List<User>();
        internal readonly Dictionary<string, string> Passwords = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();

        internal static Tenant For(Uri uri)
        {
            lock (_tenants)
            {
                Tenant tenant;
                if (!_tenants.TryGetValue(uri.Authority, out tenant))
                {
                    tenant = new Tenant();
                    _tenants[uri.Authority] = tenant;
                }
                return tenant;
            }
        }
    }
}

namespace Auth0.AuthenticationApi.Models
{
    public class ResourceOwnerTokenRequest
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class AccessTokenResponse
    {
        public string AccessToken { get; set; }
        public string IdToken { get; set; }
        public string TokenType { get; set; }
    }

    public class UserInfo
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string NickName { get; set; }
    }
}

namespace Auth0.AuthenticationApi
{
    public interface IAuthenticationApiClient
    {
        Task<AccessTokenResponse> GetTokenAsync(ResourceOwnerTokenRequest request);
        Task<UserInfo> GetUserInfoAsync(string accessToken);
    }

    public class AuthenticationApiClient : IAuthenticationApiClient
    {
        private readonly Core.Tenant _tenant;

        public AuthenticationApiClient(Uri baseUri)
        {
            _tenant = Core.Tenant.For(baseUri);
        }

        public Task<AccessTokenResponse> GetTokenAsync(ResourceOwnerTokenRequest request)
        {
            lock (_tenant)
            {
                var user = _tenant.Users.FirstOrDefault(u => string.Equals(u.Email, request.Username, StringComparison.OrdinalIgnoreCase));
                string password;
                if (user == null || !_tenant.Passwords.TryGetValue(user.UserId, out password) || password != request.Password)
                {
                    // The error is thrown by the call itself. The SDK's async method would return
                    // a faulted task that throws only when awaited.
                    throw new ApiException(403, "Wrong email or password.");
                }
                // The access token is a random GUID string, not a signed JWT, and it never expires
                // or is revoked here.
                string token = Guid.NewGuid().ToString("N");
                _tenant.Tokens[token] = user.UserId;
                return Task.FromResult(new AccessTokenResponse { AccessToken = token, IdToken = Guid.NewGuid().ToString("N"), TokenType = "Bearer" });
            }
        }

        public Task<UserInfo> GetUserInfoAsync(string accessToken)
        {
            lock (_tenant)
            {
                string userId;
                if (accessToken == null || !_tenant.Tokens.TryGetValue(accessToken, out userId))
                {
                    throw new ApiException(401, "Unauthorized");
                }
                var user = _tenant.Users.First(u => u.UserId == userId);
                return Task.FromResult(new UserInfo { UserId = user.UserId, Email = user.Email, FullName = user.FullName, NickName = user.NickName });
            }
        }
    }
}

namespace Auth0.ManagementApi.Models
{
    public class User
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string NickName { get; set; }
    }

    public class UserCreateRequest
    {
        public string Connection { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool VerifyEmail { get; set; }
    }

    public class UserUpdateRequest
    {
        public string ClientId { get; set; }
        public string Connection { get; set; }
        public string Password { get; set; }
        public bool? VerifyPassword { get; set; }
    }
}

namespace Auth0.ManagementApi
{
    public interface IManagementApiClient
    {
        UsersClient Users { get; }
    }

    public class ManagementApiClient : IManagementApiClient
    {
        public ManagementApiClient(string token, Uri baseUri)
        {
            Users = new UsersClient(Core.Tenant.For(baseUri));
        }

        public UsersClient Users { get; private set; }
    }

    public class UsersClient
    {
        private readonly Core.Tenant _tenant;

        internal UsersClient(Core.Tenant tenant)
        {
            _tenant = tenant;
        }

        public Task<User> CreateAsync(UserCreateRequest request)
        {
            lock (_tenant)
            {
                if (_tenant.Users.Any(u => string.Equals(u.Email, request.Email, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ApiException(409, "The user already exists.");
                }
                // Connection and VerifyEmail are ignored and the password is taken without any
                // strength rule. Auth0 applies the database connection's password policy and can
                // send a verification mail.
                var user = new User { UserId = "auth0|" + Guid.NewGuid().ToString("N"), Email = request.Email, NickName = request.Email.Split('@')[0] };
                _tenant.Users.Add(user);
                _tenant.Passwords[user.UserId] = request.Password;
                return Task.FromResult(user);
            }
        }

        public Task<User> UpdateAsync(string id, UserUpdateRequest request)
        {
            lock (_tenant)
            {
                var user = _tenant.Users.FirstOrDefault(u => u.UserId == id);
                if (user == null)
                {
                    throw new ApiException(404, "The user does not exist.");
                }
                // Only the password is applied here. ClientId, Connection and VerifyPassword are
                // ignored.
                if (request.Password != null)
                {
                    _tenant.Passwords[id] = request.Password;
                }
                return Task.FromResult(user);
            }
        }

        /// <summary>
        /// Only the search query (q) is used: email:"address".
        /// </summary>
        public Task<IList<User>> GetAllAsync(int? page, int? perPage, bool? includeTotals, string sort, string connection, string fields, bool? includeFields, string q)
        {
            lock (_tenant)
            {
                // Paging, sorting, fields and connection are ignored. Any q that is not exactly
                // email:"..." returns every user, where Auth0 would run it as a search query.
                Match match = Regex.Match(q ?? string.Empty, "^email:\"(.*)\"$");
                string email = match.Success ? match.Groups[1].Value.Replace("\\\"", "\"").Replace("\\\\", "\\") : null;
                IList<User> users = _tenant.Users.Where(u => email == null || string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)).ToList();
                return Task.FromResult(users);
            }
        }
    }
}
