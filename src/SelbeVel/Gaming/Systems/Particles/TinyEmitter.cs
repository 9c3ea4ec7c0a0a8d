using System;
using System.Linq;
using SelbeVel.General;
using SelbeVel.Gaming.General;
using SelbeVel.Gaming.Generic;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Engines.Platforms;

namespace SelbeVel.Gaming.Systems.Particles
{
    #region TinyEmitter

    /// <summary>
    /// A minimal emitter for particles.
    /// </summary>
    public struct TinyEmitter : ITinyParticle, IDrawableWithPainterGameEffect
    {
        #region desc

        /// <summary>
        /// Descriptor of an emitter.
        /// </summary>
        public struct Desc
        {
            #region color enums

            /// <summary>
            /// Tells the way of colors.
            /// </summary>
            public enum COLOR_MODE
            {
                /// <summary>
                /// Two color, first and last one, interpolated.
                /// Use the color func to set the interpolation.
                /// </summary>
                TWO_COLORS_NORMAL,

                /// <summary>
                /// Hue, Saturation and Value variable inital colors.
                /// Use color in ORG format and not directly in RGB.
                /// Use the color func to set the interpolation.
                /// </summary>
                HSV_VARIABLE_INITIAL_COLOR,

                /// <summary>
                /// One single color of the particle.
                /// Use first color to set it.
                /// </summary>
                ONE_SINGLE_COLOR
            }

            #endregion

            #region emission enums

            /// <summary>
            /// Tells the way on which the particle can be placed.
            /// </summary>
            public enum EMISSION_MODE
            {
                /// <summary>
                /// Only at the position of the particle.
                /// </summary>
                POINT,

                /// <summary>
                /// Everywhare in a circle around the particle.
                /// Set the extend with size.
                /// </summary>
                CIRCLE,

                /// <summary>
                /// Everywhere in a rectangle around the particle.
                /// Set the extend with size.
                /// </summary>
                RECTANGLE,

                /// <summary>
                /// Everywhere on the border of a circle around the particle.
                /// Set the extend with size.
                /// </summary>
                RING,

                /// <summary>
                /// Only on a horizontal line.
                /// Set the extend with size.X.
                /// </summary>
                H_LINE,

                /// <summary>
                /// Only on a vertical line.
                /// Set the extend with size.Y.
                /// </summary>
                V_LINE
            }

            #endregion

            #region membres

            private string mName;

            private BLEND_MODE mBlendMode;

            // Color
            private COLOR_MODE mColorMode;

            // Inital Values
            private int mFacing;
            private Image[] mAnimImages;
            private bool mAnimMode;
            private Interpolation.Function mAnimFunc;
            private float mInitialWait;

            // Emission
            private uint mMaxParticles;
            private Vector3D mBounceValues;
            private bool mAttachedParticles;
            private float mLifeTime;
            private EMISSION_MODE mEmissionMode;
            private Vector2D mEmissionSize;
            private float mEmissionFrequency;

            private float mEmissionAngleBase;
            private float mEmissionAngleVariation;

            private bool mEmissionRotationBasedOnAngle;
            private float mEmissionRotationBase;
            private float mEmissionRotationVariation;

            private float mEmissionForceBase;
            private float mEmissionForceVariation;

            // Particle settings.
            private float mParticlesLifeBase;
            private float mParticlesLifeVariation;

            private float mParticlesScaleBase;
            private float mParticlesScaleVariation;
            private float mParticlesScaleScale;
            private Interpolation.Function mParticlesScaleFunc;

            private float mParticlesScaleXBase;
            private float mParticlesScaleXVariation;
            private float mParticlesScaleXScale;
            private float mParticlesScaleXOffset;
            private Interpolation.Function mParticlesScaleXFunc;

            private float mParticlesScaleYBase;
            private float mParticlesScaleYVariation;
            private float mParticlesScaleYScale;
            private float mParticlesScaleYOffset;
            private Interpolation.Function mParticlesScaleYFunc;

            private float mParticlesSpinBase;
            private float mParticlesSpinVariation;
            private float mParticlesSpinScale;
            private Interpolation.Function mParticlesSpinFunc;

            private float mParticlesRandomMotionBase;
            private float mParticlesRandomMotionVariation;
            private float mParticlesRandomMotionScale;
            private Interpolation.Function mParticlesRandomMotionFunc;

            private float mParticlesFrictionBase;
            private float mParticlesFrictionVariation;

            private float mParticlesAccelAngleBase;
            private float mParticlesAccelAngleVariation;
            private float mParticlesAccelForceBase;
            private float mParticlesAccelForceVariation;

            // Colors and Alpha
            private Color mFirstColor;
            private Color mLastColor;

            private float mHSVColorBase;
            private float mHSVColorVariation;

            private float mHSVSaturationMin;
            private float mHSVSaturationMax;
            private float mHSVValueMin;
            private float mHSVValueMax;

            private Interpolation.Function mColorFunc;

            private Interpolation.Function mAlphaFunc;
            private float mAlpha;
            private float mAlphaVariation;

            #endregion

            #region properties

            /// <summary>
            /// Name of the emitter.
            /// </summary>
            public string Name
            {
                get { return mName; }
                set { mName = value; }
            }

            /// <summary>
            /// The blend mode of all particles.
            /// </summary>
            public BLEND_MODE BlendMode
            {
                get { return mBlendMode; }
                set { mBlendMode = value; }
            }

            /// <summary>
            /// The color of the particles.
            /// </summary>
            public COLOR_MODE ColorMode
            {
                get { return mColorMode; }
                set { mColorMode = value; }
            }

            // Inital values:

            /// <summary>
            /// Applied scale on the x axis, 1 or -1.
            /// </summary>
            public int Facing
            {
                get { return mFacing; }
                // Only the sign is kept. Any positive value becomes 1 and any negative value
                // becomes -1. Zero stays 0, which leaves unmirrored spawning, but it also sets the
                // Y scale to zero when rotation follows the angle.
                set { mFacing = Math.Sign(value); }
            }

            /// <summary>
            /// The array of images for the particles.
            /// </summary>
            public Image[] AnimImages
            {
                get { return mAnimImages; }
                set { mAnimImages = value; }
            }

            /// <summary>
            /// True if the particles will be animated.
            /// </summary>
            public bool AnimMode
            {
                // There is no setter. The Test preset sets the field directly.
                get { return mAnimMode; }
            }

            /// <summary>
            /// The interpolation function for the animation.
            /// </summary>
            public Interpolation.Function AnimationFunc
            {
                get { return mAnimFunc; }
                set { mAnimFunc = value; }
            }

