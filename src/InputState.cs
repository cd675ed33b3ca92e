/*
 * Reads the keyboard and the four gamepads once per frame and keeps the previous frame's states
 * beside them, so that the checks can tell a press that is new this frame from a button that is
 * being held. Update must run before any screen asks, and ScreenManager calls it first in its own
 * Update. Every menu and pause check goes through IsNewPress, which scans the four slots and
 * either keeps to the controlling player or accepts any slot when that player is null.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BeldaRel
{
    /// <summary>
    /// The keyboard and the four gamepads, this frame and last, with the checks the screens ask.
    /// The one keyboard stands for every player.
    /// </summary>
    class InputState
    {
        /// <summary>
        /// One slot for each PlayerIndex value, since the loops cast 0 to 3 straight to
        /// PlayerIndex.
        /// </summary>
        public const int MaxInputs = 4;

        /// <summary>
        /// The keyboard array holds the same state in every slot, so a key press matches whichever
        /// player is asked about.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// These hold default states until Update has run twice.
        /// </summary>
        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// Whether each pad has ever been connected, so that unplugging it can be told from
        /// playing without one.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Last must be copied before Current is read again: otherwise both would hold this
                // frame's state and no new press could ever be seen.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Only ever set here, never cleared, so after an unplug the flag stays true while
                // IsConnected is false.
                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        /// <summary>
        /// Whether the key was pressed this frame by the controlling player, or by any player
        /// when it is null; playerIndex tells who pressed it.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Down this frame and up last frame; a key held since an earlier frame gives false.
            return IsNewPress(controllingPlayer, out playerIndex,
                i => CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key));
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex,
                i => CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button));
        }

        bool IsNewPress(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex, Func<int, bool> pressed)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                // With a null controlling player the left side is i itself, so every slot passes;
                // with Two, only i = 1 is tested. The lowest matching slot wins, so a key press
                // with null is reported as One.
                if ((controllingPlayer ?? playerIndex) == playerIndex && pressed(i))
                    return true;
            }
            // The out value has to be assigned even on false; One carries no meaning then.
            playerIndex = PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // The || stops at the first check that matches, so its playerIndex is the one
            // returned; if Enter and A are both new, Enter's slot comes back.
            return IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and Back are also pause keys in IsPauseGame, so the same press answers both
            // checks.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // The index is thrown away; only whether a press happened matters here.
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Escape, Back or Start, newly pressed.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // The same as IsMenuCancel except that Start stands in place of B.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
