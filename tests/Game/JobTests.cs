/*
 * Plays the game as a player would, using Play's helpers. Each test builds a SimpleGame on a
 * starting state (the title, credits or times screen, or a level through TestState), steps it
 * frame by frame with keys held, and then checks the current state, private fields read by
 * reflection, and the texts drawn for one frame. TestState's static fields (level number, losses,
 * hell mode, stage times) carry a run across states. Begin resets them, and tests set them
 * directly to reach a chosen case.
 */
using System.Collections.Generic;
using System.Linq;
using ParaParaParanoid;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using Tests.Engine;
using Xunit;
using static Tests.Game.Play;

namespace Tests.Game
{
    // One test a job of the game, played through the program's own classes.
    public class JobTests
    {
        /// <summary>
        /// A 20-wide row of solid tiles. START has the same width, with the start in column 1.
        /// </summary>
        public const string FLOOR = "####################";
        public const string START = "#S.................#";

        /// <summary>
        /// Draws one frame at DT into a fresh painter, so the texts are only that frame's, in the
        /// order they were drawn.
        /// </summary>
        private static RecordingPainter Paint(SimpleGame aGame)
        {
            RecordingPainter g = new RecordingPainter();
            aGame.Paint(g, DT);
            return g;
        }

        private static List<string> Texts(SimpleGame aGame)
        {
            return Paint(aGame).Texts.Select(t => t.Text).ToList();
        }

        public static Player PlayerOf(SimpleGame aGame)
        {
            // Fields are looked up by name. If a field is renamed, the lookup returns null and the
            // test fails at run time.
            return Get<Player>(State(aGame), "mPlayer");
        }

        public static Player.PLAYER_STATE PlayerState(SimpleGame aGame)
        {
            return Get<Player.PLAYER_STATE>(PlayerOf(aGame), "mState");
        }

        // Walks right over the memories in a row, then waits for the good echo.
        public static SimpleGame PlayToTheEnd(SimpleGame aGame)
        {
            // At 60 frames a second this is 1.5 s of walking, then 2 s of waiting.
            Frames(aGame, 90, Key.Right);
            Frames(aGame, 120);
            return aGame;
        }

        public static SimpleGame ClearableLevel()
        {
            // One echo with a frequency of 1 on the first normal level. The memories 1, 2 and 3
            // sit in columns 3, 5 and 7, to the right of the start in column 1.
            return Level(1, 1, "#S.1.2.3...........#", FLOOR, FLOOR);
        }

        [Fact]
        public void StartShowsTheTitleScreen()
        {
            Begin();
            // Music is started before the title runs, and the title leaves none playing.
            Assets.MusicPlayer.Play("bgm", true);
            SimpleGame game = Run(new TitleScreen());
            Assert.IsType<TitleScreen>(State(game));
            Assert.Contains("PRESS F1 TO VIEW CREDITS!", Texts(game));
            Assert.Null(Assets.MusicPlayer.CurrentPlayingMusic);
        }

        [Fact]
        public void EnterOnTheTitleStartsANewNormalRun()
        {
            SimpleGame game = Start(new TitleScreen());
            // The run state is deliberately left dirty so the test can show that Enter resets all
            // of it.
            TestState.levelNumber = 1;
            TestState.losesCount = 4;
            TestState.hellMode = true;
            TestState.STAGE_TIMES.Add("00:01.000");
            Press(game, Key.Enter);
            Assert.IsType<TestState>(State(game));
            Assert.Equal((0, 0, false, 0), (TestState.levelNumber, TestState.losesCount, TestState.hellMode, TestState.STAGE_TIMES.Count));
            Assert.Equal("bgm", Assets.MusicPlayer.CurrentPlayingMusic);
            Assert.Contains("LEVEL: 1", Texts(game));
        }

        [Fact]
        public void HWithEnterStartsAHellRun()
        {
            SimpleGame game = Start(new TitleScreen());
            // H is held for one frame alone and then together with Enter. The map that loads then
            // has a grid of 56 by 15.
            Frames(game, 1, Key.H);
            Press(game, Key.H, Key.Enter);
            Assert.IsType<TestState>(State(game));
            Assert.True(TestState.hellMode);
            Assert.Equal(new Coord2D(56, 15), Get<SelbeVel.Gaming.Systems.Tiles.TileMap>(State(game), "mTestMap").GridSize);
        }

        [Fact]
        public void F1ShowsTheCreditsAndEnterGoesBack()
        {
            SimpleGame game = Start(new TitleScreen());
            Press(game, Key.F1);
            Assert.IsType<CreditsState>(State(game));
            Assert.Contains(Texts(game), t => t.Contains("SFML"));
            Press(game, Key.Enter);
            Assert.IsType<TitleScreen>(State(game));
        }

