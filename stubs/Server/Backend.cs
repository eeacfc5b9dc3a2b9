// Stand-in for the QuasaBex backend: start-up, the state it keeps and the helpers every route uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace QuasaBex.Server
{
    public static partial class Backend
    {
        private static readonly object Gate = new object();
        private static readonly byte[] Key = RandomNumberGenerator.GetBytes(32);
        private static readonly JsonObject Data =
            JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
        private static readonly Dictionary<string, (JsonNode Item, string Kind)> Playables = IndexPlayables();
        private static readonly HashSet<string> Subscribed = new HashSet<string>();
        private static readonly Dictionary<string, List<(string MediaType, string Id)>> MyLists =
            new Dictionary<string, List<(string MediaType, string Id)>>();
        private static readonly Dictionary<string, decimal> Ratings = new Dictionary<string, decimal>();
        private static readonly Dictionary<string, (string Account, string ClientId, string Provider)> RefreshTokens =
            new Dictionary<string, (string Account, string ClientId, string Provider)>();

        /// <summary>Clients sending a lower X-App-Build must upgrade (426, forceUpgrade).</summary>
        public static int MinimumBuild { get; set; } = (int)Data["minimumBuild"];

        public static TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromMinutes((int)Data["accessTokenMinutes"]);

        /// <summary>False: JSON answers carry no ETag and no 304 (a server that keeps none). Only for a test's own in-process call.</summary>
        public static bool SendsETags { get; set; } = true;

        /// <summary>Makes an account subscribed (premium). Only for a test's own in-process call: no route leads here.</summary>
        public static void Subscribe(string account)
        {
            lock (Gate)
            {
                Subscribed.Add(account);
            }
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            MapIdentity(app);
            MapContent(app);
            MapTmdb(app);
            return app;
        }

        /// <summary>Starts in-process, e.g. on "http://127.0.0.1:0"; the bound address is in app.Urls.</summary>
        public static async Task<WebApplication> Start(string url)
        {
            var app = Build(new[] { "--urls", url });
            await app.StartAsync();
            return app;
        }

        private static bool IsSubscribed(string account)
        {
            lock (Gate)
            {
                return account != null && Subscribed.Contains(account);
            }
        }

        private static JsonNode FindAccount(string account)
        {
            return Data["accounts"].AsArray().FirstOrDefault(x => (string)x["account"] == account);
        }

        private static Dictionary<string, (JsonNode Item, string Kind)> IndexPlayables()
        {
            var index = new Dictionary<string, (JsonNode Item, string Kind)>();
            foreach (var kind in new[] { "live", "radio" })
            {
                foreach (var item in Data[kind].AsArray().SelectMany(s => s["items"].AsArray()))
                {
                    index[(string)item["contentId"]] = (item, kind);
                }
            }
            foreach (var movie in Data["movies"].AsArray())
            {
                index[(string)movie["contentId"]] = (movie, "movie");
            }
            foreach (var show in Data["tvShows"].AsArray())
            {
                foreach (var episode in show["seasons"].AsArray().SelectMany(s => s["episodes"].AsArray()))
                {
                    index[(string)episode["contentId"]] = (episode, "episode");
                }
            }
            return index;
        }

        /// <summary>Answers JSON with an ETag (a hash of the body), or 304 when If-None-Match names it; without either when SendsETags is off.</summary>
        private static IResult Send(HttpContext ctx, JsonNode body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
            if (!SendsETags)
            {
                return Results.Bytes(bytes, "application/json");
            }
            var etag = $"\"{Convert.ToHexString(SHA256.HashData(bytes), 0, 12).ToLowerInvariant()}\"";
            ctx.Response.Headers.ETag = etag;
            var ifNoneMatch = ctx.Request.Headers.IfNoneMatch.ToString().Split(',').Select(x => x.Trim());
            if (ifNoneMatch.Any(x => x == etag || x == "*"))
            {
                return Results.StatusCode(StatusCodes.Status304NotModified);
            }
            return Results.Bytes(bytes, "application/json");
        }

        private static IResult Error(int status, string code, string message)
        {
            return Results.Json(new { code, message }, statusCode: status);
        }

        private static string BaseUrl(HttpContext ctx)
        {
            return $"{ctx.Request.Scheme}://{ctx.Request.Host}";
        }

        private static bool Outdated(HttpContext ctx)
        {
            return int.TryParse(ctx.Request.Headers["X-App-Build"], out var build) && build < MinimumBuild;
        }

        private static JsonObject Copy(JsonNode node, params string[] keys)
        {
            var copy = new JsonObject();
            foreach (var key in keys.Where(k => node[k] != null))
            {
                copy[key] = node[key].DeepClone();
            }
            return copy;
        }

        private static string Hmac(string text)
        {
            return Convert.ToHexString(HMACSHA256.HashData(Key, Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string SortKey(JsonNode node)
        {
            if (node == null)
            {
                return "";
            }
            return node.GetValueKind() == JsonValueKind.Number
                ? node.GetValue<double>().ToString("000000000000.000", CultureInfo.InvariantCulture)
                : node.ToString();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Backend.Build(args).Run();
        }
    }
}