            /// <summary>
            /// The time to wait until emission.
            /// </summary>
            public float InitialWait
            {
                get { return mInitialWait; }
                set { mInitialWait = value; }
            }

            #endregion

            #region prop emission

            /// <summary>
            /// The maximum number of alive particles.
            /// </summary>
            public UInt32 MaxParticles
            {
                get { return mMaxParticles; }
                set { mMaxParticles = value; }
            }

            /// <summary>
            /// The value that tells by how much the velocity 
            /// is inverted and multiplied if there is a conlision.
            /// </summary>
            public Vector3D BounceValues
            {
                get { return mBounceValues; }
                set { mBounceValues = value; }
            }

            /// <summary>
            /// If true then the emitter is attached to the corrospondent particle,
            /// so if the particle moves (for example if it have velocity), so the 
            /// emitter will be moved after it.
            /// </summary>
            public bool AttachedParticles
            {
                get { return mAttachedParticles; }
                set { mAttachedParticles = value; }
            }

            /// <summary>
            /// The life time of the emitter.
            /// </summary>
            public float LifeTime
            {
                get { return mLifeTime; }
                set { mLifeTime = value; }
            }

            /// <summary>
            /// The point on which the particles arise.
            /// </summary>
            public EMISSION_MODE EmissionMode
            {
                get { return mEmissionMode; }
                set { mEmissionMode = value; }
            }

            /// <summary>
            /// The size of the point on which the particles arise,
            /// allowing to arise around, in a rectangle or along a wanted extension.
            /// </summary>
            public Vector2D EmissionSize
            {
                get { return mEmissionSize; }
                set { mEmissionSize = value; }
            }

            /// <summary>
            /// A delay time for the arising of a new particle.
            /// </summary>
            public float EmissionFrequency
            {
                get { return mEmissionFrequency; }
                set { mEmissionFrequency = value; }
            }

            /// <summary>
            /// The angle on which the particles fly.
            /// </summary>
            public float EmissionAngleBase
            {
                get { return mEmissionAngleBase; }
                set { mEmissionAngleBase = value; }
            }

            /// <summary>
            /// The variation of the flying angle, so a range of where particles can fly.
            /// </summary>
            public float EmissionAngleVariation
            {
                get { return mEmissionAngleVariation; }
                set { mEmissionAngleVariation = value; }
            }

            /// <summary>
            /// True if the base of the rotative angle is the start 'flying' angle.
            /// </summary>
            public bool EmissionRotationBasedOnAngle
            {
                get { return mEmissionRotationBasedOnAngle; }
                set { mEmissionRotationBasedOnAngle = value; }
            }

            /// <summary>
            /// The base angle for rotating the particles.
            /// </summary>
            public float EmissionRotationBase
            {
                get { return mEmissionRotationBase; }
                set { mEmissionRotationBase = value; }
            }

            /// <summary>
            /// The variation of the rotation of the particles,
            /// so a range of different rotative angles on which the 
            /// particles can start on.
            /// </summary>
            public float EmissionRotationVariation
            {
                get { return mEmissionRotationVariation; }
                set { mEmissionRotationVariation = value; }
            }

            /// <summary>
            /// The force of the particles when they are created.
            /// </summary>
            public float EmissionForceBase
            {
                get { return mEmissionForceBase; }
                set { mEmissionForceBase = value; }
            }

            /// <summary>
            /// The force variation of the particles so a range on which are the 
            /// different forces.
            /// </summary>
            public float EmissionForceVariation
            {
                get { return mEmissionForceVariation; }
                set { mEmissionForceVariation = value; }
            }

            #endregion

            #region prop particle

            /// <summary>
            /// The life of the particle.
            /// </summary>
            public float ParticlesLifeBase
            {
                get { return mParticlesLifeBase; }
                set { mParticlesLifeBase = value; }
            }

            /// <summary>
            /// The life variation of the particle,
            /// so a range on which the particles randomly can have temporal 
            /// lives.
            /// </summary>
            public float ParticlesLifeVariation
            {
                get { return mParticlesLifeVariation; }
                set { mParticlesLifeVariation = value; }
            }

            /// <summary>
            /// The base scale of the particles,
            /// it effects all axes simultaneously.
            /// </summary>
            public float ParticlesScaleBase
            {
                get { return mParticlesScaleBase; }
                set { mParticlesScaleBase = value; }
            }

            /// <summary>
            /// The variation of the scale of the particles,
            /// so a range on which the particles can be randomly scaled.
            /// </summary>
            public float ParticlesScaleVariation
            {
                get { return mParticlesScaleVariation; }
                set { mParticlesScaleVariation = value; }
            }

            /// <summary>
            /// The scale of the scale over the live,
            /// the particle have to change biggest or smaller from
            /// the beginning to the end of his real life,
            /// the scale is constante over the time.
            /// </summary>
            public float ParticlesScaleScale
            {
                get { return mParticlesScaleScale; }
                set { mParticlesScaleScale = value; }
            }

            /// <summary>
            /// The interpolation function for the scale change over time.
            /// </summary>
            public Interpolation.Function ParticlesScaleFunc
            {
                get { return mParticlesScaleFunc; }
                set { mParticlesScaleFunc = value; }
            }

            /// <summary>
            /// The base scale for the width of the particles.
            /// The particle can spin but the scale stays the same
            /// for the axes.
            /// </summary>
            public float ParticlesScaleXBase
            {
                get { return mParticlesScaleXBase; }
                set { mParticlesScaleXBase = value; }
            }

            /// <summary>
            /// Tha variation in the scale over width.
            /// </summary>
            public float ParticlesScaleXVariation
            {
                get { return mParticlesScaleXVariation; }
                set { mParticlesScaleXVariation = value; }
            }

            /// <summary>
            /// The scale over the life.
            /// </summary>
            public float ParticlesScaleXScale
            {
                get { return mParticlesScaleXScale; }
                set { mParticlesScaleXScale = value; }
            }

            /// <summary>
            /// The offset for the scale for the width.
            /// </summary>
            public float ParticlesScaleXOffset
            {
                get { return mParticlesScaleXOffset; }
                set { mParticlesScaleXOffset = value; }
            }

            /// <summary>
            /// The interpolation function of the scale over the width.
            /// </summary>
            public Interpolation.Function ParticlesScaleXFunc
            {
                get { return mParticlesScaleXFunc; }
                set { mParticlesScaleXFunc = value; }
            }

            /// <summary>
            /// Base scale of the particle in y axe,
            /// so height.
            /// </summary>
            public float ParticlesScaleYBase
            {
                get { return mParticlesScaleYBase; }
                set { mParticlesScaleYBase = value; }
            }