        [Fact]
        public void ALevelIsBuiltFromItsFileAndTheCameraFollows()
        {
            SimpleGame game = Start(new TestState());
            // After one frame the timer shows 1/60 s, about 0.0167 s, as "00:00.016".
            Assert.Equal((40, 208), ((int)PlayerOf(game).X, (int)PlayerOf(game).Y));
            Assert.Equal(5, Get<List<Coord2D>>(State(game), "mItemPositions").Count);
            Assert.Equal(new[] { "MEMORIES LEFT: 5", "LEVEL: 1", "TIME: 00:00.016" }, Texts(game).Take(3));
            // 150 frames (2.5 s) of walking right move the camera off x 0.
            Frames(game, 150, Key.Right);
            Assert.True(Get<Vector2D>(State(game), "mScrollPos").X > 0);
        }

        [Fact]
        public void ThePlayerWalksJumpsAndLands()
        {
            // Play pads the rows above with empty ones, so the platform row is map row 11 (top at
            // y 176) and the start is row 12 (its bottom at y 208). The player's Y is at the feet,
            // which is why it reads 176 after landing on the platform. A frequency of 30 keeps any
            // echo from arriving within the frames played.
            SimpleGame game = Level(2, 30, "#.....#", "#.---.#", "#..S..#", "#######", "#######");
            Frames(game, 40);
            Assert.Equal(Player.PLAYER_STATE.STAND, PlayerState(game));
            Press(game, Key.Space);
            Assert.Equal(Player.PLAYER_STATE.PRE_JUMP, PlayerState(game));
            Frames(game, 20);
            Assert.Equal(Player.PLAYER_STATE.AIR, PlayerState(game));
            Assert.True(PlayerOf(game).Y < 190);
            // Up through the platform, then down onto it.
            Frames(game, 50);
            Assert.Equal((Player.PLAYER_STATE.STAND, 176), (PlayerState(game), (int)PlayerOf(game).Y));
            Frames(game, 20, Key.Right);
            // The start in column 3 puts the player at x 3*16+8 = 56, so passing 70 shows it
            // walked.
            Assert.True(PlayerOf(game).X > 70);
        }

        [Fact]
        public void TheEchoesFollowAndKill()
        {
            SimpleGame game = Level(2, 0.5f, START, FLOOR, FLOOR);
            Frames(game, 29);
            // With a frequency of 0.5, an echo reaches the start after 0.5 s, which is 30 frames.
            // At 29 frames the player is still spawning, and by 31 it has been touched.
            Assert.Equal(Player.PLAYER_STATE.SPAWN, PlayerState(game));
            Frames(game, 2);
            Assert.Equal(Player.PLAYER_STATE.DYING, PlayerState(game));
            Assert.NotEmpty(Get<List<AfterImage>>(State(game), "mDrawAfterImages"));
        }

        [Fact]
        public void TheMemoriesAreTakenInOrderAndTheGoodEchoClearsTheLevel()
        {
            SimpleGame game = ClearableLevel();
            SimpleGameState level = State(game);
            // 90 frames to the right pass all three memories. mNextItem then reads 3 and the
            // counter is no longer drawn.
            Frames(game, 90, Key.Right);
            Assert.Equal(3, Get<int>(level, "mNextItem"));
            Assert.DoesNotContain(Texts(game), t => t.StartsWith("MEMORIES LEFT"));
            Frames(game, 120);
            // The good echo records one stage time, moves levelNumber to 1 and puts a new
            // TestState in place.
            Assert.Equal((1, 1), (TestState.STAGE_TIMES.Count, TestState.levelNumber));
            Assert.NotSame(level, State(game));
            Assert.IsType<TestState>(State(game));
        }

        [Fact]
        public void DeathRestartsTheSameLevelAndCountsTheLoss()
        {
            // The damage tile 'x' lies right under the start, so the player is already dying after
            // the first frame. mPauseTime is compared to 2 decimal places.
            SimpleGame game = Level(2, 30, START, "#x##################", FLOOR);
            SimpleGameState level = State(game);
            Player dead = PlayerOf(game);
            Assert.Equal(Player.PLAYER_STATE.DYING, PlayerState(game));
            Assert.Equal(0.25f, Get<float>(level, "mPauseTime"), 2);
            // After 60 frames the same state restarts with a new Player, and one loss is counted.
            Frames(game, 60);
            Assert.Same(level, State(game));
            Assert.NotSame(dead, PlayerOf(game));
            Assert.Equal(1, TestState.losesCount);
        }

        [Fact]
        public void EnterPausesAndEscapeWhilePausedGivesUp()
        {
            SimpleGame game = Level(2, 30, START, FLOOR, FLOOR);
            Frames(game, 40);
            // While paused, 30 frames of Right leave X at 24, the centre of column 1.
            Press(game, Key.Enter);
            Frames(game, 30, Key.Right);
            Assert.Equal(24f, PlayerOf(game).X);
            Assert.Contains("P A U S E", Texts(game));
            Press(game, Key.Enter);
            Frames(game, 30, Key.Right);
            Assert.True(PlayerOf(game).X > 24);
            // The first Escape pauses and the second gives up. With no stage time recorded, giving
            // up goes to the title.
            Press(game, Key.Escape);
            Press(game, Key.Escape);
            Assert.IsType<TitleScreen>(State(game));

            game = Level(2, 30, START, FLOOR, FLOOR);
            TestState.STAGE_TIMES.Add("00:01.000");
            Press(game, Key.Escape);
            Press(game, Key.Escape);
            // With a stage time recorded, giving up goes to the times screen instead.
            Assert.IsType<TimeScreen>(State(game));
        }

