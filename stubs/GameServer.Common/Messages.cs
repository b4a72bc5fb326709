// Replacement for the game server's client library (GameServer.Common): the JSON bodies shared by client and stand-in server.
using GameServer.Common.APIInterface;

namespace GameServer.Common.Request
{
    public class EmailRequest
    {
        public string Email { get; set; }
    }

    // FinishCompetition's body; the stand-in server keeps it as sent.
    public class CompetitionEntry
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public DemoGamePlayData[][] Shots { get; set; }
    }

    public class LeaderboardRequest
    {
        public int Id { get; set; }
        public int Count { get; set; }
    }
}

namespace GameServer.Common.Response
{
    public class LeaderboardEntry
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public int Shots { get; set; }
    }
}
