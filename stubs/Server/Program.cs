// Stand-in for the app's two servers: the score server that DialContact reports to and the video
// host that PreloadVideoLibrary and vidPlayer fetch from. It is reached as an HTTP proxy, so only
// the path of a request counts, whatever host its URL names.
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

var app = WebApplication.Create(args);
int max = app.Configuration.GetValue("max", 24);
string videos = app.Configuration["videos"] ?? "videos";
var scores = new ConcurrentDictionary<string, int>();

// Keeps the latest score of each id and answers goal|max|B.B.B: the k-th flag is T once the sum of
// the scores reaches k thirds of max.
app.MapGet("/app/index.cgi", (string id, int score) =>
{
    scores[id] = score;
    int goal = scores.Values.Sum();
    return goal + "|" + max + "|" + string.Join(".", Enumerable.Range(1, 3).Select(k => goal >= k * max / 3.0 ? "T" : "F"));
});

app.MapGet("/mah/vmwaregls18/videos/{name}", (string name) =>
{
    string path = Path.GetFullPath(Path.Combine(videos, name));
    return File.Exists(path) ? Results.File(path, "video/mp4") : Results.NotFound();
});

app.Run();
