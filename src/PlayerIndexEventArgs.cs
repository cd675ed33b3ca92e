using System;
using Microsoft.Xna.Framework;

namespace BeldaRel
{
    /// <summary>
    /// Event arguments that tell which player raised a menu event.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
    }
}