        [Fact]
        public void FeedbackShowsInNormalModeOnly()
        {
            SimpleGame game = Level(2, 30, START, FLOOR, FLOOR);
            Assert.Contains("  Use A or Z\nFor Fast Feedback", Texts(game));
            Press(game, Key.A);
            Assert.Contains("I LIKE!", Texts(game));
            Press(game, Key.Enter);
            // Typed text is fed through a direct Step because Frames clears the typed text on
            // every frame. "hi\b!" ends up as "h!".
            Keyboard.SetState(new Key[0], "hi\b!");
            App.Inst.Step(game, DT);
            Assert.Contains("TYPE FEEDBACK TEXT HERE:", Texts(game));
            Assert.Contains("h!", Texts(game));

            game = Level(2, 30, START, FLOOR, FLOOR);
            // Making a new App with a CHALLENGE descriptor switches the running level to that
            // mode. Z and typed text then show no feedback, and Enter only pauses.
            new App(new AppDescriptor("", 256, 240, AppDescriptor.MODE.CHALLENGE), App.Display);
            Press(game, Key.Z);
            Press(game, Key.Enter);
            Keyboard.SetState(new Key[0], "hi");
            App.Inst.Step(game, DT);
            List<string> texts = Texts(game);
            Assert.Contains("P A U S E", texts);
            Assert.DoesNotContain(texts, t => t.Contains("hi") || t.Contains("BOO") || t.Contains("Feedback") || t.Contains("FEEDBACK"));
        }

        [Fact]
        public void TheEndingsFollowTheRunAndGoToTheTimes()
        {
            Begin();
            // The clearable level takes index 1 and the run starts at levelNumber 1, so clearing
            // it ends the normal run, which has two levels as the times screen lists them.
            UseLevel(1, 1, 1, "#S.1.2.3...........#", FLOOR, FLOOR);
            TestState.levelNumber = 1;
            SimpleGame game = PlayToTheEnd(Run(new TestState()));
            Assert.IsType<WinState>(State(game));
            // With no losses the ending is good. Its text moves up the screen over the next 30
            // frames.
            Assert.True(Get<bool>(State(game), "mGoodEnding"));
            float top = Paint(game).Texts[0].Pos.Y;
            Frames(game, 30);
            Assert.True(Paint(game).Texts[0].Pos.Y < top);
            Press(game, Key.Enter);
            Assert.IsType<TimeScreen>(State(game));

            game = ClearableLevel();
            TestState.losesCount = 3;
            PlayToTheEnd(game);
            Assert.IsType<WinState>(State(game));
            Assert.False(Get<bool>(State(game), "mGoodEnding"));
            // Trace: three frames add 3/60 s, taking 27.99 s past 28 s, and the ending moves on to
            // the times screen without Enter.
            Set(State(game), "mTime", 27.99f);
            Frames(game, 3);
            Assert.IsType<TimeScreen>(State(game));
        }

        [Fact]
        public void TheTimesScreenListsEveryLevelOfTheMode()
        {
            SimpleGame game = Start(new TimeScreen());
            TestState.STAGE_TIMES.Add("00:05.250");
            // Level 1 shows its one recorded time, and Level 2, with no time, shows NOT CLEAR.
            // Turning hell mode on afterwards lists two hell levels instead.
            Assert.Equal(new[] { "Level 1: 00:05.250", "Level 2: NOT CLEAR" }, Texts(game).Where(t => t.Contains("Level")));
            TestState.hellMode = true;
            Assert.Equal(2, Texts(game).Count(t => t.StartsWith("Hell Level")));
            Press(game, Key.Enter);
            Assert.IsType<TitleScreen>(State(game));
        }

        [Fact]
        public void F12ShowsTheWatchedFields()
        {
            SimpleGame game = Level(2, 30, START, FLOOR, FLOOR);
            RecordingPainter g = new RecordingPainter();
            // ScreenConsole.Inst draws nothing until F12 turns it on. It then draws one text
            // holding the watched fields. The last F12 turns it off again, because the console is
            // shared by every test.
            ScreenConsole.Inst.Draw(g);
            Assert.Empty(g.Texts);
            Press(game, Key.F12);
            ScreenConsole.Inst.Draw(g);
            Assert.Contains("PLAYER POS: 24, 208", Assert.Single(g.Texts).Text);
            Press(game, Key.F12);
        }
    }
}
