// Replacement for the game server's client library (GameServer.Common): the platform a client says it runs on.
namespace GameServer.Common
{
    public enum EPlatform { Android, IOS }
}
