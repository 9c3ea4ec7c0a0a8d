/*
 * Puts the engine's Display on an SFML window. The game draws on a render texture the size given
 * by the descriptor; EndPaint copies that texture into a window SCALE times larger, through a view
 * of the texture's own size. BeginFrame must open each frame. It reads window events, builds the
 * set of keys down during the frame, and the text typed in it, and passes both to Keyboard. It
 * then reads every joypad into Joypad. BeginPaint clears the surface and resets blending; EndPaint
 * shows the result. After Close, or after the window's close event, BeginFrame returns false.
 */
using System.Collections.Generic;
using System.Text;
using SFML.Graphics;
using SFML.Window;

using SelbeVel.Audio;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;

using Font = SelbeVel.Graphics.Font;
using SFMLKeyboard = SFML.Window.Keyboard;

namespace SFMLImplementation
{
    /// <summary>
    /// The SFML backend: a window at SCALE times the main surface, 60 frames a second at most.
    /// </summary>
    public class SFMLDisplay : Display
    {
        /// <summary>
        /// A 256 by 240 descriptor gives a 768 by 720 window.
        /// </summary>
        private const int SCALE = 3;
        private const int FRAMERATE = 60;

        private static readonly SFML.Graphics.Color BLACK = new SFML.Graphics.Color(0, 0, 0, 255);
        private static readonly RenderStates COPY_STATES = new RenderStates(BlendMode.Alpha);
        /// <summary>
        /// Only these SFML keys reach the engine; key events for any other key are dropped in
        /// BeginFrame.
        /// </summary>
        private static readonly Dictionary<SFMLKeyboard.Key, Key> KEYS = new Dictionary<SFMLKeyboard.Key, Key>
        {
            { SFMLKeyboard.Key.Left, Key.Left },
            { SFMLKeyboard.Key.Right, Key.Right },
            { SFMLKeyboard.Key.Up, Key.Up },
            { SFMLKeyboard.Key.Space, Key.Space },
            { SFMLKeyboard.Key.Return, Key.Enter },
            { SFMLKeyboard.Key.Escape, Key.Escape },
            { SFMLKeyboard.Key.A, Key.A },
            { SFMLKeyboard.Key.Z, Key.Z },
            { SFMLKeyboard.Key.H, Key.H },
            { SFMLKeyboard.Key.F1, Key.F1 },
            { SFMLKeyboard.Key.F12, Key.F12 }
        };
        // The joystick axis read as each stick's horizontal axis.
        private static readonly Joystick.Axis[] STICK_AXES = { Joystick.Axis.X, Joystick.Axis.U };

        /// <summary>
        /// Kept from one frame to the next by key press and release events.
        /// </summary>
        private RenderWindow mWindow;
        private SFMLSurface mSurface;
        private SFMLPainter mPainter;
        /// <summary>
        /// Shows the surface's texture in the window; its texture is set once in the constructor.
        /// </summary>
        private Sprite mSurfaceSprite = new Sprite();
        private bool mClosed;
        private HashSet<Key> mHeldKeys = new HashSet<Key>();
        // The keys down at any moment of this frame, so a tap within one frame still counts.
        private HashSet<Key> mFrameKeys = new HashSet<Key>();
        /// <summary>
        /// Emptied at the start of every frame, so it holds only that frame's typed characters.
        /// </summary>
        private StringBuilder mTypedText = new StringBuilder();
        /// <summary>
        /// Refilled for each pad in ReadJoypads before that pad's state is passed on.
        /// </summary>
        private float[] mHAxes = new float[Joypad.MAX_STICKS];
        private bool[] mButtons = new bool[Joypad.MAX_BUTTONS];

        /// <summary>
        /// Opens the window, titled aDescriptor.Title, over a main surface of the descriptor's size.
        /// </summary>
        public SFMLDisplay(AppDescriptor aDescriptor)
        {
            uint width = (uint)aDescriptor.Width;
            uint height = (uint)aDescriptor.Height;
            // The window is SCALE times the logical size in each direction.
            mWindow = new RenderWindow(new VideoMode(width * SCALE, height * SCALE), aDescriptor.Title);
            mWindow.SetFramerateLimit(FRAMERATE);
            // The view covers only the logical size, so the surface sprite drawn at the origin
            // fills the whole, larger window. SFML copies the view into the window, so disposing
            // it here does not undo it.
            using (View view = new View(new FloatRect(0, 0, width, height)))
            {
                mWindow.SetView(view);
            }
            mSurface = new SFMLSurface(aDescriptor.Width, aDescriptor.Height);
            mPainter = new SFMLPainter(mSurface.Target);
            // Set once: the render texture keeps the same texture object, and every EndPaint draws
            // its current contents.
            mSurfaceSprite.Texture = mSurface.Target.Texture;
        }

