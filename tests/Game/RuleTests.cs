/*
 * Tests the rules the game's jobs depend on: when a state change takes effect, tile room
 * collisions, jump and speed tiles, landing dust, when an echo shows and when it is good,
 * challenge-mode losses, and an emitter's particle limit and end. Most tests build the objects
 * directly, and the tile tests play a level through Play.
 */
using System;
using System.Collections.Generic;
using ParaParaParanoid;
using SelbeVel.Gaming.Engines.Platforms;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.Platforms;
using SelbeVel.Gaming.Systems.Particles;
using SelbeVel.General;
using SelbeVel.Graphics;
using Tests.Engine;
using Xunit;
using static Tests.Game.Play;

namespace Tests.Game
{
    // The rules that the jobs rest on.
    public class RuleTests
    {
        /// <summary>
        /// Writes every lifecycle call to one static list, so the order of calls across two states
        /// can be compared.
        /// </summary>
        private class LoggingState : SimpleGameState
        {
            public static readonly List<string> LOG = new List<string>();
            public string Name;

            protected override void OnInitialize() { LOG.Add(Name + " init"); }
            protected override void OnDispose() { LOG.Add(Name + " dispose"); }
            protected override void OnPaint(Painter g, float aDelta) { }
            public override void Update(float aDelta) { LOG.Add(Name + " update"); }
        }

        [Fact]
        public void AStateChangesAtTheNextFrameDisposingFirstEvenForTheSameState()
        {
            LoggingState a = new LoggingState { Name = "a" };
            LoggingState b = new LoggingState { Name = "b" };
            SimpleGame game = new SimpleGame(a);
            game.Update(DT);
            game.StateManager.SetNextState(b);
            // The first Update initializes a and updates it. SetNextState does nothing until the
            // next Update, which is why no dispose has been logged yet.
            Assert.Equal(new[] { "a init", "a update" }, LoggingState.LOG);
            game.Update(DT);
            game.StateManager.SetNextState(b);
            game.Update(DT);
            // Setting b again while b is current still disposes it and initializes it once more
            // before updating.
            Assert.Equal(new[] { "a init", "a update", "a dispose", "b init", "b update", "b dispose", "b init", "b update" }, LoggingState.LOG);
        }

        [Fact]
        public void TheTileRoomStopsAtWallsLetsPlatformsBePassedFromBelowAndSlides()
        {
            Begin();
            // A 10 by 10 room of 16 px tiles: a solid floor in row 8 with its top at y 128, a wall
            // in column 6 starting at x 96, and a platform at (2,5) covering x 32–48 and y 80–96.
            BasicTileRoom<IBasicBounds2D, Tile, uint> room = new BasicTileRoom<IBasicBounds2D, Tile, uint>(10, 10, 16, 16, Tile.VOID);
            for (int i = 0; i < 10; i++)
            {
                room.ModifyTileAt(i, 8, Tile.SOLID);
                room.ModifyTileAt(6, i, Tile.SOLID);
            }
            room.ModifyTileAt(2, 5, Tile.PLATFORM);
            Player box = new Player(room, null, new Coord2D(), 1, 1);

            PhysicCollisionResult<uint> wall = room.SupposeMove(box, new Vector2D(40, 120), new Vector2D(120, 120));
            // Moving right toward 120 stops at 92, short of the wall at 96, with a collision to
            // the right.
            Assert.Equal((92f, 1), (wall.DestX, wall.CollisionDirection.X));
            PhysicCollisionResult<uint> slide = room.SupposeMove(box, new Vector2D(40, 120), new Vector2D(60, 140));
            // The fall is stopped at the floor top, 128, while x still reaches 60, so the box
            // slides along with only a downward collision.
            Assert.Equal((60, 128f, 0, 1), ((int)slide.DestX, slide.DestY, slide.CollisionDirection.X, slide.CollisionDirection.Y));
            PhysicCollisionResult<uint> up = room.SupposeMove(box, new Vector2D(40, 110), new Vector2D(40, 70));
            // Rising from 110 to 70 through the platform is not stopped.
            Assert.Equal((70f, false), (up.DestY, up.CollisionDetected));
            PhysicCollisionResult<uint> down = room.SupposeMove(box, new Vector2D(40, 70), new Vector2D(40, 90));
            // Falling from 70 to 90 stops on the platform's top at 80.
            Assert.Equal((80f, true), (down.DestY, down.CollisionDetected));
            Assert.Throws<Exception>(() => room.ForcedPresition = 0);
        }

