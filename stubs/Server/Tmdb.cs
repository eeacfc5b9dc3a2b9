// Stand-in for the QuasaBex backend: the /v3 on-demand API (discover, details, credits, seasons, lists, ratings, catch-up).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace QuasaBex.Server
{
    public static partial class Backend
    {
        private static readonly string[] TvKeys =
            { "id", "originalName", "overview", "posterPath", "backdropPath", "firstAirDate", "publishDate", "type", "genres" };
        private static readonly string[] MovieKeys =
            { "id", "originalTitle", "overview", "posterPath", "backdropPath", "releaseDate", "publishDate", "genres" };

        private static void MapTmdb(WebApplication app)
        {
            app.MapGet("/v3/configuration/app", (HttpContext ctx) =>
            {
                var conf = Data["appSettings"].DeepClone();
                conf["forceUpgrade"] = Outdated(ctx);
                return Send(ctx, conf);
            });

            app.MapGet("/v3/discover/{kind}", (HttpContext ctx, string kind) =>
            {
                if (kind != "tv" && kind != "movie")
                {
                    return Error(404, "not_found", $"Nothing to discover as {kind}.");
                }
                var items = All(kind).Select(x => Summary(x, kind)).ToList();
                var sortBy = ((string)ctx.Request.Query["sortBy"] ?? "").Split('_');
                if (sortBy[0].Length > 0)
                {
                    var field = char.ToLowerInvariant(sortBy[0][0]) + sortBy[0].Substring(1);
                    var sorted = sortBy.Length > 1 && sortBy[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                        ? items.OrderByDescending(x => SortKey(x[field]), StringComparer.Ordinal)
                        : items.OrderBy(x => SortKey(x[field]), StringComparer.Ordinal);
                    items = sorted.ThenBy(x => (string)x["id"], StringComparer.Ordinal).ToList();
                }
                var page = Math.Max(1, QueryInt(ctx, "page", 1));
                var maxResults = Math.Clamp(QueryInt(ctx, "maxResults", 4), 1, 50);
                return Send(ctx, new JsonObject
                {
                    ["page"] = page,
                    ["totalPages"] = (items.Count + maxResults - 1) / maxResults,
                    ["totalResults"] = items.Count,
                    ["results"] = new JsonArray(items.Skip((page - 1) * maxResults).Take(maxResults).ToArray())
                });
            });

            foreach (var kind in new[] { "tv", "movie" })
            {
                app.MapGet($"/v3/{kind}/{{id}}", (HttpContext ctx, string id) =>
                {
                    var show = Find(kind, id);
                    if (show == null)
                    {
                        return Error(404, "not_found", "No such title.");
                    }
                    var detail = Summary(show, kind).AsObject();
                    var seasons = show["seasons"]?.AsArray();
                    detail["contentId"] = (string)show["contentId"]
                        ?? (string)seasons?.SelectMany(s => s["episodes"].AsArray()).FirstOrDefault()?["contentId"];
                    if (show["runtime"] != null)
                    {
                        detail["runtime"] = (int)show["runtime"];
                    }
                    if (seasons != null)
                    {
                        detail["noOfSeasons"] = seasons.Count;
                        detail["createdBy"] = show["createdBy"]?.DeepClone() ?? new JsonArray();
                    }
                    lock (Gate)
                    {
                        var votes = Ratings.Where(r => r.Key.EndsWith($"|{kind}|{id}")).Select(r => r.Value).ToArray();
                        detail["voteCount"] = votes.Length;
                        detail["voteAverage"] = votes.Length == 0 ? 0 : votes.Average();
                    }
                    return Send(ctx, detail);
                });

                app.MapGet($"/v3/{kind}/{{id}}/credits", (HttpContext ctx, string id) =>
                {
                    var show = Find(kind, id);
                    return show == null
                        ? Error(404, "not_found", "No such title.")
                        : Send(ctx, new JsonObject
                        {
                            ["id"] = id,
                            ["cast"] = show["cast"]?.DeepClone() ?? new JsonArray(),
                            ["crew"] = show["crew"]?.DeepClone() ?? new JsonArray()
                        });
                });

                // similar: the other titles sharing a genre
                app.MapGet($"/v3/{kind}/{{id}}/similar", (HttpContext ctx, string id) =>
                {
                    var show = Find(kind, id);
                    if (show == null)
                    {
                        return Error(404, "not_found", "No such title.");
                    }
                    var genres = show["genres"].AsArray().Select(g => (string)g).ToArray();
                    var similar = All(kind).Where(x => x != show
                        && x["genres"].AsArray().Any(g => genres.Contains((string)g)));
                    return Send(ctx, new JsonObject
                    {
                        ["results"] = new JsonArray(similar.Select(x => Summary(x, kind)).ToArray())
                    });
                });

                app.MapPost($"/v3/{kind}/{{id}}/rating", async (HttpContext ctx, string id) =>
                {
                    var account = ReadUser(ctx);
                    if (account == null)
                    {
                        return Error(401, "unauthorized", "Sign in to rate.");
                    }
                    if (Find(kind, id) == null)
                    {
                        return Error(404, "not_found", "No such title.");
                    }
                    var body = await ctx.Request.ReadFromJsonAsync<JsonObject>();
                    var rating = (decimal?)body?["rating"] ?? -1;
                    if (rating < 0.5m || rating > 10m)
                    {
                        return Error(400, "invalid_rating", "A rating is between 0.5 and 10.");
                    }
                    lock (Gate)
                    {
                        Ratings[$"{account}|{kind}|{id}"] = rating;
                    }
                    return Results.Json(new { success = true });
                });
            }

            app.MapGet("/v3/tv/{id}/season/{seasonNo:int}", (HttpContext ctx, string id, int seasonNo) =>
            {
                var season = Find("tv", id)?["seasons"].AsArray().FirstOrDefault(s => (int)s["seasonNumber"] == seasonNo);
                return season == null
                    ? Error(404, "not_found", "No such season.")
                    : Send(ctx, Copy(season, "seasonNumber", "name", "episodes"));
            });

            app.MapGet("/v3/live/tv/{channelId}/catchup", (HttpContext ctx, string channelId) =>
            {
                if (!Playables.TryGetValue(channelId, out var p) || p.Kind != "live")
                {
                    return Error(404, "not_found", "No such channel.");
                }
                var shows = p.Item["catchup"]?.AsArray().Select(x => Find("tv", (string)x)).Where(x => x != null)
                    ?? Enumerable.Empty<JsonNode>();
                return Send(ctx, new JsonObject
                {
                    ["results"] = new JsonArray(shows.Select(x => Summary(x, "tv")).ToArray())
                });
            });

            app.MapGet("/v3/list/{name}", (HttpContext ctx, string name) =>
            {
                if (name == "featured")
                {
                    var day = new DateTimeOffset(DateTime.UtcNow.Date, TimeSpan.Zero);
                    var events = Data["featured"]["events"].AsArray().Select(e => (JsonNode)new JsonObject
                    {
                        ["mediaType"] = "Live",
                        ["contentId"] = (string)e["contentId"],
                        ["title"] = (string)e["title"],
                        ["backdropPath"] = (string)e["backdropPath"],
                        ["startsAt"] = day.AddHours((int)e["startHour"]),
                        ["endsAt"] = day.AddHours((int)e["startHour"] + (int)e["hours"])
                    });
                    return Send(ctx, new JsonObject
                    {
                        ["name"] = (string)Data["featured"]["name"],
                        ["results"] = new JsonArray(events.ToArray())
                    });
                }
                if (name == "featured-ondemand")
                {
                    var entries = Data["featuredOndemand"]["items"].AsArray()
                        .Select(x => ((string)x["mediaType"], (string)x["id"]));
                    return Send(ctx, new JsonObject
                    {
                        ["name"] = (string)Data["featuredOndemand"]["name"],
                        ["results"] = new JsonArray(entries.Select(e => ListItem(ctx, e)).ToArray())
                    });
                }
                if (name != "mylist")
                {
                    return Error(404, "not_found", "No such list.");
                }

                var account = ReadUser(ctx);
                if (account == null)
                {
                    return Error(401, "unauthorized", "Sign in to see your list.");
                }
                (string, string)[] mine;
                lock (Gate)
                {
                    mine = MyLists.TryGetValue(account, out var list) ? list.ToArray() : Array.Empty<(string, string)>();
                }
                if (mine.Length == 0)
                {
                    return Error(404, "empty", "Your list is empty.");
                }
                return Send(ctx, new JsonObject
                {
                    ["name"] = "My List",
                    ["results"] = new JsonArray(mine.Select(e => ListItem(ctx, e)).ToArray())
                });
            });

            app.MapPost("/v3/list/mylist/items", (Func<HttpContext, Task<IResult>>)(ctx => ChangeMyList(ctx, true)));
            app.MapDelete("/v3/list/mylist/items", (Func<HttpContext, Task<IResult>>)(ctx => ChangeMyList(ctx, false)));
        }

        private static async Task<IResult> ChangeMyList(HttpContext ctx, bool add)
        {
            var account = ReadUser(ctx);
            if (account == null)
            {
                return Error(401, "unauthorized", "Sign in to keep a list.");
            }
            var body = await ctx.Request.ReadFromJsonAsync<JsonObject>();
            var entries = body?["items"]?.AsArray().Select(x => ((string)x["mediaType"], (string)x["contentId"])).ToArray()
                ?? Array.Empty<(string, string)>();
            if (entries.Length == 0 || entries.Any(e => ListTarget(e) == null))
            {
                return Error(404, "not_found", "Some of these items do not exist.");
            }
            lock (Gate)
            {
                if (!MyLists.TryGetValue(account, out var list))
                {
                    MyLists[account] = list = new List<(string MediaType, string Id)>();
                }
                foreach (var entry in entries)
                {
                    list.Remove(entry);
                    if (add)
                    {
                        list.Insert(0, entry);
                    }
                }
                return Results.Json(new { success = true, count = list.Count });
            }
        }

        private static JsonNode ListTarget((string MediaType, string Id) entry)
        {
            return entry.MediaType switch
            {
                "Live" => Playables.TryGetValue(entry.Id ?? "", out var p) && p.Kind == "live" ? p.Item : null,
                "Tv" => Find("tv", entry.Id),
                "Movie" => Find("movie", entry.Id),
                _ => null
            };
        }

        private static JsonNode ListItem(HttpContext ctx, (string MediaType, string Id) entry)
        {
            var target = ListTarget(entry);
            if (entry.MediaType == "Live")
            {
                return new JsonObject
                {
                    ["id"] = entry.Id,
                    ["mediaType"] = "Live",
                    ["name"] = (string)target["title"],
                    ["logoPath"] = $"{BaseUrl(ctx)}/img/{target["logo"]}",
                    ["backdropPath"] = (string)target["backdropPath"]
                };
            }
            var item = Summary(target, entry.MediaType == "Tv" ? "tv" : "movie");
            item["mediaType"] = entry.MediaType;
            return item;
        }

        private static IEnumerable<JsonNode> All(string kind)
        {
            return Data[kind == "tv" ? "tvShows" : "movies"].AsArray();
        }

        private static JsonNode Find(string kind, string id)
        {
            return All(kind).FirstOrDefault(x => (string)x["id"] == id);
        }

        private static JsonNode Summary(JsonNode item, string kind)
        {
            return Copy(item, kind == "tv" ? TvKeys : MovieKeys);
        }

        private static int QueryInt(HttpContext ctx, string name, int fallback)
        {
            return int.TryParse(ctx.Request.Query[name], out var value) ? value : fallback;
        }
    }
}
