namespace BeldaRel
{
    /// <summary>
    /// "Map of Obvifen".
    /// </summary>
    class MapOfObvifenScreen : GameplayScreen
    {
        public MapOfObvifenScreen()
            : base("MapOfObvifen")
        {
        }
    }
}
