namespace BeldaRel
{
    /// <summary>
    /// "Map of Obvifen".
    /// </summary>
    class GameplayScreen20 : GameplayScreen
    {
        public GameplayScreen20()
            : base("MapOfObvifen")
        {
        }
    }
}