        [Fact]
        public void JumpTilesLaunchAndSpeedTilesScaleTheWalk()
        {
            // The jump tile lies under the start, whose bottom is at y 208. After 45 frames the
            // player is above y 100.
            SimpleGame game = Level(2, 30, "#S.................#", "#^##################", JobTests.FLOOR);
            Frames(game, 45);
            Assert.True(JobTests.PlayerOf(game).Y < 100);

            float[] walked = new float[3];
            string[] zones = { "#S.................#", "#S>>>>>>>>>>>>>>>>>#", "#S<<<<<<<<<<<<<<<<<#" };
            for (int i = 0; i < 3; i++)
            {
                // The fast and slow tiles fill the row the player walks through. Each case waits
                // 40 frames to settle and then walks right for 40 frames.
                game = Level(2, 30, zones[i], JobTests.FLOOR, JobTests.FLOOR);
                Frames(game, 40);
                Frames(game, 40, Key.Right);
                walked[i] = JobTests.PlayerOf(game).X;
            }
            Assert.True(walked[1] > walked[0] && walked[0] > walked[2]);
        }

        [Fact]
        public void LandingRaisesDust()
        {
            SimpleGame game = Level(2, 30, JobTests.START, JobTests.FLOOR, JobTests.FLOOR);
            Frames(game, 40);
            Press(game, Key.Space);
            // Waits up to 120 frames for the landing, then plays one more frame. The state then
            // holds two emitters.
            for (int i = 0; i < 120 && JobTests.PlayerState(game) != Player.PLAYER_STATE.LAND; i++)
            {
                Frames(game, 1);
            }
            Frames(game, 1);
            Assert.Equal(2, Get<List<TinyEmitter>>(State(game), "mEmitters").Count);
        }

        [Fact]
        public void AnEchoShowsEachFrequencyAndTheLastShowingIsTheGoodOne()
        {
            AfterImage echo = new AfterImage(Vector2D.Zero, null, 1, 2, 0.5f);
            echo.Update(0.3f);
            Assert.False(echo.HasEnded);
            echo.Update(0.3f);
            // Trace: with 0.5 s per showing and two showings, 0.6 s passes the first end, leaving
            // 1 to go and not yet good. At 1.2 s the second, and last, showing ends and is the
            // good one.
            Assert.Equal((true, 1, false), (echo.HasEnded, echo.Count, echo.IsGood));
            echo.Update(0.3f);
            Assert.False(echo.HasEnded);
            echo.Update(0.3f);
            Assert.Equal((true, 0, true), (echo.HasEnded, echo.Count, echo.IsGood));
        }

        [Fact]
        public void InChallengeModeLossesDoNotEndTheRun()
        {
            SimpleGame game = JobTests.ClearableLevel();
            // The mode is switched to challenge after the level is built. Three losses would give
            // the bad ending in normal mode, but here the level clears, levelNumber becomes 1 and
            // a new TestState follows.
            new App(new AppDescriptor("", 256, 240, AppDescriptor.MODE.CHALLENGE), App.Display);
            TestState.losesCount = 3;
            JobTests.PlayToTheEnd(game);
            Assert.Equal(1, TestState.levelNumber);
            Assert.IsType<TestState>(State(game));
        }

        [Fact]
        public void AnEmitterEmitsUpToItsMaximumThenEnds()
        {
            Begin();
            TinyEmitter.Desc desc = TinyEmitter.Desc.Default;
            desc.LifeTime = 0.1f;
            desc.MaxParticles = 4;
            desc.ParticlesLifeVariation = 0;
            // Particles live 0.1 s with no variation, at most 4 exist, and the first emission
            // waits half a frame.
            desc.InitialWait = DT / 2;
            TinyEmitter emitter = new TinyEmitter(desc, Vector3D.Zero);
            int Drawn()
            {
                RecordingPainter g = new RecordingPainter();
                emitter.Draw(g, new Coord2D(), Vector2D.One, 0);
                return g.TransformedImages;
            }
            emitter.Update(DT);
            emitter.Update(DT);
            // Drawn counts particles through the transformed image overload. After two frames one
            // particle is out, and six frames later the maximum of 4 is reached.
            Assert.Equal(1, Drawn());
            for (int i = 0; i < 6; i++)
            {
                emitter.Update(DT);
            }
            Assert.Equal(4, Drawn());
            emitter.EndEmission();
            // Ending emission stops new particles, but the emitter is not at its end while its 4
            // particles still live.
            Assert.Equal((false, 4), (emitter.IsEnd, Drawn()));
            for (int i = 0; i < 60 && !emitter.IsEnd; i++)
            {
                emitter.Update(DT);
            }
            Assert.True(emitter.IsEnd);
            // Once the particles have died within the 60 frames, the emitter reports its end and
            // draws nothing.
            Assert.Equal(0, Drawn());
        }
    }
}
