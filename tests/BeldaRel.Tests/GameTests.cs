/*
 * Plays the whole game frame by frame, through keyboard taps, a virtual pad and Updates given
 * chosen elapsed times, and checks the screen stack and private fields after each step. Each test
 * body is passed to Run and starts on the background and the main menu. Open picks entries by
 * their position below the top, so its numbers follow the menu order checked in the first test,
 * and every way out of a page goes through LoadingScreen, which BackToTheMainMenu waits on.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static BeldaRel.Tests.TheGame;

namespace BeldaRel.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Chooses a main menu entry with the keyboard, checks that the loading screen comes
        /// first, and waits until it has put the entry's screen in the menu's place.
        /// </summary>
        static GameScreen Open(int entry)
        {
            // The selection starts on entry 0, so Open(3) taps Down three times to reach the
            // Empire book.
            for (int i = 0; i < entry; i++)
                Tap(Keys.Down);
            Tap(Keys.Enter);
            // LoadingScreen.Load adds the loading screen on top in the same frame that the menu
            // handles Enter.
            Assert.IsType<LoadingScreen>(Top);
            // The handoff takes two steps: the loading screen's Draw sees that it is alone, and
            // its next Update removes it and adds the new screen. Checking for a single screen
            // that is not the loader waits through both.
            FrameUntil(() => Screens.GetScreens().Length == 1 && !(Top is LoadingScreen));
            return Top;
        }

        /// <summary>
        /// Checks that the loading screen is on top, and waits until it has put back the main menu.
        /// </summary>
        static void BackToTheMainMenu()
        {
            Assert.IsType<LoadingScreen>(Top);
            // Order matters, because the background must be drawn first, beneath the menu.
            FrameUntil(() => Screens.GetScreens().Select(s => s.GetType()).SequenceEqual(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }));
        }

        static string Picture(GameScreen screen)
        {
            // The texture's Name is its content asset name, such as MapOfGlomundia.
            return Field<Texture2D>(screen, screen is GameplayScreen ? "picture" : "ebookTexture1").Name;
        }

        [Fact]
        public void StartsOnTheBackgroundAndTheMainMenu() => Run(() =>
        {
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, StartScreens.Select(s => s.GetType()));
            // Positions 0 to 5 in this list are the entry numbers that Open and the theory data
            // use.
            Assert.Equal(new[] { "Garden Pot Game (D-Pad; 'A' x2 only)", "A Desert Journey ('A' x3)", "Map of Glomundia",
                                 "A Fantastic Empire (40 sec./page)", "Map of Obvifen", "Exit" },
                         Field<System.Collections.Generic.List<MenuEntry>>(StartScreens[1], "menuEntries").Select(e => e.Text));
        });

        [Fact]
        public void UpAndDownMoveTheSelectionAndWrap() => Run(() =>
        {
            Tap(Keys.Up);
            // Up from entry 0 wraps round to the last entry, 5, and Down from 5 wraps back to 0.
            Assert.Equal(5, Field<int>(Top, "selectedEntry"));
            Tap(Keys.Down);
            Assert.Equal(0, Field<int>(Top, "selectedEntry"));
            // The same move made with the pad's D-pad instead of the keyboard.
            Tap("down");
            Assert.Equal(1, Field<int>(Top, "selectedEntry"));
        });

        [Theory]
        [InlineData(0, typeof(AGardenGameScreen), "PICT0003_GRDBKGD")]
        [InlineData(1, typeof(MustumiaScreen), "Mustumia1")]
        [InlineData(2, typeof(GameplayScreen), "MapOfGlomundia")]
        [InlineData(3, typeof(EmpireScreen), "Empire1")]
        [InlineData(4, typeof(MapOfObvifenScreen), "MapOfObvifen")]
        public void SelectOpensTheEntrysScreen(int entry, System.Type screenType, string picture) => Run(() =>
        {
            GameScreen screen = Open(entry);
            Assert.IsType(screenType, screen);
            Assert.Equal(picture, Picture(screen));
            // The keyboard's Enter is reported as player One, the first slot scanned, and that
            // player becomes the screen's controller.
            Assert.Equal(PlayerIndex.One, screen.ControllingPlayer);
        });

        [Fact]
        public void CancelAndTheExitEntryEndTheGame() => Run(() =>
        {
            Tap(Keys.Escape);
            Assert.True(ExitAsked);
            ExitAsked = false;
            // Up from entry 0 wraps to Exit.
            Tap(Keys.Up);
            Tap(Keys.Enter);
            Assert.True(ExitAsked);
        });

        [Fact]
        public void GardenPlantMovesAPixelAFrameInsideTheWindow() => Run(() =>
        {
            GameScreen page = Open(0);
            FrameUntil(() => Field<Vector2>(page, "MySpritePosition") == new Vector2(30, 30));

            Pad.Press("right", true);
            // Ten frames with right held move X from 30 to 40.
            Frame(10);
            Assert.Equal(new Vector2(40, 30), Field<Vector2>(page, "MySpritePosition"));
            FrameUntil(() => Field<Vector2>(page, "MySpritePosition").X == 700);
            // Extra frames at the edge leave X at 700.
            Frame(5);
            Assert.Equal(700, Field<Vector2>(page, "MySpritePosition").X);
        });

        [Fact]
        public void GardenATurnsThePagesForThatPadAndStartOrUnplugLeaves() => Run(() =>
        {
            // A chooses the garden and is still down when the first page starts; the next press is
            // still down when the second page starts. Neither turns one page more.
            Pad.Press("a", true);
            FrameUntil(() => Top is AGardenGameScreen);
            Tap("a");
            Tap("a", 3);
            Assert.IsType<AGardenGameScreen2>(Top);
            Assert.Equal(PlayerIndex.One, Top.ControllingPlayer);
            Tap("a");
            Assert.IsType<AGardenGameScreen3>(Top);
            Assert.Equal("PICT0004_BKGD3", Picture(Top));

            Tap("start");
            BackToTheMainMenu();

            Open(0);
            // The pad disappears one frame later; then it is not connected but was connected, so
            // the page goes back to the menu.
            Pad.Unplug();
            Frame();
            BackToTheMainMenu();
        });

        [Fact]
        public void DesertATurnsOnePageAPressUpToTheFourthAndUnplugLeaves() => Run(() =>
        {
            Open(1);
            // Each press puts a new page on top rather than replacing the old one.
            Tap("a", 3);
            Assert.Equal("Mustumia2", Picture(Top));
            Tap("a");
            Tap("a");
            Tap("a");
            // Three taps from page 2 make 3, 4 and then nothing more, because page < LastPage
            // stops the fourth page.
            Assert.Equal("Mustumia4", Picture(Top));
            Assert.Equal(4, Screens.GetScreens().OfType<MustumiaScreen>().Count());

            Pad.Unplug();
            Frame();
            BackToTheMainMenu();
        });

        [Fact]
        public void EmpireTurnsAPageEvery40SecondsThenPauseLeaves() => Run(() =>
        {
            Open(3);
            // 39.9 s is below the 40 s page time, and the next 0.1 s brings the total to exactly
            // 40, which >= accepts. Page 2 counts from zero, so 40 s more turns it; page 3 returns
            // before counting, so 400 s changes nothing.
            Screens.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(39.9)));
            Assert.Equal("Empire1", Picture(Top));
            Screens.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(0.1)));
            Assert.Equal("Empire2", Picture(Top));
            Screens.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(40)));
            Assert.Equal("Empire3", Picture(Top));
            Screens.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(400)));
            Assert.Equal("Empire3", Picture(Top));

            // On a page, Escape is a pause key.
            Tap(Keys.Escape);
            BackToTheMainMenu();
        });
    }
}
