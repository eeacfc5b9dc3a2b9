// Stand-in for the QuasaBex backend: the identity server (sign-in with a provider token, refresh, profile, JWTs).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace QuasaBex.Server
{
    public static partial class Backend
    {
        private static void MapIdentity(WebApplication app)
        {
            app.MapPost("/connect/token", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var clientId = (string)form["client_id"];
                if (string.IsNullOrEmpty(clientId))
                {
                    return OAuthError(400, "invalid_client", "client_id is missing.");
                }

                string account;
                string provider;
                if (form["grant_type"] == "external")
                {
                    provider = ((string)form["provider"] ?? "").ToLowerInvariant();
                    var appToken = (string)form["app_token"];
                    if (!string.IsNullOrEmpty(appToken) && appToken != AppToken(ctx.Request))
                    {
                        return OAuthError(400, "invalid_request", "The app token does not match this device.");
                    }

                    // the provider token the sign-in stand-in hands out: "<provider>:<account>"
                    var parts = ((string)form["external_token"] ?? "").Split(':', 2);
                    var known = parts.Length == 2 && parts[0].ToLowerInvariant() == provider
                        && FindAccount(parts[1])?["providers"].AsArray().Any(p => (string)p == provider) == true;
                    if (!known)
                    {
                        return OAuthError(401, "invalid_grant", "No account is linked to this sign-in.");
                    }
                    account = parts[1];
                }
                else if (form["grant_type"] == "refresh_token")
                {
                    lock (Gate)
                    {
                        var token = (string)form["refresh_token"] ?? "";
                        if (!RefreshTokens.TryGetValue(token, out var issued) || issued.ClientId != clientId)
                        {
                            return OAuthError(400, "invalid_grant", "The refresh token is unknown or revoked.");
                        }
                        RefreshTokens.Remove(token);
                        (account, provider) = (issued.Account, issued.Provider);
                    }
                }
                else
                {
                    return OAuthError(400, "unsupported_grant_type", "Use external or refresh_token.");
                }

                return Results.Json(IssueTokens(account, provider, clientId));
            });

            app.MapGet("/profile/my", (HttpContext ctx) =>
            {
                var account = ReadUser(ctx);
                if (account == null)
                {
                    return Error(401, "unauthorized", "Sign in first.");
                }

                var user = FindAccount(account);
                var subscribed = IsSubscribed(account);
                return Send(ctx, new JsonObject
                {
                    ["id"] = account,
                    ["email"] = (string)user["email"],
                    ["emailVerified"] = true,
                    ["subscription"] = new JsonObject
                    {
                        ["isEnabled"] = subscribed,
                        ["isActive"] = subscribed,
                        ["subscriptionId"] = subscribed ? $"sub-{account}" : null,
                        ["status"] = subscribed ? "active" : "none"
                    },
                    ["emailAuthHash"] = Hmac((string)user["email"]),
                    ["externalIdAuthHash"] = Hmac(account)
                });
            });
        }

        private static object IssueTokens(string account, string provider, string clientId)
        {
            var user = FindAccount(account);
            var now = DateTimeOffset.UtcNow;
            var claims = new JsonObject
            {
                ["iss"] = "quasabex-backend",
                ["sub"] = account,
                ["name"] = (string)user["name"],
                ["idp"] = provider,
                ["subscription"] = IsSubscribed(account) ? "active" : "none",
                ["iat"] = now.ToUnixTimeSeconds(),
                ["exp"] = (now + AccessTokenLifetime).ToUnixTimeSeconds()
            };
            var header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var unsigned = $"{header}.{Base64Url(Encoding.UTF8.GetBytes(claims.ToJsonString()))}";
            var refreshToken = Base64Url(RandomNumberGenerator.GetBytes(32));
            lock (Gate)
            {
                RefreshTokens[refreshToken] = (account, clientId, provider);
            }

            return new
            {
                access_token = $"{unsigned}.{Sign(unsigned)}",
                refresh_token = refreshToken,
                token_type = "Bearer",
                expires_in = (int)AccessTokenLifetime.TotalSeconds
            };
        }

        /// <summary>The account of a valid, unexpired Bearer JWT, else null.</summary>
        private static string ReadUser(HttpContext ctx)
        {
            var auth = ctx.Request.Headers.Authorization.ToString();
            var parts = auth.StartsWith("Bearer ") ? auth.Substring(7).Split('.') : Array.Empty<string>();
            if (parts.Length != 3 || !CryptographicOperations.FixedTimeEquals(
                    Encoding.ASCII.GetBytes(Sign($"{parts[0]}.{parts[1]}")), Encoding.ASCII.GetBytes(parts[2])))
            {
                return null;
            }

            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            var claims = JsonNode.Parse(Convert.FromBase64String(payload));
            var account = (string)claims["sub"];
            return (long)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds() && FindAccount(account) != null
                ? account : null;
        }

        private static string Sign(string text)
        {
            return Base64Url(HMACSHA256.HashData(Key, Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>What the app's AppService.GenerateAppToken makes of the device headers it sends.</summary>
        private static string AppToken(HttpRequest req)
        {
            var data = $"{req.Headers["X-Platform"]}|{req.Headers["X-Device-Id"]}|{req.Headers["X-App-Build"]}|{req.Headers["X-Timestamp"]}";
            return Base64Url(SHA256.HashData(Encoding.UTF8.GetBytes(data)));
        }

        private static IResult OAuthError(int status, string error, string description)
        {
            return Results.Json(new { error, error_description = description }, statusCode: status);
        }
    }
}
