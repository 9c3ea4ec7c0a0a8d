using System;
using System.Diagnostics;
using SelbeVel.Graphics;
using SelbeVel.Misc;

namespace SelbeVel.Gaming.Generic
{
    public class App
    {
        /// <summary>
        /// The longest step that a frame hands on, so a stall does not throw the game forward.
        /// </summary>
        public const float MAX_DELTA = 0.1f;

        private static App mInst;
        private static Display mDisplay;
        private static AppDescriptor mDescriptor;

        public App(AppDescriptor aDescriptor, Display aDisplay)
        {
            mInst = this;
            mDescriptor = aDescriptor;
            mDisplay = aDisplay;
        }

        public static App Inst
        {
            get { return mInst; }
        }

        public static Display Display
        {
            get { return mDisplay; }
        }

        public static AppDescriptor Descriptor
        {
            get { return mDescriptor; }
        }

        /// <summary>
        /// What replays were recorded; nothing records them here.
        /// </summary>
        public string ReplayReport
        {
            get { return ""; }
        }

        /// <summary>
        /// Runs the game a frame at a time until the window is closed, then prints the resources
        /// still in use.
        /// </summary>
        public void Run(SimpleGame aGame)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (mDisplay.BeginFrame())
            {
                float delta = Math.Min((float)clock.Elapsed.TotalSeconds, MAX_DELTA);
                clock.Restart();
                Step(aGame, delta);
            }
            mDisplay.Close();
            Console.Write(ResourceReminder.GetReport());
        }

        /// <summary>
        /// One frame after the input has been read: the game's update, then its paint with the
        /// console over it.
        /// </summary>
        public void Step(SimpleGame aGame, float aDelta)
        {
            aGame.Update(aDelta);
            ScreenConsole.Inst.Update();
            Painter painter = mDisplay.BeginPaint();
            aGame.Paint(painter, aDelta);
            ScreenConsole.Inst.Draw(painter);
            mDisplay.EndPaint();
        }
    }
}