            /// <summary>
            /// The variation of the y axe base scale.
            /// </summary>
            public float ParticlesScaleYVariation
            {
                get { return mParticlesScaleYVariation; }
                set { mParticlesScaleYVariation = value; }
            }

            /// <summary>
            /// Scale of y axe, so the height, over time.
            /// </summary>
            public float ParticlesScaleYScale
            {
                get { return mParticlesScaleYScale; }
                set { mParticlesScaleYScale = value; }
            }

            /// <summary>
            /// The offset for the scale for the height.
            /// </summary>
            public float ParticlesScaleYOffset
            {
                get { return mParticlesScaleYOffset; }
                set { mParticlesScaleYOffset = value; }
            }

            /// <summary>
            /// The interpolation function of the scale of the particle 
            /// over its live on y axe.
            /// </summary>
            public Interpolation.Function ParticlesScaleYFunc
            {
                get { return mParticlesScaleYFunc; }
                set { mParticlesScaleYFunc = value; }
            }

            /// <summary>
            /// The base inital spin of the particles,
            /// so from which angle to spin and how.
            /// </summary>
            public float ParticlesSpinBase
            {
                get { return mParticlesSpinBase; }
                set { mParticlesSpinBase = value; }
            }

            /// <summary>
            /// The variation of the inital spin of the particle,
            /// so which are the extremities of the spining.
            /// </summary>
            public float ParticlesSpinVariation
            {
                get { return mParticlesSpinVariation; }
                set { mParticlesSpinVariation = value; }
            }

            /// <summary>
            /// The scale of the spin of the particle.
            /// </summary>
            public float ParticlesSpinScale
            {
                get { return mParticlesSpinScale; }
                set { mParticlesSpinScale = value; }
            }

            /// <summary>
            /// The interpolation function of the spin.
            /// </summary>
            public Interpolation.Function ParticlesSpinFunc
            {
                get { return mParticlesSpinFunc; }
                set { mParticlesSpinFunc = value; }
            }

            /// <summary>
            /// The base value for the random motion of a particle.
            /// </summary>
            public float ParticlesRandomMotionBase
            {
                get { return mParticlesRandomMotionBase; }
                set { mParticlesRandomMotionBase = value; }
            }

            /// <summary>
            /// The variation on the random motion of 
            /// the partcile.
            /// </summary>
            public float ParticlesRandomMotionVariation
            {
                get { return mParticlesRandomMotionVariation; }
                set { mParticlesRandomMotionVariation = value; }
            }

            /// <summary>
            /// The scale of the random motion, so 
            /// how much the particle is random.
            /// </summary>
            public float ParticlesRandomMotionScale
            {
                get { return mParticlesRandomMotionScale; }
                set { mParticlesRandomMotionScale = value; }
            }

            /// <summary>
            /// The interpolation function for the random motion.
            /// </summary>
            public Interpolation.Function ParticlesRandomMotionFunc
            {
                get { return mParticlesRandomMotionFunc; }
                set { mParticlesRandomMotionFunc = value; }
            }

            /// <summary>
            /// The particles can be subject to friction, so this is the 
            /// inverted and multiplied base value for the force of friction.
            /// </summary>
            public float ParticlesFrictionBase
            {
                get { return mParticlesFrictionBase; }
                set { mParticlesFrictionBase = value; }
            }

            /// <summary>
            /// The variation of the friction of the particles.
            /// </summary>
            public float ParticlesFrictionVariation
            {
                get { return mParticlesFrictionVariation; }
                set { mParticlesFrictionVariation = value; }
            }

            /// <summary>
            /// The particles can have optional acceleration,
            /// so the changing of the velocity of the particle over its life,
            /// the base value is its angle.
            /// </summary>
            public float ParticlesAccelAngleBase
            {
                get { return mParticlesAccelAngleBase; }
                set { mParticlesAccelAngleBase = value; }
            }

            /// <summary>
            /// The variation of the angle of acceleration.
            /// </summary>
            public float ParticlesAccelAngleVariation
            {
                get { return mParticlesAccelAngleVariation; }
                set { mParticlesAccelAngleVariation = value; }
            }

            /// <summary>
            /// The base value of the force of the acceleration of the particle.
            /// </summary>
            public float ParticlesAccelForceBase
            {
                get { return mParticlesAccelForceBase; }
                set { mParticlesAccelForceBase = value; }
            }

            /// <summary>
            /// The variation of the value of the force of the acceleration.
            /// </summary>
            public float ParticlesAccelForceVariation
            {
                get { return mParticlesAccelForceVariation; }
                set { mParticlesAccelForceVariation = value; }
            }

            #endregion

            #region prop color

            /// <summary>
            /// The first color, also constant color,
            /// of the particle/s.
            /// </summary>
            public Color FirstColor
            {
                get { return mFirstColor; }
                set { mFirstColor = value; }
            }

            /// <summary>
            /// The last color of the particle/s.
            /// </summary>
            public Color LastColor
            {
                get { return mLastColor; }
                set { mLastColor = value; }
            }

            /// <summary>
            /// The base Hue of the initial random Hue value for the color of the particle,
            /// in ORG format, not in RGB.
            /// </summary>
            public float HSVColorBase
            {
                get { return mHSVColorBase; }
                set { mHSVColorBase = value; }
            }

            /// <summary>
            /// The variation of the Hue of the initial random Hue value for the color of the particle,
            /// in ORG format, not in RGB.
            /// </summary>
            public float HSVColorVariation
            {
                get { return mHSVColorVariation; }
                set { mHSVColorVariation = value; }
            }

            /// <summary>
            /// The minimum of the initial random Saturation value of the color of the particle,
            /// in ORG format, not in RGB.
            /// </summary>
            public float HSVSaturationMin
            {
                get { return mHSVSaturationMin; }
                // The HSV bounds can only be set through SetHSVValues, which checks them and turns
                // each maximum into a range.
                private set { mHSVSaturationMin = value; }
            }

            /// <summary>
            /// The range of the initial random Saturation value of the color of the particle,
            /// above the minimum, in ORG format, not in RGB.
            /// </summary>
            public float HSVSaturationMax
            {
                get { return mHSVSaturationMax; }
                private set { mHSVSaturationMax = value; }
            }

            /// <summary>
            /// The minimum of the initial random Value of the color of the particle,
            /// in ORG format, not in RGB.
            /// </summary>
            public float HSVValueMin
            {
                get { return mHSVValueMin; }
                private set { mHSVValueMin = value; }
            }

