/*
 * Keeps each watched name with its latest value and, once F12 toggles it on, paints them as text
 * lines over a translucent black band. App.Step calls Update after the game's update and Draw
 * after the game's paint, so the band lies over the frame.
 */
using System.Collections.Generic;
using System.Text;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// Keeps the latest value of each watched field; F12 shows or hides them over the frame.
    /// </summary>
    public class ScreenConsole
    {
        public static readonly ScreenConsole Inst = new ScreenConsole();

        private Dictionary<string, object> mFields = new Dictionary<string, object>();
        private bool mVisible;

        /// <summary>
        /// The font the fields are written in.
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// A name watched again overwrites its value, so each name keeps one line.
        /// </summary>
        public void WatchField(string aName, object aValue)
        {
            mFields[aName] = aValue;
        }

        public void Update()
        {
            if (Keyboard.IsPressed(Key.F12))
            {
                mVisible = !mVisible;
            }
        }

        public void Draw(Painter g)
        {
            if (!mVisible || mFields.Count == 0)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> field in mFields)
            {
                text.AppendLine(field.Key + ": " + field.Value);
            }
            // The band is 12 px a field plus 4: three fields give 40 px, from y 24, 2 px above the
            // text.
            g.DrawRectangle(new Rectangle(0, 24, App.Display.MainSurface.Width, mFields.Count * 12 + 4), Palette.BLACK, 0.75f);
            g.DrawText(text.ToString(), Font, new Vector2D(2, 26), 0, Palette.LIGHT_GRAY);
        }
    }
}
