using SelbeVel.Gaming.Platforms;

namespace ParaParaParanoid
{
    /// <summary>
    /// A tile of a level; the default one is VOID.
    /// </summary>
    public struct Tile : IBasicTile
    {
        private enum KIND { VOID, SOLID, PLATFORM, JUMP, DAMAGE, SPEED }

        public static readonly Tile VOID = new Tile(KIND.VOID, 0);
        public static readonly Tile SOLID = new Tile(KIND.SOLID, 0);
        /// <summary>
        /// Solid from up only: stood on, and passed from below.
        /// </summary>
        public static readonly Tile PLATFORM = new Tile(KIND.PLATFORM, 0);
        public static readonly Tile JUMP = new Tile(KIND.JUMP, 0);
        public static readonly Tile DAMAGE = new Tile(KIND.DAMAGE, 0);

        private KIND mKind;
        private float mVelValue;

        private Tile(KIND aKind, float aVelValue)
        {
            mKind = aKind;
            mVelValue = aVelValue;
        }

        /// <summary>
        /// A tile to pass through that scales the time of whoever is in it by aVelValue.
        /// </summary>
        public static Tile GetSpeedTile(float aVelValue)
        {
            return new Tile(KIND.SPEED, aVelValue);
        }

        public bool IsSolid
        {
            get { return mKind == KIND.SOLID || mKind == KIND.JUMP || mKind == KIND.DAMAGE; }
        }

        public bool IsSolidFromLeft
        {
            get { return false; }
        }

        public bool IsSolidFromRight
        {
            get { return false; }
        }

        public bool IsSolidFromUp
        {
            get { return mKind == KIND.PLATFORM; }
        }

        public bool IsSolidFromDown
        {
            get { return false; }
        }

        public bool IsJump
        {
            get { return mKind == KIND.JUMP; }
        }

        public bool IsDamage
        {
            get { return mKind == KIND.DAMAGE; }
        }

        public bool IsSpeedTile
        {
            get { return mKind == KIND.SPEED; }
        }

        public float VelValue
        {
            get { return mVelValue; }
        }
    }
}