            /// <summary>
            /// The range of the initial random Value of the color of the particle,
            /// above the minimum, in ORG format, not in RGB.
            /// </summary>
            public float HSVValueMax
            {
                get { return mHSVValueMax; }
                private set { mHSVValueMax = value; }
            }

            /// <summary>
            /// Sets the initial values of a color in ORG format, 
            /// not in RGB.
            /// </summary>
            /// <param name="aColorBase">Base for Hue.</param>
            /// <param name="aColorVariation">Variation for Hue.</param>
            /// <param name="aSaturationMin">Minimum for Saturation.</param>
            /// <param name="aSaturationMax">Maximum for Saturation.</param>
            /// <param name="aValueMin">Minimum for Value.</param>
            /// <param name="aValueMax">Maximum for Value.</param>
            public void SetHSVValues(float aColorBase, float aColorVariation,
                float aSaturationMin, float aSaturationMax,
                float aValueMin, float aValueMax)
            {
                // Only the minimum is checked against zero and only the maximum against one.
                // Together with the order checks below, this keeps both bounds within 0 to 1.
                if (aSaturationMin < 0)
                    throw new ArgumentOutOfRangeException("Saturation min must be greater or equals than zero.");

                if (aSaturationMax > 1)
                    throw new ArgumentOutOfRangeException("Saturation max must be smaller or equals than one.");

                if (aValueMin < 0)
                    throw new ArgumentOutOfRangeException("Value min must be greater or equals than zero.");

                if (aValueMax > 1)
                    throw new ArgumentOutOfRangeException("Value max must be smaller or equals than one.");

                if (aSaturationMin > aSaturationMax)
                    throw new ArgumentException("Saturation min must be smaller or equals than Saturation max.");

                if (aValueMin > aValueMax)
                    throw new ArgumentException("Value min must be smaller or equals than Value max.");

                HSVColorBase = aColorBase;
                HSVColorVariation = aColorVariation;

                HSVSaturationMin = aSaturationMin;
                // The maximum is stored as a range above the minimum, not as an absolute value.
                // Passing 0.25 and 0.75 stores 0.25 and 0.5, which the spawn uses as min +
                // rand(range).
                HSVSaturationMax = aSaturationMax - aSaturationMin;

                HSVValueMin = aValueMin;
                // The value is kept the same way as saturation: as the width above the minimum.
                HSVValueMax = aValueMax - aValueMin;
            }

            /// <summary>
            /// The color change over the life of the particle(s).
            /// </summary>
            public Interpolation.Function ColorFunc
            {
                get { return mColorFunc; }
                set { mColorFunc = value; }
            }

            /// <summary>
            /// The change over time of the alpha of the particle(s).
            /// </summary>
            public Interpolation.Function AlphaFunc
            {
                get { return mAlphaFunc; }
                set { mAlphaFunc = value; }
            }

            /// <summary>
            /// The base value of the alpha of the particle(s).
            /// </summary>
            public float Alpha
            {
                get { return mAlpha; }
                set { mAlpha = value; }
            }

            /// <summary>
            /// The variation of the alpha of the particle(s).
            /// </summary>
            public float AlphaVariation
            {
                get { return mAlphaVariation; }
                set { mAlphaVariation = value; }
            }

            #endregion

            #region preset

            /// <summary>
            /// Default empty descriptor, needed for setting the values.
            /// </summary>
            public static Desc Default
            {
                get
                {
                    Desc vDesc = new Desc();

                    vDesc.Name = "";

                    vDesc.BlendMode = BLEND_MODE.ADD;

                    vDesc.ColorMode = COLOR_MODE.ONE_SINGLE_COLOR;

                    vDesc.FirstColor = Palette.WHITE;
                    vDesc.LastColor = Palette.BLUE;
                    vDesc.ColorFunc = Interpolation.Linear;

                    // The Default preset passes ranges of zero, so saturation and value stay at
                    // exactly 1.
                    vDesc.SetHSVValues(0, 0,
                        1, 1,
                        1, 1);

                    vDesc.Alpha = 1;
                    vDesc.AlphaVariation = 0;
                    vDesc.AlphaFunc = Interpolation.Inverse;

                    vDesc.Facing = 1;

                    vDesc.InitialWait = 0;

                    vDesc.AnimImages = new Image[] { DefaultAssets.Images.Pixel };
                    vDesc.AnimationFunc = Interpolation.Linear;

                    vDesc.MaxParticles = 60;

                    // Each bounce reverses the hit velocity component and halves it.
                    vDesc.BounceValues = Vector3D.Negative * 0.5f;

                    // With a frequency of 1/60 and a maximum of 60, at most one new particle is
                    // credited per 1/60 s.
                    vDesc.EmissionFrequency = 1f / 60;
                    vDesc.LifeTime = 3;
                    vDesc.AttachedParticles = false;

                    vDesc.EmissionMode = EMISSION_MODE.POINT;
                    vDesc.EmissionSize = Vector2D.One * 16;

                    vDesc.EmissionAngleBase = 0;
                    vDesc.EmissionAngleVariation = MathBasics.PI2;

                    vDesc.EmissionForceBase = 30;
                    vDesc.EmissionForceVariation = 30;

                    vDesc.EmissionRotationBasedOnAngle = false;
                    vDesc.EmissionRotationBase = 0;
                    vDesc.EmissionRotationVariation = MathBasics.PI2;

                    vDesc.ParticlesLifeBase = 0.75f;
                    vDesc.ParticlesLifeVariation = 1f / 2;

                    vDesc.ParticlesAccelAngleBase = MathBasics.DegToRad(270);
                    vDesc.ParticlesAccelAngleVariation = 0;
                    vDesc.ParticlesAccelForceBase = 60;
                    vDesc.ParticlesAccelForceVariation = 0;

                    vDesc.ParticlesFrictionBase = 60;
                    vDesc.ParticlesFrictionVariation = 0;

                    vDesc.ParticlesRandomMotionBase = 60;
                    vDesc.ParticlesRandomMotionVariation = 0;
                    vDesc.ParticlesRandomMotionScale = 1;
                    vDesc.ParticlesRandomMotionFunc = Interpolation.Linear;

                    vDesc.ParticlesScaleBase = 3f / 2;
                    vDesc.ParticlesScaleVariation = 1;
                    vDesc.ParticlesScaleScale = 1;
                    vDesc.ParticlesScaleFunc = Interpolation.One;

                    vDesc.ParticlesScaleXBase = 1;
                    vDesc.ParticlesScaleXVariation = 0;
                    vDesc.ParticlesScaleXOffset = 1;
                    vDesc.ParticlesScaleXScale = 0;
                    vDesc.ParticlesScaleXFunc = Interpolation.Zero;

                    vDesc.ParticlesScaleYBase = 1;
                    vDesc.ParticlesScaleYVariation = 0;
                    vDesc.ParticlesScaleYOffset = 1;
                    vDesc.ParticlesScaleYScale = 0;
                    vDesc.ParticlesScaleYFunc = Interpolation.Zero;

                    vDesc.ParticlesSpinBase = 0;
                    vDesc.ParticlesSpinVariation = MathBasics.PI2;
                    vDesc.ParticlesSpinScale = 1;
                    vDesc.ParticlesSpinFunc = Interpolation.Linear;

                    return vDesc;
                }
            }

