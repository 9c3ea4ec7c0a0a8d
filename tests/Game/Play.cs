/*
 * Boots the program once and then gives each test a fresh App and a reset run. Run wraps a state
 * in a SimpleGame and plays its first frame. Frames and Press hold keys for a number of frames,
 * Get and Set reach private fields, and UseLevel writes a TMX map from rows of characters. Begin
 * must come before Run. UseLevel must come after Begin, because Begin restores the level list it
 * changes; Start and Level call them in that order.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using ParaParaParanoid;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;

namespace Tests.Game
{
    // Starts the program once, as Program does, and plays its frames with the keys fed the way
    // the backend feeds them.
    internal static class Play
    {
        /// <summary>
        /// Every step uses this fixed time, so frame counts convert directly to seconds at 60 per
        /// second.
        /// </summary>
        public const float DT = 1f / 60;
        /// <summary>
        /// The entry UseLevel puts in the level list. The file it names is written to
        /// assets/levels/test.tmx.
        /// </summary>
        public const string TEST_LEVEL = @"levels\test";

        /// <summary>
        /// Captured the first time Begin starts the program and reused to build each new App.
        /// </summary>
        private static AppDescriptor mDescriptor;
        private static Display mDisplay;
        /// <summary>
        /// The level list as the program first loaded it, restored on every Begin so a level
        /// written by UseLevel does not carry into the next test.
        /// </summary>
        private static string[] mLevels;

        public static SimpleGame Start(SimpleGameState aState)
        {
            Begin();
            return Run(aState);
        }

        // The first normal level made of rows of characters, the last row at the bottom of a
        // 15-row map: '#' solid, '-' platform, '^' jump, '>' fast, '<' slow, 'x' damage, 'S' the
        // start and '1'..'9' the memories in order.
        public static SimpleGame Level(int aShadows, float aFrequency, params string[] aRows)
        {
            Begin();
            UseLevel(0, aShadows, aFrequency, aRows);
            return Run(new TestState());
        }

        public static SimpleGame Run(SimpleGameState aState)
        {
            // Stepping once here makes the state initialize and update before tests look at it.
            SimpleGame game = new SimpleGame(aState);
            Frames(game, 1);
            return game;
        }

        // A new run in NORMAL mode with the real levels and no key down.
        public static void Begin()
        {
            if (mDescriptor == null)
            {
                Program.Start(new string[0]);
                mDescriptor = App.Descriptor;
                mDisplay = App.Display;
                mLevels = Assets.LEVEL_FILES.ToArray();
            }
            // Constructing an App replaces the one the game steps with, which also sets the mode
            // back to the saved descriptor's.
            new App(mDescriptor, mDisplay);
            Assets.LEVEL_FILES.Clear();
            Assets.LEVEL_FILES.AddRange(mLevels);
            TestState.levelNumber = 0;
            TestState.losesCount = 0;
            TestState.hellMode = false;
            TestState.STAGE_TIMES.Clear();
            // Done twice, so two frames of empty input come before the first step.
            Keyboard.SetState(new Key[0], "");
            Keyboard.SetState(new Key[0], "");
        }

        public static void Frames(SimpleGame aGame, int aCount, params Key[] aKeys)
        {
            // The keys are set on every frame, so they stay held for all aCount frames, and any
            // typed text is cleared each frame.
            for (int i = 0; i < aCount; i++)
            {
                Keyboard.SetState(aKeys, "");
                App.Inst.Step(aGame, DT);
            }
        }

        // One frame with the keys down, then one with none.
        public static void Press(SimpleGame aGame, params Key[] aKeys)
        {
            // The empty frame releases the keys, so a later Press of the same key is seen again.
            Frames(aGame, 1, aKeys);
            Frames(aGame, 1);
        }

        public static SimpleGameState State(SimpleGame aGame)
        {
            return aGame.StateManager.CurrentState;
        }

        public static T Get<T>(object aObj, string aField)
        {
            // Only non-public instance fields declared on the object's own runtime type are found;
            // a private field of a base class is not.
            return (T)Field(aObj, aField).GetValue(aObj);
        }

        public static void Set(object aObj, string aField, object aValue)
        {
            Field(aObj, aField).SetValue(aObj, aValue);
        }

        // Writes a level of rows as Level reads them; it stands in the normal list at aIndex.
        public static void UseLevel(int aIndex, int aShadows, float aFrequency, params string[] aRows)
        {
            // The slot at aIndex now names the test file, until the next Begin.
            Assets.LEVEL_FILES[aIndex] = TEST_LEVEL;
            int width = aRows[0].Length;
            // Rows of '.' are added above so the given rows sit at the bottom of 15. For example,
            // three rows get 12 blank rows and land on map rows 12 to 14.
            string[] rows = Enumerable.Repeat(new string('.', width), 15 - aRows.Length).Concat(aRows).ToArray();
            // Each character becomes its position in "#-^><x" plus one, from '#' as 1 to 'x' as 6.
            // Any other character, such as '.', 'S' or a digit, gives -1 + 1 = 0, an empty cell.
            string csv = string.Join(",\n", rows.Select(r => string.Join(",", r.Select(c => "#-^><x".IndexOf(c) + 1))));
            string start = "";
            string memories = "";
            for (int row = 0; row < rows.Length; row++)
            {
                for (int col = 0; col < width; col++)
                {
                    if (rows[row][col] == 'S')
                    {
                        // The start is the tile's top-left pixel. If there are several 'S', the
                        // last one wins. If there is none, the start object gets no position
                        // attributes.
                        start = "x=\"" + col * 16 + "\" y=\"" + row * 16 + "\"";
                    }
                }
            }
            for (char item = '1'; item <= '9'; item++)
            {
                // Position in the joined rows, each of width characters. For example, with a width
                // of 20, '1' in column 3 of row 12 is at 243, which gives x 3*16 = 48 and y 12*16
                // = 192. Only the first copy of each digit counts, and missing digits are skipped.
                int at = string.Concat(rows).IndexOf(item);
                if (at >= 0)
                {
                    memories += at % width * 16 + "," + at / width * 16 + " ";
                }
            }
            // Tile ids 0 to 5 match gids 1 to 6 from the mapping above, so '>' gets a speedValue
            // of 1.5 and '<' one of 0.5. The frequency is written in the invariant culture so its
            // decimal separator is a dot. All memories go into one polyline object.
            File.WriteAllText(Path.Combine("assets", "levels", "test.tmx"),
                "<map width=\"" + width + "\" height=\"15\" tilewidth=\"16\" tileheight=\"16\">" +
                "<tileset firstgid=\"1\" tilewidth=\"16\" tileheight=\"16\" columns=\"6\">" +
                "<image source=\"../images/tiles.png\" width=\"96\" height=\"16\"/>" +
                "<tile id=\"0\"><properties><property name=\"solid\" value=\"\"/></properties></tile>" +
                "<tile id=\"1\"><properties><property name=\"solidFromUp\" value=\"\"/></properties></tile>" +
                "<tile id=\"2\"><properties><property name=\"jump\" value=\"\"/></properties></tile>" +
                "<tile id=\"3\"><properties><property name=\"speedValue\" value=\"1.5\"/></properties></tile>" +
                "<tile id=\"4\"><properties><property name=\"speedValue\" value=\"0.5\"/></properties></tile>" +
                "<tile id=\"5\"><properties><property name=\"damage\" value=\"\"/></properties></tile>" +
                "</tileset><layer name=\"map\" width=\"" + width + "\" height=\"15\"><data encoding=\"csv\">" + csv + "</data></layer>" +
                "<objectgroup name=\"obj\"><object name=\"start\" " + start + "><properties>" +
                "<property name=\"shadows\" value=\"" + aShadows + "\"/><property name=\"frequency\" value=\"" +
                aFrequency.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"/></properties></object>" +
                "<object x=\"0\" y=\"0\"><polyline points=\"" + memories.Trim() + "\"/></object></objectgroup></map>");
        }

        private static FieldInfo Field(object aObj, string aField)
        {
            // Returns null when there is no such field, and Get or Set then throws.
            return aObj.GetType().GetField(aField, BindingFlags.NonPublic | BindingFlags.Instance);
        }
    }
}