        public override Surface MainSurface
        {
            get { return mSurface; }
        }

        public override IBitmap CreateBitmap(int aWidth, int aHeight)
        {
            return new SFMLBitmap(aWidth, aHeight);
        }

        public override IBitmap LoadBitmap(string aPath)
        {
            return new SFMLBitmap(aPath);
        }

        public override Font LoadFont(string aPath, int aSize)
        {
            return new SFMLFont(aPath, aSize);
        }

        public override Sound LoadSound(string aPath)
        {
            return new SFMLSound(aPath);
        }

        public override MusicPlayer CreateMusicPlayer(string aFolder)
        {
            return new SFMLMusicPlayer(aFolder);
        }

        public override bool BeginFrame()
        {
            // Once closed, no events are polled and no input is updated.
            if (mClosed)
            {
                return false;
            }
            mTypedText.Clear();
            mFrameKeys.Clear();
            // The frame starts with every key still held from earlier frames.
            mFrameKeys.UnionWith(mHeldKeys);
            Event e;
            while (mWindow.PollEvent(out e))
            {
                Key key;
                switch (e.Type)
                {
                    case EventType.Closed:
                        mClosed = true;
                        break;
                    case EventType.KeyPressed:
                        if (KEYS.TryGetValue(e.KeyCode, out key))
                        {
                            mHeldKeys.Add(key);
                            // Added to both sets. A release removes the key only from mHeldKeys,
                            // so a key pressed and released between two frames still counts for
                            // this frame: press then release of A leaves mHeldKeys empty and
                            // mFrameKeys holding A.
                            mFrameKeys.Add(key);
                        }
                        break;
                    case EventType.KeyReleased:
                        if (KEYS.TryGetValue(e.KeyCode, out key))
                        {
                            mHeldKeys.Remove(key);
                        }
                        break;
                    case EventType.TextEntered:
                        // Only valid Unicode scalar values are appended; anything else, such as a
                        // lone surrogate, is skipped.
                        if (Rune.IsValid(e.Unicode))
                        {
                            mTypedText.Append(new Rune(e.Unicode).ToString());
                        }
                        break;
                    case EventType.LostFocus:
                        // Release events for keys let go while the window is unfocused may never
                        // arrive, so held keys are forgotten here. Keys already added to this
                        // frame's set stay in it.
                        mHeldKeys.Clear();
                        break;
                }
            }
            // Input is passed on even on the frame in which the window was closed.
            SelbeVel.Gaming.Generic.Keyboard.SetState(mFrameKeys, mTypedText.ToString());
            ReadJoypads();
            // False when a close event came during this frame.
            return !mClosed;
        }

        /// <summary>
        /// Clears the main surface to black and sets the painter back to the alpha blend mode.
        /// </summary>
        public override Painter BeginPaint()
        {
            mSurface.Target.Clear(BLACK);
            // Without this reset, a blend mode left set in the last frame would carry into this
            // one.
            mPainter.AddBlendModeChange(BLEND_MODE.ALPHA);
            return mPainter;
        }

        public override void EndPaint()
        {
            // Finishes the drawing on the render texture, so its texture holds this frame's
            // picture before it is copied.
            mSurface.Target.Display();
            mWindow.Clear(BLACK);
            // Drawn through the view set in the constructor, which scales it SCALE times to fill
            // the window.
            mWindow.Draw(mSurfaceSprite, COPY_STATES);
            mWindow.Display();
        }

        /// <summary>
        /// Closes the window and frees the main surface; BeginFrame is false from then on.
        /// </summary>
        public override void Close()
        {
            // Set before anything is freed, so BeginFrame reports the end from now on.
            mClosed = true;
            mSurface.Dispose();
            mWindow.Dispose();
        }

        private void ReadJoypads()
        {
            // Refreshes SFML's joystick state before it is read below.
            Joystick.Update();
            for (uint pad = 0; pad < Joypad.MAX_PADS; pad++)
            {
                bool connected = Joystick.IsConnected(pad);
                for (int stick = 0; stick < Joypad.MAX_STICKS; stick++)
                {
                    // SFML gives axis positions from -100 to 100, so dividing by 100 gives -1 to
                    // 1; for example 50 becomes 0.5. A pad that is not connected reads 0.
                    mHAxes[stick] = connected ? Joystick.GetAxisPosition(pad, STICK_AXES[stick]) / 100 : 0;
                }
                for (uint button = 0; button < Joypad.MAX_BUTTONS; button++)
                {
                    // A pad that is not connected reads every button as up.
                    mButtons[button] = connected && Joystick.IsButtonPressed(pad, button);
                }
                // Each pad from 0 to Joypad.MAX_PADS - 1 gets a state, connected or not.
                Joypad.SetState((int)pad, mHAxes, mButtons);
            }
        }
    }
}