            /// <summary>
            /// Test descriptor.
            /// </summary>
            public static Desc Test
            {
                get
                {
                    Desc vDesc = Default;

                    vDesc.BlendMode = BLEND_MODE.ADD;

                    vDesc.ColorMode = COLOR_MODE.HSV_VARIABLE_INITIAL_COLOR;

                    // Hue varies across the full PI2 range, while saturation and value are fixed.
                    // The colour mode is changed again below, so Draw ignores these spawn colours.
                    vDesc.SetHSVValues(0, MathBasics.PI2,
                        .5f, .5f,
                        1, 1);

                    // This second assignment replaces HSV_VARIABLE_INITIAL_COLOR, so the Test
                    // preset draws with FirstColor and LastColor.
                    vDesc.ColorMode = COLOR_MODE.TWO_COLORS_NORMAL;

                    vDesc.Facing = 1;

                    vDesc.InitialWait = 0;

                    vDesc.AnimImages = new Image[] { DefaultAssets.Images.Pixel, DefaultAssets.Images.S };
                    // The backing field is written directly because AnimMode has no setter.
                    vDesc.mAnimMode = true;
                    vDesc.AnimationFunc = Interpolation.Linear;

                    vDesc.MaxParticles = 60;

                    vDesc.BounceValues = Vector3D.Negative * 0.75f;

                    vDesc.EmissionFrequency = 1f / 60;
                    vDesc.LifeTime = 10;
                    vDesc.AttachedParticles = false;

                    vDesc.EmissionMode = EMISSION_MODE.RING;
                    vDesc.EmissionSize = new Vector2D(32, 16);

                    vDesc.EmissionAngleBase = 0;
                    vDesc.EmissionAngleVariation = MathBasics.PI2;

                    vDesc.EmissionForceBase = 0;
                    vDesc.EmissionForceVariation = 0;

                    vDesc.EmissionRotationBasedOnAngle = false;
                    vDesc.EmissionRotationBase = 0;
                    vDesc.EmissionRotationVariation = 0;

                    vDesc.ParticlesLifeBase = 2;
                    vDesc.ParticlesLifeVariation = 3;

                    vDesc.ParticlesScaleBase = 1;
                    vDesc.ParticlesScaleVariation = 0;
                    vDesc.ParticlesScaleScale = 1;
                    vDesc.ParticlesScaleFunc = Interpolation.One;

                    vDesc.ParticlesScaleXBase = 1;
                    vDesc.ParticlesScaleXVariation = 0f;
                    vDesc.ParticlesScaleXOffset = 0;
                    vDesc.ParticlesScaleXScale = 1;
                    vDesc.ParticlesScaleXFunc = Interpolation.One;

                    vDesc.ParticlesScaleYBase = 1;
                    vDesc.ParticlesScaleYVariation = 0;
                    vDesc.ParticlesScaleYOffset = 0;
                    vDesc.ParticlesScaleYScale = 1;
                    vDesc.ParticlesScaleYFunc = Interpolation.One;

                    vDesc.ParticlesSpinBase = 0;
                    vDesc.ParticlesSpinVariation = 0;
                    vDesc.ParticlesSpinScale = 1;
                    vDesc.ParticlesSpinFunc = Interpolation.Linear;

                    vDesc.ParticlesRandomMotionBase = 0;
                    vDesc.ParticlesRandomMotionVariation = 0;
                    vDesc.ParticlesRandomMotionScale = 1;
                    vDesc.ParticlesRandomMotionFunc = Interpolation.Linear;

                    vDesc.ParticlesFrictionBase = 0;
                    vDesc.ParticlesFrictionVariation = 60;

                    vDesc.ParticlesAccelAngleBase = MathBasics.DegToRad(180);
                    vDesc.ParticlesAccelAngleVariation = 0;
                    vDesc.ParticlesAccelForceBase = 60;
                    vDesc.ParticlesAccelForceVariation = 0;

                    vDesc.FirstColor = Palette.YELLOW;
                    vDesc.LastColor = Palette.BLUE;
                    vDesc.ColorFunc = Interpolation.Jump;

                    vDesc.AlphaFunc = Interpolation.Jump;
                    vDesc.AlphaVariation = 0;
                    vDesc.Alpha = 1;

                    return vDesc;
                }
            }

            #endregion
        }

        #endregion

        #region members

        private Desc mDesc;
        private TinyParticle mBaseParticle;
        private ISolidableAtPoint mPhysicRoom;
        private Vector3D mBounceValues;
        private int mDepth;
        private BLEND_MODE mBlendMode;

        private TinyParticle[] mOwnedParticles;
        private bool mEnd;
        private float mLastEmissionTime;
        private bool mFirstUpdate;
        private float mInitialTime;

        #endregion

        #region constructor, destructor

        /// <summary>
        /// Creates a tiny emitter via a wanted descriptor.
        /// </summary>
        /// <param name="aDesc">Descriptor.</param>
        /// <param name="aPos">Initial position.</param>
        /// <param name="aDepth">The wanted depth.</param>
        /// <param name="aPhysicRoom">An optional physic room.</param>
        public TinyEmitter(Desc aDesc, Vector3D aPos, int aDepth = 0, ISolidableAtPoint aPhysicRoom = null)
        {
            mDesc = aDesc;
            // The emitter's own life step is 1 / LifeTime, so LifeTime 3 gives a step of about
            // 0.333 per second. A LifeTime of zero gives an infinite step in float arithmetic
            // instead of throwing.
            mBaseParticle = new TinyParticle(1f / mDesc.LifeTime, aPos, Vector3D.Zero, Vector3D.Zero,
                Vector3D.One, 0, 0, 0, 0, 1, Palette.WHITE, 1);

            mPhysicRoom = aPhysicRoom;
            mBounceValues = mDesc.BounceValues;
            mDepth = aDepth;
            mBlendMode = mDesc.BlendMode;

            // One slot is created per allowed particle. The array length is the hard cap on
            // particles alive at once.
            mOwnedParticles = new TinyParticle[aDesc.MaxParticles];
            mEnd = false;
            mLastEmissionTime = 0;
            mFirstUpdate = true;

            mInitialTime = 0;
        }

