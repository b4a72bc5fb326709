// Replacement for the game server's client library (GameServer.Common): one shot as the game sends it.
namespace GameServer.Common.APIInterface
{
    public class DemoGamePlayData
    {
        public string ID { get; set; }
        public int Tournament { get; set; }
        public int ClubType { get; set; }
        public int HoleIndex { get; set; }
        public float Power { get; set; }
        public float Accuracy { get; set; }
        public float PosX { get; set; }
        public float PosY { get; set; }
        public float PosZ { get; set; }
        public float RotX { get; set; }
        public float RotY { get; set; }
        public float RotZ { get; set; }
        public float FinalPosX { get; set; }
        public float FinalPosY { get; set; }
        public float FinalPosZ { get; set; }
    }
}
