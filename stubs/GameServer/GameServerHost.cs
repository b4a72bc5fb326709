// Stand-in game server: answers the client library's calls over HttpListener; startable and stoppable in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using GameServer.Common.Request;
using GameServer.Common.Response;
using GameServer.Common.Response.Production;

namespace GameServer
{
    public class GameServerHost : IDisposable
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        readonly HttpListener listener = new HttpListener();
        readonly CompetitionInfo competition;
        readonly List<CompetitionEntry> finished = new List<CompetitionEntry>();
        readonly Dictionary<int, int> leaderboardCalls = new Dictionary<int, int>();
        readonly object gate = new object();
        Thread loop;

        public GameServerHost(string prefix, string competitionFile)
        {
            Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            competition = JsonSerializer.Deserialize<CompetitionInfo>(File.ReadAllText(competitionFile), json);
            listener.Prefixes.Add(Prefix);
        }

        public string Prefix { get; }

        public IReadOnlyList<CompetitionEntry> Finished
        {
            get { lock (gate) return finished.ToArray(); }
        }

        public int LeaderboardCalls(int id)
        {
            lock (gate) return leaderboardCalls.TryGetValue(id, out int n) ? n : 0;
        }

        public void Start()
        {
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true, Name = "GameServerHost" };
            loop.Start();
        }

        public void Stop()
        {
            if (listener.IsListening) listener.Stop();
            loop?.Join(2000);
        }

        public void Dispose()
        {
            Stop();
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // stopped
                try { Answer(context); }
                catch (Exception) { Reply(context, 400, null); } // unreadable body
            }
        }

        void Answer(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST") { Reply(context, 405, null); return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            switch (context.Request.QueryString["call"])
            {
                case "GetCurrentCompetition":
                    Reply(context, 200, GetCurrentCompetition(Read<EmailRequest>(body).Email));
                    break;
                case "FinishCompetition":
                    var entry = Read<CompetitionEntry>(body);
                    if (ShotCount(entry) == 0) { Reply(context, 400, null); break; }
                    lock (gate) finished.Add(entry);
                    Reply(context, 200, null);
                    break;
                case "demoGetLeaderboard":
                    var ask = Read<LeaderboardRequest>(body);
                    Reply(context, 200, Leaderboard(ask.Id, ask.Count));
                    break;
                default:
                    Reply(context, 404, null);
                    break;
            }
        }

        CompetitionInfo GetCurrentCompetition(string email)
        {
            bool done;
            lock (gate) done = finished.Any(e => string.Equals(e.Email, email, StringComparison.OrdinalIgnoreCase));
            return new CompetitionInfo
            {
                Title = competition.Title,
                Description = competition.Description,
                Prize = competition.Prize,
                EndDate = competition.EndDate,
                Holes = competition.Holes,
                CanPlay = !done && DateTime.Now <= competition.EndDate,
            };
        }

        LeaderboardEntry[] Leaderboard(int id, int count)
        {
            lock (gate)
            {
                leaderboardCalls[id] = LeaderboardCalls(id) + 1;
                return finished
                    .Select(e => new LeaderboardEntry { Name = e.Name, Surname = e.Surname, Shots = ShotCount(e) })
                    .OrderBy(e => e.Shots)
                    .Take(Math.Max(count, 0))
                    .ToArray();
            }
        }

        static int ShotCount(CompetitionEntry entry)
        {
            return entry?.Shots?.Sum(hole => hole?.Length ?? 0) ?? 0;
        }

        static T Read<T>(string body) where T : new()
        {
            return JsonSerializer.Deserialize<T>(body, json) ?? new T();
        }

        static void Reply(HttpListenerContext context, int status, object answer)
        {
            try
            {
                context.Response.StatusCode = status;
                if (answer != null)
                {
                    byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(answer);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
            catch (Exception) { } // client went away
        }
    }
}