        #endregion

        #region func

        /// <summary>
        /// True if all the particles died.
        /// </summary>
        public bool IsEnd { get { return mEnd; } }

        /// <summary>
        /// Ends the emission.
        /// </summary>
        public void EndEmission()
        {
            // mEnd is only set while the initial wait is counting, before any particle spawns.
            // Otherwise, EndEmission only kills the base particle, and Update finishes the
            // emitter once no owned particle is alive.
            if (mInitialTime > 0 && mInitialTime < mDesc.InitialWait)
                mEnd = true;
            mBaseParticle.ForceKill();
        }

        /// <summary>
        /// Destructor of the particle system.
        /// </summary>
        public void Dispose()
        {
            // The references are cleared, but Update and Draw still read mOwnedParticles. Neither
            // should be called after Dispose.
            mPhysicRoom = null;
            mOwnedParticles = null;
        }

        /// <summary>
        /// Defines the position with two values.
        /// </summary>
        /// <param name="aX">The new X position.</param>
        /// <param name="aY">The new Y position.</param>
        public void SetPos(int aX, int aY)
        {
            // Only X and Y are replaced. Z is kept from the current position.
            Pos = new Vector3D(aX, aY, Pos.Z);
        }

        #endregion

        #region prop

        public float Life { get { return mBaseParticle.Life; } }
        public Vector3D Pos { get { return mBaseParticle.Pos; } set { mBaseParticle.Pos = value; } }
        public Vector3D Vel { get { return mBaseParticle.Vel; } set { mBaseParticle.Vel = value; } }
        public Vector3D Accel { get { return mBaseParticle.Accel; } set { mBaseParticle.Accel = value; } }
        public Vector3D Scale { get { return mBaseParticle.Scale; } set { mBaseParticle.Scale = value; } }

        public float Friction { get { return mBaseParticle.Friction; } set { mBaseParticle.Friction = value; } }

        public float Angle { get { return mBaseParticle.Angle; } set { mBaseParticle.Angle = value; } }
        public float Spin { get { return mBaseParticle.Spin; } set { mBaseParticle.Spin = value; } }

        public void SetLifeStep(float aLifeStep)
        {
            mBaseParticle.SetLifeStep(aLifeStep);
        }

        public void ApplyForce(Vector3D aForce)
        {
            mBaseParticle.ApplyForce(aForce);
        }

        #endregion

        #region update

        /// <summary>
        /// Updates the system of particles.
        /// </summary>
        /// <param name="aDelta">Delta time.</param>
        public void Update(float aDelta)
        {
            // While the initial wait runs, nothing moves or spawns, and the delta is only added to
            // mInitialTime. The frame that crosses the wait still returns, so emission starts on
            // the next update.
            if (mInitialTime < mDesc.InitialWait)
            {
                mInitialTime += aDelta;
                return;
            }

            if (mEnd)
                return;

            // The very first update that passes the wait always has one spawn credit, so a
            // particle appears at once rather than after one EmissionFrequency period.
            int vRemainingToCreate = mFirstUpdate ? 1 : 0;
            mFirstUpdate = false;

            mLastEmissionTime += aDelta;

            Vector3D vLastPos;
            bool vCheckCollision;
            Vector3D vNewValue;

            if (mPhysicRoom != null)
            {
                vLastPos = mBaseParticle.Pos;

                mBaseParticle.Update(aDelta);

                vCheckCollision = false;
                vNewValue = Vector3D.One;

                // Each axis is tested separately, X first, then X and Y, then the full position.
                // Only the first axis that hits has its velocity scaled by its bounce value. The
                // others keep a factor of one.
                if (mPhysicRoom.IsSolidAt(new Vector3D(Pos.X, vLastPos.Y, vLastPos.Z)))
                {
                    vCheckCollision = true;
                    vNewValue.X = mBounceValues.X;
                }
                else if (mPhysicRoom.IsSolidAt(new Vector3D(Pos.X, Pos.Y, vLastPos.Z)))
                {
                    vCheckCollision = true;
                    vNewValue.Y = mBounceValues.Y;
                }
                else if (mPhysicRoom.IsSolidAt(Pos))
                {
                    vCheckCollision = true;
                    vNewValue.Z = mBounceValues.Z;
                }

                if (vCheckCollision)
                {
                    // On a hit the move is undone to the previous position before the velocity is
                    // scaled. With BounceValues of Vector3D.Negative * 0.5, the hit component is
                    // reversed at half speed.
                    mBaseParticle.Pos = vLastPos;
                    mBaseParticle.Vel *= vNewValue;
                }
            }
            else
                mBaseParticle.Update(aDelta);

            // Elapsed time is turned into spawn credits, one per EmissionFrequency. The leftover
            // stays in mLastEmissionTime for the next frame. With a frequency of 1/60 and a delta
            // of 0.05, three credits are added and about 0.0833 s remains.
            if (mBaseParticle.IsAlive && mDesc.EmissionFrequency > 0)
                while (vRemainingToCreate < mDesc.MaxParticles && mLastEmissionTime > mDesc.EmissionFrequency)
                {
                    mLastEmissionTime -= mDesc.EmissionFrequency;
                    vRemainingToCreate++;
                }

            int vCountAliveParticles = 0;

            // Slots are reused in place. A dead slot takes a new particle only while spawn credits
            // remain. Live particles are counted so that IsEnd turns true only when none is alive
            // and the base particle is dead too.
            for (int i = 0; i < mOwnedParticles.Length; i++)
            {
                if (mOwnedParticles[i].IsAlive)
                {
                    // Random motion pushes with a force whose length is random, up to scale *
                    // func(life) * RandomMotion. Its direction is fully random, and the push is
                    // applied before the particle's own update.
                    if (mOwnedParticles[i].RandomMotion != 0)
                    {
                        float vRandomForceTemp = Rnd.Inst.GetFloat(mDesc.ParticlesRandomMotionScale
                            * mDesc.ParticlesRandomMotionFunc(mOwnedParticles[i].Life) * mOwnedParticles[i].RandomMotion);
                        Vector2D vTemp = Vector2D.CreateByAngle(Rnd.Inst.GetFloat(MathBasics.PI2)) * vRandomForceTemp;

                        mOwnedParticles[i].ApplyForce(new Vector3D(vTemp.X, vTemp.Y, 0));
                    }
                    mOwnedParticles[i].Update(aDelta);
                    vCountAliveParticles++;
                }
                else if (vRemainingToCreate > 0)
                {
                    #region spawn a new particle in the empty slot

                    // Each "base + (rand(v) - v/2)" draw is centred on the base. Life base 0.75
                    // and variation 0.5 gives a life between 0.5 and 1.0.
                    float vLifeTemp = mDesc.ParticlesLifeBase
                        + (Rnd.Inst.GetFloat(mDesc.ParticlesLifeVariation) - mDesc.ParticlesLifeVariation / 2);

                    // If the drawn life is zero or less, the slot stays empty but still uses up a
                    // credit. This avoids a division by zero or a negative life step in Reset.
                    if (vLifeTemp > 0)
                    {
                        float vAngleTemp = mDesc.EmissionAngleBase
                            + (Rnd.Inst.GetFloat(mDesc.EmissionAngleVariation) - mDesc.EmissionAngleVariation / 2);
                        // When facing left, the flight angle and the acceleration angle are
                        // mirrored about HALF_PI, so the motion is flipped horizontally.
                        if (mDesc.Facing == -1)
                            vAngleTemp = MathBasics.GetRefractedRad(vAngleTemp, MathBasics.HALF_PI);

                        Vector2D vForce = Vector2D.CreateByAngle(vAngleTemp);
                        vForce *= (mDesc.EmissionForceBase
                            + (Rnd.Inst.GetFloat(mDesc.EmissionForceVariation) - mDesc.EmissionForceVariation / 2));

                        float vSpinTemp = mDesc.ParticlesSpinBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesSpinVariation) - mDesc.ParticlesSpinVariation / 2);

                        float vScaleTemp = mDesc.ParticlesScaleBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesScaleVariation) - mDesc.ParticlesScaleVariation / 2);

