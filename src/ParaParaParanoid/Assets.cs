/*
 * Holds every sound, image set, particle description and level list the game uses as static
 * fields, all empty until Load runs. Load needs App.Display to exist, since sounds and the music
 * player are made through it. Each particle effect starts from TinyEmitter.Desc.Default and sets
 * only the fields it changes, so anything not set keeps the default's value.
 */
using System.Collections.Generic;
using SelbeVel.Audio;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.Systems.Particles;
using SelbeVel.General;
using SelbeVel.Graphics;
using SelbeVel.Graphics.Animation;

namespace ParaParaParanoid
{
    /// <summary>
    /// The game's pictures, sounds, effects and levels, loaded once the backend is up.
    /// </summary>
    public static class Assets
    {
        /// <summary>
        /// Names of the levels' .tmx files under assets, in playing order.
        /// </summary>
        public static readonly List<string> LEVEL_FILES = new List<string> { @"levels\level01", @"levels\level02" };
        /// <summary>
        /// The second set of level files, given in the same form as LEVEL_FILES.
        /// </summary>
        public static readonly List<string> HELL_LEVEL_FILES = new List<string> { @"levels\hell01", @"levels\hell02" };

        /// <summary>
        /// Each sound comes from LoadSound, which reads a .wav of the same name from assets\sounds.
        /// </summary>
        public static Sound SND_JUMP;
        public static Sound SND_STEP;
        public static Sound SND_DYING;
        public static Sound SND_SPAWN;
        public static Sound SND_ITEM;
        /// <summary>
        /// One player for all music, reading from the assets\music folder.
        /// </summary>
        public static MusicPlayer MusicPlayer;

        public static CharAnimationSet PLAYER_ANIMS;
        public static ImageSet PLAYER_IMAGES;
        public static ImageSet PLAYER_EVIL_IMAGES;
        public static ImageSet ITEM_IMAGES;
        public static Image IMG_LIKE;

        public static TinyEmitter.Desc DUST_EFFECT;
        public static TinyEmitter.Desc ITEM_EFFECT;
        public static TinyEmitter.Desc CLEAR_EFFECT;

        /// <summary>
        /// Must run after the App and its display are made; every field stays null before this
        /// call.
        /// </summary>
        public static void Load()
        {
            SND_JUMP = LoadSound("jump");
            SND_STEP = LoadSound("step");
            SND_DYING = LoadSound("dying");
            SND_SPAWN = LoadSound("spawn");
            SND_ITEM = LoadSound("item");
            // Helper.GetPlatformPath adapts the backslashed folder path before the display opens
            // it.
            MusicPlayer = App.Display.CreateMusicPlayer(Helper.GetPlatformPath(@"assets\music"));

            PLAYER_ANIMS = new CharAnimationSet(@"assets\animations\player.xml");
            PLAYER_IMAGES = new ImageSet(@"assets\images\player");
            PLAYER_EVIL_IMAGES = new ImageSet(@"assets\images\evil");
            ITEM_IMAGES = new ImageSet(@"assets\images\items");
            // Takes the single image named "like" out of the general images folder; the set itself
            // is not kept.
            IMG_LIKE = new ImageSet(@"assets\images").GetImage("like");

            // A puff of grey dust at the feet.
            DUST_EFFECT = TinyEmitter.Desc.Default;
            // Only 0.1 seconds of emission, but each particle lives 0.4 seconds give or take 0.2,
            // so the puff outlasts its emitter.
            DUST_EFFECT.LifeTime = 0.1f;
            DUST_EFFECT.MaxParticles = 8;
            DUST_EFFECT.FirstColor = Palette.LIGHT_GRAY;
            DUST_EFFECT.Alpha = 0.75f;
            DUST_EFFECT.ParticlesLifeBase = 0.4f;
            DUST_EFFECT.ParticlesLifeVariation = 0.2f;
            DUST_EFFECT.ParticlesScaleBase = 2;

            // A yellow ring around the memory taken or shown.
            ITEM_EFFECT = TinyEmitter.Desc.Default;
            ITEM_EFFECT.LifeTime = 0.25f;
            ITEM_EFFECT.MaxParticles = 24;
            ITEM_EFFECT.FirstColor = Palette.YELLOW;
            // Particles start on a ring rather than at a point, sized by EmissionSize below.
            ITEM_EFFECT.EmissionMode = TinyEmitter.Desc.EMISSION_MODE.RING;
            ITEM_EFFECT.EmissionSize = Vector2D.One * 12;

            // A burst of every colour when the last memory is taken.
            CLEAR_EFFECT = TinyEmitter.Desc.Default;
            CLEAR_EFFECT.LifeTime = 0.5f;
            CLEAR_EFFECT.ColorMode = TinyEmitter.Desc.COLOR_MODE.HSV_VARIABLE_INITIAL_COLOR;
            CLEAR_EFFECT.SetHSVValues(0, MathBasics.PI2, 0.5f, 1, 1, 1);
            CLEAR_EFFECT.EmissionMode = TinyEmitter.Desc.EMISSION_MODE.H_LINE;
            CLEAR_EFFECT.EmissionSize = new Vector2D(56, 0);
            CLEAR_EFFECT.EmissionForceBase = 90;
        }

        /// <summary>
        /// Builds the platform path of assets\sounds\aName.wav and lets the display load it; for
        /// example "jump" becomes assets\sounds\jump.wav.
        /// </summary>
        private static Sound LoadSound(string aName)
        {
            return App.Display.LoadSound(Helper.GetPlatformPath(@"assets\sounds\" + aName + ".wav"));
        }
    }
}
