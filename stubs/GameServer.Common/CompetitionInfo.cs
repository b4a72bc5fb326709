// Replacement for the game server's client library (GameServer.Common): the current competition as the server answers it.
using System;

namespace GameServer.Common.Response.Production
{
    public class CompetitionInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Prize { get; set; }
        public DateTime EndDate { get; set; }
        public bool CanPlay { get; set; }
        public string[] Holes { get; set; }
    }
}