                        float vScaleXTemp = mDesc.ParticlesScaleXBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesScaleXVariation) - mDesc.ParticlesScaleXVariation / 2);

                        // When facing left and rotation does not follow the angle, the image is
                        // mirrored through a negative X scale. When rotation does follow the
                        // angle, the Facing sign goes into the Y scale in Reset instead.
                        if (mDesc.Facing == -1 && !mDesc.EmissionRotationBasedOnAngle)
                            vScaleXTemp *= -1;

                        float vScaleYTemp = mDesc.ParticlesScaleYBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesScaleYVariation) - mDesc.ParticlesScaleYVariation / 2);

                        float vRandomMotionTemp = mDesc.ParticlesRandomMotionBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesRandomMotionVariation) - mDesc.ParticlesRandomMotionVariation / 2);

                        float vFrictionTemp = mDesc.ParticlesFrictionBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesFrictionVariation) - mDesc.ParticlesFrictionVariation / 2);

                        float vAccelAngleTemp = mDesc.ParticlesAccelAngleBase
                            + (Rnd.Inst.GetFloat(mDesc.ParticlesAccelAngleVariation) - mDesc.ParticlesAccelAngleVariation / 2);

                        if (mDesc.Facing == -1)
                            vAccelAngleTemp = MathBasics.GetRefractedRad(vAccelAngleTemp, MathBasics.HALF_PI);

                        Vector2D vAccelForce = Vector2D.CreateByAngle(vAccelAngleTemp)
                            * (mDesc.ParticlesAccelForceBase + (Rnd.Inst.GetFloat(mDesc.ParticlesAccelForceVariation) - mDesc.ParticlesAccelForceVariation / 2));

                        // Attached particles store positions relative to the emitter. Draw then
                        // adds Pos, so the particles move with it. Detached particles store world
                        // positions taken at the moment they spawn.
                        Vector2D vEmissionPos;
                        if (!mDesc.AttachedParticles)
                            vEmissionPos = Pos.To2D();
                        else
                            vEmissionPos = Vector2D.Zero;

                        switch (mDesc.EmissionMode)
                        {
                            case Desc.EMISSION_MODE.CIRCLE:
                                // For CIRCLE, EmissionSize is multiplied by one random factor, so
                                // the area is an ellipse. For RING the radius is always the full
                                // size: (32, 16) gives an elliptical ring.
                                vEmissionPos += Vector2D.CreateByAngle(Rnd.Inst.GetFloat(MathBasics.PI2))
                                    * (mDesc.EmissionSize * Rnd.Inst.GetFloat(1));
                                break;
                            case Desc.EMISSION_MODE.RING:
                                vEmissionPos += Vector2D.CreateByAngle(Rnd.Inst.GetFloat(MathBasics.PI2))
                                    * (mDesc.EmissionSize);
                                break;
                            case Desc.EMISSION_MODE.RECTANGLE:
                                // RECTANGLE and the line modes treat EmissionSize as a half
                                // extent. Size 16 gives a spread from -16 to 16.
                                vEmissionPos += new Vector2D(
                                    Rnd.Inst.GetFloatBetween(-mDesc.EmissionSize.X, mDesc.EmissionSize.X),
                                    Rnd.Inst.GetFloatBetween(-mDesc.EmissionSize.Y, mDesc.EmissionSize.Y));
                                break;
                            case Desc.EMISSION_MODE.H_LINE:
                                vEmissionPos.X += Rnd.Inst.GetFloatBetween(-mDesc.EmissionSize.X, mDesc.EmissionSize.X);
                                break;
                            case Desc.EMISSION_MODE.V_LINE:
                                vEmissionPos.Y += Rnd.Inst.GetFloatBetween(-mDesc.EmissionSize.Y, mDesc.EmissionSize.Y);
                                break;
                        }

                        // TWO_COLORS_NORMAL keeps white here because its colour is worked out each
                        // frame in Draw from FirstColor and LastColor.
                        Color vColorTemp = Palette.WHITE;
                        switch (mDesc.ColorMode)
                        {
                            case Desc.COLOR_MODE.ONE_SINGLE_COLOR:
                                vColorTemp = mDesc.FirstColor;
                                break;

                            case Desc.COLOR_MODE.HSV_VARIABLE_INITIAL_COLOR:
                                vColorTemp = Palette.CreateColor(
                                    mDesc.HSVColorBase + (Rnd.Inst.GetFloat(mDesc.HSVColorVariation) - mDesc.HSVColorVariation / 2),
                                    mDesc.HSVSaturationMin + Rnd.Inst.GetFloat(mDesc.HSVSaturationMax),
                                    mDesc.HSVValueMin + Rnd.Inst.GetFloat(mDesc.HSVValueMax));
                                break;
                        }

                        float vAlphaTemp = mDesc.Alpha + (Rnd.Inst.GetFloat(mDesc.AlphaVariation) - mDesc.AlphaVariation / 2);

                        // The life step passed is 1 / life. A life of 0.5 s gives a step of 2 per
                        // second.
                        mOwnedParticles[i].Reset(1f / vLifeTemp,
                            new Vector3D(vEmissionPos.X, vEmissionPos.Y, 0),
                            new Vector3D(vForce.X, vForce.Y, 0),
                            new Vector3D(vAccelForce.X, vAccelForce.Y, 0),
                            new Vector3D(vScaleTemp * vScaleXTemp, mDesc.EmissionRotationBasedOnAngle ?
                            vScaleTemp * vScaleYTemp * mDesc.Facing : vScaleTemp * vScaleYTemp, 1),

                            (mDesc.EmissionRotationBasedOnAngle ? vAngleTemp : mDesc.EmissionRotationBase)
                        + Rnd.Inst.GetFloat(mDesc.EmissionRotationVariation) - mDesc.EmissionRotationVariation / 2,

                            vSpinTemp,
                            vRandomMotionTemp,
                            vFrictionTemp,

                            1,
                            vColorTemp,
                            vAlphaTemp);
                        vCountAliveParticles++;
                    }
                    // A credit is spent on every empty slot tried, even when the drawn life was
                    // not positive. Credits left after the loop are dropped, because
                    // vRemainingToCreate is a local value.
                    vRemainingToCreate--;

                    #endregion
                }
            }

            // The emitter ends only when the base particle has died and no owned particle is still
            // alive. After that, Update and Draw return at once.
            if (vCountAliveParticles == 0 && !mBaseParticle.IsAlive)
                mEnd = true;
        }

        #endregion

        #region draw

        /// <summary>
        /// Gives the world position of the object to draw.
        /// </summary>
        /// <returns>Coord3D.</returns>
        public Coord3D GetWorldPosition()
        {
            return Pos.ToCoord3D();
        }

        /// <summary>
        /// The original depth.
        /// </summary>
        public int Depth { get { return mDepth; } }

        /// <summary>
        /// The under depth. (Not used in the draw calls, here just for filling the IDrawableEntity interface)
        /// </summary>
        public int UnderDepth { get { return 0; } }

        /// <summary>
        /// Drawes the emitter in a drawing system at a certain position with offsets.
        /// </summary>
        /// <param name="aPainter">The drawer.</param>
        /// <param name="aPosition">Drawing this object at the position.</param>
        /// <param name="aScale">Scaling this object.</param>
        /// <param name="aRotation">Rotating this object.</param>
        /// <param name="aTintColor">Tinting this object.</param>
        /// <param name="aAlpha">Alphaing this object.</param>
        /// <param name="aBlendMode">The wanted blending mode.</param>
        /// <param name="aPerspective">A perspective function.</param>
        public void Draw(Painter aPainter, Coord2D aPosition, Vector2D aScale,
            float aRotation, Color aTintColor = default(Color), float aAlpha = 1, BLEND_MODE? aBlendMode = null,
            Perspective.Function aPerspective = null)
        {
            if (mEnd)
                return;

            // The previous blend mode is saved here and restored after the particles are drawn, so
            // later draws keep their own mode.
            BLEND_MODE vLast = aPainter.GetLastAddedBlendMode();
            if (aBlendMode.HasValue)
                aPainter.AddBlendModeChange(aBlendMode.Value);
            else
                aPainter.AddBlendModeChange(mBlendMode);

            // Attached particles are stored relative to the emitter, so Pos is added. Detached
            // particles already hold world positions and get only the drawing offset.
            Vector3D vDrawPos = mDesc.AttachedParticles ? Pos + new Vector3D(aPosition.X, aPosition.Y, 0)
                : new Vector3D(aPosition.X, aPosition.Y, 0);

            // The perspective is applied once to the base position. Particle offsets are then
            // added unchanged, so particles do not take perspective on their own.
            if (aPerspective != null)
            {
                Coord2D vTemp = aPerspective(vDrawPos.ToCoord3D());
                vDrawPos.X = vTemp.X;
                vDrawPos.Y = vTemp.Y;
            }

            for (int i = 0; i < mOwnedParticles.Length; i++)
            {
                if (mOwnedParticles[i].IsAlive)
                {
                    TinyParticle vP = mOwnedParticles[i];

                    // The animation function maps life to a frame index, which is clamped to a
                    // valid range. With two images and a value of 1.0, the index 2 is clamped to
                    // 1.
                    int vImagePos = (int)(mDesc.AnimImages.Length * mDesc.AnimationFunc(vP.Life));
                    if (vImagePos < 0)
                        vImagePos = 0;
                    else if (vImagePos >= mDesc.AnimImages.Length)
                        vImagePos = mDesc.AnimImages.Length - 1;
                    // Two-colour mode blends the colour from life on each frame. The other modes
                    // use the colour fixed at spawn.
                    Color vColorTemp = mDesc.ColorMode == Desc.COLOR_MODE.TWO_COLORS_NORMAL ?
                        Color.BlendTint(mDesc.FirstColor, mDesc.LastColor, mDesc.ColorFunc(vP.Life)) : vP.Color;
                    float vAlpha = vP.Alpha * mDesc.AlphaFunc(vP.Life);

                    float vSpin = mDesc.ParticlesSpinScale * mDesc.ParticlesSpinFunc(vP.Life);

                    float vScaleTemp = mDesc.ParticlesScaleScale * mDesc.ParticlesScaleFunc(vP.Life);

                    // The final X scale is (offset + scale * func(life)) * overall scale *
                    // func(life). The Default preset's offset 1, scale 0 and Zero function give a
                    // factor of 1.
                    float vFinalScaleXTemp = (mDesc.ParticlesScaleXOffset
                        + mDesc.ParticlesScaleXScale * mDesc.ParticlesScaleXFunc(vP.Life)) * vScaleTemp;
                    float vFinalScaleYtemp = (mDesc.ParticlesScaleYOffset
                        + mDesc.ParticlesScaleYScale * mDesc.ParticlesScaleYFunc(vP.Life)) * vScaleTemp;

                    // The drawn angle is the spawn angle plus spin times the spin curve. The spin
                    // rate is scaled over life and does not build up step by step.
                    aPainter.DrawImage(mDesc.AnimImages[vImagePos],
                        vDrawPos.X + vP.Pos.X, vDrawPos.Y + vP.Pos.Y,
                            vP.Scale.X * vFinalScaleXTemp, vP.Scale.Y * vFinalScaleYtemp,
                                vP.Angle + vP.Spin * vSpin, vColorTemp, vAlpha);
                }
            }

            aPainter.AddBlendModeChange(vLast);
        }

        #endregion
    }

    #endregion
}
