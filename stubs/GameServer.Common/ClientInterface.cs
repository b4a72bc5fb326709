// Replacement for the game server's client library (GameServer.Common): each call is one synchronous JSON POST to uri?call=Name.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using GameServer.Common.Request;
using GameServer.Common.Response;
using GameServer.Common.Response.Production;

namespace GameServer.Common.APIInterface
{
    public class ClientInterface
    {
        // Short, so a missing or silent server fails fast.
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        readonly Uri uri;

        // The platform and key are not needed by the stand-in server.
        public ClientInterface(EPlatform platform, string key, Uri uri)
        {
            this.uri = uri ?? throw new ArgumentNullException(nameof(uri));
        }

        public LeaderboardEntry[] demoGetLeaderboard(int id, int count)
        {
            return Post<LeaderboardEntry[]>("demoGetLeaderboard", new LeaderboardRequest { Id = id, Count = count });
        }

        // Throws on no connection, timeout, or any status other than 200.
        protected T Post<T>(string call, object body)
        {
            var target = new UriBuilder(uri);
            string query = target.Query.TrimStart('?');
            target.Query = (query.Length > 0 ? query + "&" : "") + "call=" + Uri.EscapeDataString(call);

            var request = new HttpRequestMessage(HttpMethod.Post, target.Uri)
            {
                Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
            };
            using (HttpResponseMessage response = http.Send(request))
            {
                if ((int)response.StatusCode != 200)
                    throw new HttpRequestException(call + ": server answered " + (int)response.StatusCode, null, response.StatusCode);
                using (var reader = new StreamReader(response.Content.ReadAsStream()))
                {
                    string text = reader.ReadToEnd();
                    return text.Length == 0 ? default(T) : JsonSerializer.Deserialize<T>(text, json);
                }
            }
        }
    }

    public class ProductionClientInterface : ClientInterface
    {
        public ProductionClientInterface(EPlatform platform, string key, Uri uri) : base(platform, key, uri) { }

        public CompetitionInfo GetCurrentCompetition(string email)
        {
            return Post<CompetitionInfo>("GetCurrentCompetition", new EmailRequest { Email = email });
        }

        public void FinishCompetition(string email, string name, string surname, DemoGamePlayData[][] shots)
        {
            Post<object>("FinishCompetition", new CompetitionEntry { Email = email, Name = name, Surname = surname, Shots = shots });
        }
    }
}
