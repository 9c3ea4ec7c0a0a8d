/*
 * Title screen with the same walker and colour animation as the results screen, plus the title,
 * prompts and replay report. Enter resets the run state kept in TestState's static fields and
 * starts a game, in hell mode if H is held; F1 opens the credits.
 */
using System;
using System.Linq;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.General;
using SelbeVel.Graphics.Animation;
using static SelbeVel.General.Interpolation;

namespace ParaParaParanoid
{
    public class TitleScreen : SimpleGameState
    {
        private CharAnimator mCharAnimator = new CharAnimator();
        int mMovementDir = 1;
        float mSideX;
        float mTime;


        protected override void OnDispose()
        {
            
        }

        protected override void OnInitialize()
        {
            // Music is stopped whenever the title is entered.
            Assets.MusicPlayer.Stop(true);
            mCharAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("walk"));
        }

        protected override void OnPaint(SelbeVel.Graphics.Painter g, float aDelta)
        {
            const int YS = 200;

            var backCol = Palette.CreateColor(mTime / 2, 0.75f, 0.05f);
            g.DrawRectangle(App.Display.MainSurface.GetBitmap().FullRect, backCol);
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)mSideX, YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_IMAGES);
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)(mSideX - mMovementDir * 32), YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_EVIL_IMAGES);
            mCharAnimator.CurrentFrame.DrawSingle(g, (int)(mSideX - mMovementDir * 64), YS, mMovementDir, 1, Palette.WHITE, 1, "Character", Assets.PLAYER_EVIL_IMAGES);


            var shadowCol = Palette.CreateColor(mTime, 1, 0.2f);
            var frontCol = Palette.CreateColor(mTime, 1, 1);

            // Shadow pass at the base position, then the front pass 8 px up and left; the title
            // below pairs passes the same way with faster waves.
            g.DrawTextExt("PRESS ENTER NOOOOW!", Program.FNT_SMALL, new SelbeVel.General.Vector2D(23, 128), 0, 0, 2, 3, shadowCol, 1, 6, 0,
                Cos, 16, mTime * 2, 0,
                Cos, 8, mTime / 2, 0,
                Sin, 0.5f, mTime, 0,
                Sin, 0.25f, mTime * 2, 0,
                Sin, 0.25f, mTime / 2, 0,
                One, 1, 0, 0
                );
            g.DrawTextExt("PRESS ENTER NOOOOW!", Program.FNT_SMALL, new SelbeVel.General.Vector2D(23 - 8, 128 - 8), 0, 0, 2, 3, frontCol, 1, 6, 0,
                Cos, 16, mTime * 2, 0,
                Cos, 8, mTime / 2, 0,
                Sin, 0.5f, mTime, 0,
                Sin, 0.25f, mTime * 2, 0,
                Sin, 0.25f, mTime / 2, 0,
                One, 1, 0, 0
                );


           
            g.DrawTextExt("PARA PARA PARANOID", Program.FNT_SMALL, new SelbeVel.General.Vector2D(23, 48), 0, 0, 2, 4, shadowCol, 1, 6, 0,
                Cos, 16, mTime*3, 0,
                Cos, 8, mTime*1, 0,
                Sin, 0.1f, mTime*4, 0,
                Sin, 0.25f, mTime*3, 0,
                Sin, 0.25f, mTime*2, 0,
                One, 1, 0, 0
                );
            g.DrawTextExt("PARA PARA PARANOID", Program.FNT_SMALL, new SelbeVel.General.Vector2D(23 - 8, 48 - 8), 0, 0, 2, 4, frontCol, 1, 6, 0,
                Cos, 16, mTime * 3, 0,
                Cos, 8, mTime * 1, 0,
                Sin, 0.1f, mTime * 4, 0,
                Sin, 0.25f, mTime * 3, 0,
                Sin, 0.25f, mTime * 2, 0,
                One, 1, 0, 0
                );
            g.DrawText("PRESS F1 TO VIEW CREDITS!", Program.FNT_SMALL, new SelbeVel.General.Vector2D(8, 8 + 212), 0, Palette.WHITE);


            // Report text from the app, drawn near the bottom.
            g.DrawText(App.Inst.ReplayReport, Program.FNT_SMALL, new SelbeVel.General.Vector2D(100, 230), 0, Palette.WHITE);
        }

        public override void Update(float aDelta)
        {
            
            mTime += aDelta;
            // Double-speed animation, matching the results screen.
            mCharAnimator.Update(aDelta * 2);

            // Footsteps play only while within 64 px of the screen.
            if (mSideX > -64 && mSideX < App.Display.MainSurface.Width + 64)
                if (mCharAnimator.IsNewFrame() && mCharAnimator.CurrentFrame.Flags.Contains("PlaySound"))
                {
                    Assets.SND_STEP.Play();
                }


            // 120 px per second, turning 96 px past either edge.
            mSideX += aDelta * 60 * 2 * mMovementDir;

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
                // Starts a new run from the first level with no losses and an empty times list,
                // which the results screen lists.
                TestState.levelNumber = 0;
                TestState.losesCount = 0;

                TestState.STAGE_TIMES.Clear();

                // H must be held at the moment Enter is pressed; the choice is marked by a
                // different sound.
                if (Keyboard.IsDown(SelbeVel.General.Key.H))
                {
                    TestState.hellMode = true;
                    Assets.SND_DYING.Play();
                }
                else
                {
                    TestState.hellMode = false;
                    Assets.SND_ITEM.Play();
                }


                SimpleGame.Inst.StateManager.SetNextState(new TestState());
                // Returning here keeps an F1 press in the same frame from replacing the queued
                // game state.
                return;
            }

            if(Keyboard.IsPressed(SelbeVel.General.Key.F1))
            {
                SimpleGame.Inst.StateManager.SetNextState(new CreditsState());
            }
        }
    }
}
