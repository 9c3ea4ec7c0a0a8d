using SelbeVel.General;
using SelbeVel.Graphics;
using SelbeVel.Graphics.Animation;

namespace ParaParaParanoid
{
    /// <summary>
    /// One frame of the player's past. Its clock runs from its making; each time the clock
    /// passes the frequency, Count drops by one and the snapshot shows, and collides, for that
    /// update: at frequency, 2 x frequency, ... Count x frequency seconds, the player's echoes
    /// Count deep.
    /// </summary>
    public struct AfterImage
    {
        private Vector2D mPos;
        private CharFrame mFrame;
        private int mDir;
        private int mCount;
        private float mFrequency;
        private float mTime;
        private bool mHasEnded;

        public AfterImage(Vector2D aPos, CharFrame aFrame, int aDir, int aCount, float aFrequency)
        {
            mPos = aPos;
            mFrame = aFrame;
            mDir = aDir;
            mCount = aCount;
            mFrequency = aFrequency;
            mTime = 0;
            mHasEnded = false;
        }

        public Vector2D Pos
        {
            get { return mPos; }
        }

        public int Count
        {
            get { return mCount; }
        }

        /// <summary>
        /// True on the update in which the clock passed the frequency.
        /// </summary>
        public bool HasEnded
        {
            get { return mHasEnded; }
        }

        /// <summary>
        /// The oldest echo: the last showing of the snapshot.
        /// </summary>
        public bool IsGood
        {
            get { return mCount <= 0; }
        }

        public void Update(float aDelta)
        {
            mTime += aDelta;
            mHasEnded = mTime >= mFrequency;
            if (mHasEnded)
            {
                mTime -= mFrequency;
                mCount--;
            }
        }

        /// <summary>
        /// Drawn as a pursuer; the good echo as the player once aReveal.
        /// </summary>
        public void Draw(Painter g, int aCameraX, int aCameraY, bool aReveal)
        {
            mFrame.DrawSingle(g, (int)mPos.X - aCameraX, (int)mPos.Y - aCameraY, mDir, 1, "Character",
                IsGood && aReveal ? Assets.PLAYER_IMAGES : Assets.PLAYER_EVIL_IMAGES);
        }
    }
}
