/*
 * Contract for app-level services: loading and refreshing the AppConfig, signing in through a
 * Loginprovider, refreshing and saving tokens, reading the Profile and premium status, and
 * tracking which catalog type is current. Most calls that reach outside the process are
 * asynchronous, while the accessors for the token, profile and config are synchronous.
 */
using System.Text.Json;
using System.Threading.Tasks;
using Core.Domain.Models;

namespace Core.Domain
{
    public interface IAppService
    {
        CatalogType CurrentCatalogType { get; set; }
        AppConfig GetAppConfig();
        Task<AppConfig> RefreshAppConfig(ApiRequestParameters deviceParameters);
        /// <summary>
        /// clientId is optional and defaults to null.
        /// </summary>
        Task<SigninResult> SignIn(ApiRequestParameters deviceParameters, Loginprovider provider, string authToken,
            string clientId = null);
        Task SaveAccessToken(string accessToken);
        Profile GetProfile();
        bool HasAccessTokenExpired();
        bool IsPremiumUser();
        string GetAccessToken();
        Task<SigninResult> RefreshToken(string clientId, string refreshToken);
        string GenerateAppToken(ApiRequestParameters requestParams);
    }
}
