using System;
using System.IO;
using System.Linq;
using SelbeVel.Gaming.Generic;
using SelbeVel.Graphics;
using SFMLImplementation;

namespace ParaParaParanoid
{
    public static class Program
    {
        public const string TITLE = "Para Para Paranoid";
        /// <summary>
        /// DejaVu Sans Mono, whose characters at this size stand about 6 px apart.
        /// </summary>
        public const string FONT_FILE = "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf";
        public const int FONT_SIZE = 10;

        public static Font FNT_SMALL;

        public static void Main(string[] aArgs)
        {
            Start(aArgs);
            App.Inst.Run(new SimpleGame(new TitleScreen()));
        }

        /// <summary>
        /// Everything before the first frame: the working folder, the window and the assets. The
        /// argument "challenge" starts the CHALLENGE mode.
        /// </summary>
        public static void Start(string[] aArgs)
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            AppDescriptor descriptor = new AppDescriptor(TITLE, 256, 240,
                aArgs.Contains("challenge") ? AppDescriptor.MODE.CHALLENGE : AppDescriptor.MODE.NORMAL);
            new App(descriptor, new SFMLDisplay(descriptor));
            FNT_SMALL = App.Display.LoadFont(FONT_FILE, FONT_SIZE);
            ScreenConsole.Inst.Font = FNT_SMALL;
            Assets.Load();
        }
    }
}
