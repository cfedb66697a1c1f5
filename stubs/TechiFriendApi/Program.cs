// Stand-in for the TechiFriend question server behind http://techifriend.example, which can't be had here.
// GET /api/TechiFriend/Question/{topic}/{index} answers the index-th (from 0) question of the topic from
// questions.json beside it, as {"Question":{"Id","Question","Answer"},"IsNext"}, IsNext true while more
// follow; an unknown topic or index answers 404. The app keeps its URL: point http_proxy at this server,
// which answers the proxy-form requests that the app then sends.
using System.Text.Json.Nodes;

var topics = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "questions.json"))).AsObject();
var app = WebApplication.Create(args);
app.MapGet("/api/TechiFriend/Question/{topic}/{index:int}", (string topic, int index) =>
	topics[topic] is JsonArray questions && index >= 0 && index < questions.Count
		? Results.Text(new JsonObject { ["Question"] = questions[index].DeepClone(), ["IsNext"] = index + 1 < questions.Count }.ToJsonString(), "application/json")
		: Results.NotFound());
app.Run();
