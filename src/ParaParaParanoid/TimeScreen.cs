/*
 * Shows the results of the last run over a colour-cycling background, with the player sprite
 * walking back and forth chased by two evil copies. Update advances the timer and walker position
 * that OnPaint reads. OnPaint also reads TestState's hell flag and stage times to list every
 * level. Enter returns to the title.
 */
using System;
using System.Linq;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.General;
using SelbeVel.Graphics.Animation;
using SelbeVel.General;
using static SelbeVel.General.Interpolation;

namespace ParaParaParanoid
{
    public class TimeScreen : SimpleGameState
    {
        private CharAnimator mCharAnimator = new CharAnimator();
        /// <summary>
        /// 1 walks right and -1 left; it also flips the sprites and sets which side the copies
        /// trail on.
        /// </summary>
        int mMovementDir = 1;
        float mSideX;
        /// <summary>
        /// Seconds since the screen started; drives every colour and text wave.
        /// </summary>
        float mTime;


        protected override void OnDispose()
        {

        }

        protected override void OnInitialize()
        {
            mCharAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("walk"));
        }

        protected override void OnPaint(SelbeVel.Graphics.Painter g, float aDelta)
        {
            const int YS = 200;

            // The background colour shifts with half of mTime.
            var backCol = Palette.CreateColor(mTime / 2, 0.75f, 0.05f);
            g.DrawRectangle(App.Display.MainSurface.GetBitmap().FullRect, backCol);
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)mSideX, YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_IMAGES);
            // The copies trail 32 and 64 px behind the walker, opposite its direction.
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)(mSideX - mMovementDir * 32), YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_EVIL_IMAGES);
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)(mSideX - mMovementDir * 64), YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_EVIL_IMAGES);


            var shadowCol = Palette.CreateColor(mTime, 1, 0.2f);
            var frontCol = Palette.CreateColor(mTime, 1, 1);

            // Shadow pass drawn first, 8 px right and down from the front pass that follows.
            g.DrawTextExt("YOUR TIMES", Program.FNT_SMALL, new SelbeVel.General.Vector2D(68 + 8, 16 + 8), 0, 0, 2, 4, shadowCol, 1, 6, 0,
                Cos, 16, mTime * 3, 0,
                Cos, 8, mTime * 1, 0,
                Sin, 0.1f, mTime * 4, 0,
                Sin, 0.25f, mTime * 3, 0,
                Sin, 0.25f, mTime * 2, 0,
                One, 1, 0, 0
                );
            g.DrawTextExt("YOUR TIMES", Program.FNT_SMALL, new SelbeVel.General.Vector2D(68, 16), 0, 0, 2, 4, frontCol, 1, 6, 0,
                Cos, 16, mTime * 3, 0,
                Cos, 8, mTime * 1, 0,
                Sin, 0.1f, mTime * 4, 0,
                Sin, 0.25f, mTime * 3, 0,
                Sin, 0.25f, mTime * 2, 0,
                One, 1, 0, 0
                );



            // The row count follows the level list of the mode that was played.
            for (int i = 0, count = TestState.hellMode?Assets.HELL_LEVEL_FILES.Count:Assets.LEVEL_FILES.Count; i < count; i++)
            {
                // Rows are 10 px apart from y 56, e.g. the third level (i 2) sits at 76.
                int y = 48 + 8 + 10*i;

                Color textCol = Palette.GRAY;
                string str;
                // A level shows a time when STAGE_TIMES has an entry at its index.
                if (i < TestState.STAGE_TIMES.Count)
                {
                    str = "Level " + (i + 1) + ": " + TestState.STAGE_TIMES[i];
                    textCol = Palette.CreateColor(mTime + 0.1308997f * i, 1, 1);
                }
                else
                {
                    str = "Level " + (i + 1) + ": NOT CLEAR";
                    // Uncleared rows use a shifted, duller colour.
                    textCol = Palette.CreateColor(mTime + 0.5f + 0.1308997f * i, 0.5f, 0.6f);
                }

                g.DrawText(TestState.hellMode ? "Hell " + str : str, Program.FNT_SMALL, new SelbeVel.General.Vector2D(32, y), 0, textCol);
            }


            g.DrawText("PRESS ENTER TO BACK TO TITLE", Program.FNT_SMALL, new SelbeVel.General.Vector2D(8, 8 + 212), 0, Palette.WHITE);
        }

        public override void Update(float aDelta)
        {

            mTime += aDelta;
            // The animation runs at double speed.
            mCharAnimator.Update(aDelta * 2);

            // Footsteps play only while the walker is within 64 px of the screen.
            if (mSideX > -64 && mSideX < App.Display.MainSurface.Width + 64)
                if (mCharAnimator.IsNewFrame() && mCharAnimator.CurrentFrame.Flags.Contains("PlaySound"))
                {
                    Assets.SND_STEP.Play();
                }


            // 60 * 2 gives 120 px per second.
            mSideX += aDelta * 60 * 2 * mMovementDir;

            // Turns around once 96 px past an edge; the direction check stops it flipping again
            // while still outside.
            if (mSideX > App.Display.MainSurface.Width + 96 && mMovementDir > 0)
            {
                mMovementDir = -1;
            }
            else if (mSideX < -96 && mMovementDir < 0)
            {
                mMovementDir = 1;
            }

            if (Keyboard.IsPressed(SelbeVel.General.Key.Enter))
            {
                Assets.SND_ITEM.Play();

                SimpleGame.Inst.StateManager.SetNextState(new TitleScreen());
            }
        }
    }
}
