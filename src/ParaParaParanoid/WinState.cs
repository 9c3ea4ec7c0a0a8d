/*
 * Ending screen chosen once on initialize: good if hell mode was played or the level number
 * reached the end of the normal level list, bad otherwise. It draws the matching image, fading to
 * half strength, under text scrolling upward. After 28 seconds or on Enter it moves to the results
 * screen.
 */
using System;
using System.Linq;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.General;
using SelbeVel.General;

namespace ParaParaParanoid
{
    public class WinState : SimpleGameState
    {

        private float mTime;
        /// <summary>
        /// Loaded in OnInitialize and released in OnDispose.
        /// </summary>
        private Bitmap mBitmap;

        private bool mGoodEnding;

        protected override void OnDispose()
        {
            mBitmap.Dispose();
        }
        protected override void OnInitialize()
        {
            // With 5 normal levels, levelNumber 5 gives the good ending and 3 the bad one; hell
            // mode always gives the good one.
            mGoodEnding = TestState.hellMode || !(TestState.levelNumber < Assets.LEVEL_FILES.Count);

            mBitmap = new Bitmap("assets\\images\\" + (mGoodEnding ? "fin_bueno.png" : "fin_malo.png"));
            mBitmap.Load();
        }
        protected override void OnPaint(SelbeVel.Graphics.Painter g, float aDelta)
        {
            // The last value falls by 0.1 per second and stops at 0.5, reached after 5 seconds.
            g.DrawBitmap(mBitmap, 0, 0, 1, 1, Palette.WHITE, Math.Max(0.5f, 1 - mTime * 0.1f));

            if (mGoodEnding)
            {
                // The text starts at y 256 and rises 15 px per second.
                g.DrawText(
@"
                                          
       Maybe I was a bit paranoid,
 but I mustered the strength to learn from
   my errors, I finally got intouch with
   myself, and now I shall never let go.



               GOOD ENDING




















 if you want a real challenge, try
 pressing H + Enter at Title Screen", Program.FNT_SMALL, new Vector2D(0, 256 - mTime * 15), 0, Palette.WHITE);
            }
            else
            {
                g.DrawText(
@"
             They pursued me, 
         they wanted to hurt me...
             I always knew,
      I wish it were simple paranoia,
        but now there is no escape.



               BAD ENDING
    Tip: Try again to reach new levels!", Program.FNT_SMALL, new Vector2D(0, 256 - mTime * 15), 0, Palette.WHITE);
            }

        }
        public override void Update(float aDelta)
        {
            mTime += aDelta;

            // At 28 seconds the text top has reached 256 - 420 = -164.
            if (mTime > 28 || Keyboard.IsPressed(Key.Enter))
            {
                SimpleGame.Inst.StateManager.SetNextState(new TimeScreen());
            }
        }
    }
}
