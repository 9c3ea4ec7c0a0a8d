/*
 * Shows a fixed credits text over a full-screen background whose colour shifts with the time spent
 * on this screen. Update advances that clock and, once Enter is seen, plays the item sound and
 * asks the state manager to switch to a new title screen.
 */
using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace ParaParaParanoid
{
    /// <summary>
    /// Who and what made the game; Enter goes back to the title.
    /// </summary>
    public class CreditsState : SimpleGameState
    {
        /// <summary>
        /// A verbatim string, so its blank lines and line breaks are drawn as they stand.
        /// </summary>
        private const string CREDITS =
@"CREDITS


A game made with the SelbeVel engine,

drawn, played and heard through SFML
(Simple and Fast Multimedia Library)
by its SFMLImplementation backend.

Text in DejaVu Sans Mono.";

        /// <summary>
        /// Seconds since this state was made; it starts at zero and only grows.
        /// </summary>
        private float mTime;

        protected override void OnInitialize()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void OnPaint(Painter g, float aDelta)
        {
            // The first colour argument grows by half a unit per second, so the background keeps
            // changing while the screen stays open.
            g.DrawRectangle(new Rectangle(0, 0, App.Display.MainSurface.Width, App.Display.MainSurface.Height),
                Palette.CreateColor(mTime / 2, 0.75f, 0.05f));
            g.DrawText(CREDITS, Program.FNT_SMALL, new Vector2D(16, 32), 0, Palette.WHITE);
            // At y 220, near the foot of the 240-pixel-high main surface.
            g.DrawText("PRESS ENTER TO BACK TO TITLE", Program.FNT_SMALL, new Vector2D(8, 8 + 212), 0, Palette.WHITE);
        }

        public override void Update(float aDelta)
        {
            mTime += aDelta;
            if (Keyboard.IsPressed(Key.Enter))
            {
                Assets.SND_ITEM.Play();
                // The switch is requested here; this state still finishes its current frame.
                SimpleGame.Inst.StateManager.SetNextState(new TitleScreen());
            }
        }
    }
}
