// Stand-in for the QuasaBex backend: app config, live TV and radio catalogs, media objects and the streams they point at.
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace QuasaBex.Server
{
    public static partial class Backend
    {
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        private static void MapContent(WebApplication app)
        {
            app.MapGet("/v2/configuration/app", (HttpContext ctx) =>
            {
                var conf = Data["appConfig"].DeepClone();
                conf["forceUpgrade"] = Outdated(ctx);
                return Send(ctx, conf);
            });

            app.MapGet("/v2/catalog/{type}", (HttpContext ctx, string type) =>
            {
                if (Outdated(ctx))
                {
                    return Error(426, "upgrade_required", "Please update the app.");
                }
                var kind = type == "livetv" ? "live" : type == "radio" ? "radio" : null;
                if (kind == null)
                {
                    return Error(404, "not_found", $"There is no {type} catalog.");
                }
                var sections = Data[kind].AsArray().Select(s => Section(ctx, s, kind, s["items"].AsArray()));
                return Send(ctx, new JsonObject { ["sections"] = new JsonArray(sections.ToArray()) });
            });

            // related: the other items of the item's section; bundle: the whole section
            app.MapGet("/v2/catalog/{relation}/{contentId}", (HttpContext ctx, string relation, string contentId) =>
            {
                if (Outdated(ctx))
                {
                    return Error(426, "upgrade_required", "Please update the app.");
                }
                if ((relation != "related" && relation != "bundle") || !Playables.TryGetValue(contentId, out var p)
                    || (p.Kind != "live" && p.Kind != "radio"))
                {
                    return Error(404, "not_found", "Nothing found for this content.");
                }
                var section = Data[p.Kind].AsArray().First(s => s["items"].AsArray().Contains(p.Item));
                var items = section["items"].AsArray().Where(x => relation == "bundle" || x != p.Item);
                return Send(ctx, new JsonObject
                {
                    ["sections"] = new JsonArray(Section(ctx, section, p.Kind, items))
                });
            });

            app.MapGet("/v2/media/{contentId}", (HttpContext ctx, string contentId) => Media(ctx, contentId, false));
            app.MapGet("/v3/play/{contentId}", (HttpContext ctx, string contentId) => Media(ctx, contentId, true));
            app.MapGet("/media/{file}", (HttpContext ctx, string file) =>
                Stream(ctx, file.Substring(0, file.LastIndexOf('.') < 0 ? file.Length : file.LastIndexOf('.')), null));
            app.MapGet("/media/{contentId}/{segment}", (HttpContext ctx, string contentId, string segment) =>
                Stream(ctx, contentId, segment));
            app.MapGet("/img/{**path}", () => Results.Bytes(Png, "image/png"));
            app.MapGet("/ads/vast.xml", () => Results.Text("<VAST version=\"3.0\"></VAST>", "application/xml"));
        }

        private static JsonNode Section(HttpContext ctx, JsonNode section, string kind, System.Collections.Generic.IEnumerable<JsonNode> items)
        {
            return new JsonObject
            {
                ["title"] = (string)section["title"],
                ["ad"] = section["ad"]?.DeepClone(),
                ["items"] = new JsonArray(items.Select(x => (JsonNode)new JsonObject
                {
                    ["contentId"] = (string)x["contentId"],
                    ["title"] = (string)x["title"],
                    ["tagHighlight"] = (string)x["tagHighlight"],
                    ["thumbUrl"] = $"{BaseUrl(ctx)}/img/{x["logo"]}",
                    ["mediaType"] = kind == "radio" ? "LiveRadio" : "LiveVideo"
                }).ToArray())
            };
        }

        private static IResult Media(HttpContext ctx, string contentId, bool v3)
        {
            if (Outdated(ctx))
            {
                return Error(426, "upgrade_required", "Please update the app.");
            }
            if (!Playables.TryGetValue(contentId, out var p))
            {
                return Error(404, "not_found", "This content does not exist.");
            }

            var item = p.Item;
            var access = (string)item["access"] ?? "public";
            var account = ReadUser(ctx);
            if (access != "public" && account == null)
            {
                return Error(401, "unauthorized", "Sign in to watch this.");
            }
            if (access == "premium" && !IsSubscribed(account))
            {
                return Error(403, "premium_required", "This is premium content. Get premium to watch it.");
            }
            if ((bool?)item["unsupported"] == true)
            {
                return Error(422, "content_not_supported", "This content is not supported by this app.");
            }

            var exp = DateTimeOffset.UtcNow.AddHours(6).ToUnixTimeSeconds();
            var url = $"{BaseUrl(ctx)}/media/{contentId}.{(p.Kind == "radio" ? "mp3" : "m3u8")}?exp={exp}&sig={Sign($"{contentId}|{exp}")}";
            var monetize = (bool?)item["monetize"] == true;
            var body = new JsonObject
            {
                ["playerUserAgent"] = "QuasaBexPlayer/1.0",
                ["requestHeaders"] = item["headers"]?.DeepClone() ?? new JsonObject(),
                ["mediaUrl"] = url,
                ["castMediaUrl"] = url,
                ["castSupported"] = (bool?)item["noCast"] != true,
                ["mimeType"] = p.Kind == "radio" ? "audio/x-mpeg-3" : "application/vnd.apple.mpegurl",
                ["monetize"] = monetize
            };
            if (v3)
            {
                body["type"] = "play_media";
                body["contentId"] = contentId;
                body["exp"] = exp;
                body["adTag"] = monetize ? $"{BaseUrl(ctx)}/ads/vast.xml" : null;
                body["webUrl"] = $"https://www.quasabex.example/watch/{contentId}";
            }
            else
            {
                body["expiryMins"] = 30;
            }
            return Send(ctx, body);
        }

        private static IResult Stream(HttpContext ctx, string contentId, string segment)
        {
            if (!Playables.TryGetValue(contentId, out var p))
            {
                return Results.NotFound();
            }
            var item = p.Item;
            if (item["streamStatus"] != null)
            {
                return Results.StatusCode((int)item["streamStatus"]);
            }

            long.TryParse(ctx.Request.Query["exp"], out var exp);
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var headers = item["headers"]?.AsObject().ToArray() ?? Array.Empty<System.Collections.Generic.KeyValuePair<string, JsonNode>>();
            if (exp < now || ctx.Request.Query["sig"] != Sign($"{contentId}|{exp}")
                || headers.Any(h => ctx.Request.Headers[h.Key] != (string)h.Value))
            {
                return Results.StatusCode(403);
            }
            if (segment != null)
            {
                // four empty MPEG-TS packets
                var ts = new byte[188 * 4];
                for (var i = 0; i < 4; i++)
                {
                    ts[i * 188] = 0x47;
                    ts[i * 188 + 1] = 0x1F;
                    ts[i * 188 + 2] = 0xFF;
                }
                return Results.Bytes(ts, "video/mp2t");
            }
            if (p.Kind == "radio")
            {
                // one silent MPEG-1 layer III frame (128 kbit/s, 44.1 kHz)
                var mp3 = new byte[417];
                new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.CopyTo(mp3, 0);
                return Results.Bytes(mp3, "audio/mpeg");
            }

            var query = $"?exp={exp}&sig={ctx.Request.Query["sig"]}";
            var playlist = new StringBuilder("#EXTM3U\n#EXT-X-VERSION:3\n");
            if (p.Kind == "live")
            {
                var sequence = now / 6;
                playlist.Append($"#EXT-X-TARGETDURATION:6\n#EXT-X-MEDIA-SEQUENCE:{sequence}\n");
                for (var i = 0; i < 3; i++)
                {
                    playlist.Append($"#EXTINF:6.0,\n{contentId}/{sequence + i}.ts{query}\n");
                }
            }
            else
            {
                var runtime = (int?)item["runtime"] ?? 60;
                playlist.Append("#EXT-X-TARGETDURATION:60\n#EXT-X-PLAYLIST-TYPE:VOD\n");
                for (var i = 0; i * 60 < runtime; i++)
                {
                    playlist.Append($"#EXTINF:{Math.Min(60, runtime - i * 60)}.0,\n{contentId}/{i}.ts{query}\n");
                }
                playlist.Append("#EXT-X-ENDLIST\n");
            }
            return Results.Text(playlist.ToString(), "application/vnd.apple.mpegurl");
        }
    }
}
