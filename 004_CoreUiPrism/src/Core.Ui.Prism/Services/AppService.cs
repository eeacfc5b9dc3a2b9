/*
 * Keeps app configuration and sign-in state. The remote configuration is cached in the repository
 * with an expiry and ETag. Provider tokens or refresh tokens are exchanged at the identity
 * endpoint. Profile and expiry claims are read from the stored access token. Each network call
 * first hands its device parameters, or null, to the shared HttpApiService via RequestParam,
 * because that service reads them while building the request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Exceptions;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Core.Domain.Repository;
using Core.Domain.Services;
using Xamarin.Essentials;

namespace Core.Ui.Prism.Services
{
    public class AppService : IAppService
    {
        private const string CatalogTypePrefKey = "pref_catalog_type";
        private readonly HttpApiService _svcApi;
        private readonly IAppConfRepository _repo;

        public AppService(HttpApiService svcApi, IAppConfRepository repo)
        {
            _svcApi = svcApi;
            _repo = repo;
        }

        public CatalogType CurrentCatalogType
        {
            // Stored as an int in preferences; until set, it falls back to the configuration's
            // HomeCatalog, which costs a repository read each time.
            get => (CatalogType)Preferences.Get(CatalogTypePrefKey, (int)GetAppConfig().HomeCatalog);
            set => Preferences.Set(CatalogTypePrefKey, (int)value);
        }

        public AppConfig GetAppConfig()
        {
            // Never null: with nothing stored, a new AppConfig with its default values is
            // returned.
            return _repo.Get() ?? new AppConfig();
        }

        public async Task<AppConfig> RefreshAppConfig(ApiRequestParameters deviceParameters)
        {
            var conf = _repo.Get();
            // Example: CreatedAt 10:00 with ExpiryMins 30 is reused without a request until 10:30
            // local time.
            if (conf != null && conf.CreatedAt.AddMinutes(conf.ExpiryMins) > DateTime.Now)
            {
                return conf;
            }

            _svcApi.RequestParam(deviceParameters);
            // A conditional GET is sent only when a stored configuration exists; its ETag, if any,
            // goes in If-None-Match.
            var resp = await _svcApi.Get(
                (conf ?? new AppConfig()).GetAbsoluteApiUrl("/configuration/app"),
                conf != null,
                conf?.ETag);
            // A 304 only renews CreatedAt, restarting the expiry window; with nothing stored, a
            // 304 falls through and EnsureSuccessStatusCode throws.
            if (resp.StatusCode == HttpStatusCode.NotModified && conf != null)
            {
                conf.CreatedAt = DateTime.Now;
                _repo.SaveUpdate(conf);
                return conf;
            }
            resp.EnsureSuccessStatusCode();
            var stream = await resp.Content.ReadAsStreamAsync();
            var fresh = await JsonSerializer.DeserializeAsync<AppConfig>(stream,
              new JsonSerializerOptions
              {
                  PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                  Converters = { new JsonStringEnumConverter() }
              });
            fresh.ETag = resp.Headers.ETag?.ToString();
            fresh.CreatedAt = DateTime.Now;
            _repo.SaveUpdate(fresh);
            return fresh;
        }

        public async Task<SigninResult> SignIn(ApiRequestParameters deviceParameters, Loginprovider provider,
            string authToken, string clientId = null)
        {
            var form = new Dictionary<string, string>
            {
                { "grant_type", "external" },
                { "provider", provider.ToString().ToLowerInvariant() },
                { "external_token", authToken },
                { "client_id", clientId ?? AppConstants.AndroidAppClientId }
            };
            // app_token is sent only with device parameters, and the same object supplies the X-
            // headers below, so hash inputs and headers match.
            if (deviceParameters != null)
            {
                form.Add("app_token", GenerateAppToken(deviceParameters));
            }

            _svcApi.RequestParam(deviceParameters);
            var resp = await _svcApi.Post(GetAppConfig().GetAbsoluteIdentityUrl("/connect/token"),
                new FormUrlEncodedContent(form));
            if (!resp.IsSuccessStatusCode)
            {
                throw new LoginFailedException(await ReadError(resp));
            }

            return await ReadTokens(resp);
        }

        public Task SaveAccessToken(string accessToken)
        {
            _repo.SaveUpdate(new KeyValEntity { Key = AppConstants.AccessTokenDbKey, Value = accessToken });
            return Task.CompletedTask;
        }

        public Profile GetProfile()
        {
            var claims = ReadClaims();
            if (claims == null)
            {
                return null;
            }

            var claim = claims.Value;
            // IsSubscribed is true only when the subscription claim is exactly "active".
            return new Profile
            {
                SubjectId = claim.GetString("sub"),
                Name = claim.GetString("name"),
                IsSubscribed = claim.GetString("subscription") == "active",
                Provider = claim.GetString("idp")
            };
        }

        public bool HasAccessTokenExpired()
        {
            var claims = ReadClaims();
            // A missing token, a token without three dot-separated parts, or no exp claim all
            // count as expired.
            if (claims == null || !claims.Value.TryGetProperty("exp", out var exp))
            {
                return true;
            }

            // exp is read as Unix seconds and compared in UTC, so an exp equal to now already
            // counts as expired.
            return DateTimeOffset.FromUnixTimeSeconds(exp.GetInt64()) <= DateTimeOffset.UtcNow;
        }

        public bool IsPremiumUser()
        {
            return GetProfile()?.IsSubscribed ?? false;
        }

        public string GetAccessToken()
        {
            return _repo.Get(AppConstants.AccessTokenDbKey)?.Value;
        }

        public async Task<SigninResult> RefreshToken(string clientId, string refreshToken)
        {
            // With null parameters the request has no Authorization or device headers, and they
            // stay cleared for later calls until set again.
            _svcApi.RequestParam(null);
            var resp = await _svcApi.Post(GetAppConfig().GetAbsoluteIdentityUrl("/connect/token"),
                new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", refreshToken },
                    { "client_id", clientId }
                }));
            if (!resp.IsSuccessStatusCode)
            {
                throw new RefreshTokenException(await ReadError(resp));
            }

            var result = await ReadTokens(resp);
            // Only the new access token is persisted; the refresh token is just returned.
            await SaveAccessToken(result.AccessToken);
            return result;
        }

        public string GenerateAppToken(ApiRequestParameters requestParams)
        {
            // The four values are joined with '|' in the same order and formatting as the
            // X-Platform, X-Device-Id, X-App-Build and X-Timestamp headers.
            var data = $"{requestParams.Platform}|{requestParams.DeviceId}|{requestParams.AppVersioncode}|{requestParams.TimeStamp}";
            using (var sha = SHA256.Create())
            {
                // Base64url without padding: the 32-byte hash gives 44 Base64 characters ending in
                // one '=', trimmed to 43, with '+' and '/' swapped for '-' and '_'.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(data)))
                    .TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        private JsonElement? ReadClaims()
        {
            // Treats the stored token as a three-part JWT and decodes only the middle, payload
            // segment.
            var parts = GetAccessToken()?.Split('.');
            if (parts == null || parts.Length != 3)
            {
                return null;
            }

            // Undoes base64url: '+' and '/' are restored and padding reaches a multiple of 4. For
            // example, a 10-character payload gets (4 - 2) % 4 = 2 '=' and a 12-character one gets
            // none.
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            using (var json = JsonDocument.Parse(Convert.FromBase64String(payload)))
            {
                // Cloned because the element would be unusable once the JsonDocument is disposed.
                return json.RootElement.Clone();
            }
        }

        private static async Task<SigninResult> ReadTokens(HttpResponseMessage resp)
        {
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            return new SigninResult
            {
                AccessToken = json.RootElement.GetString("access_token"),
                RefreshToken = json.RootElement.GetString("refresh_token")
            };
        }

        private static async Task<string> ReadError(HttpResponseMessage resp)
        {
            try
            {
                using var json = JsonDocument.Parse(await resp.Content.ReadAsStringAsync());
                // Prefers error_description, then error; a body that is not JSON falls back to the
                // HTTP reason phrase.
                return json.RootElement.GetString("error_description") ?? json.RootElement.GetString("error");
            }
            catch (JsonException)
            {
                return resp.ReasonPhrase;
            }
        }
    }
}
