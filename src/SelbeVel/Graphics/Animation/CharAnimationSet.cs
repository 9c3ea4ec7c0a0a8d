using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SelbeVel.General;

namespace SelbeVel.Graphics.Animation
{
    /// <summary>
    /// The character animations of an XML file, each read once:
    /// &lt;animations&gt;&lt;animation name fps loop&gt;&lt;frame duration flags&gt;&lt;part name image x y/&gt;.
    /// loop is the LoopIndex (-1: no loop); flags, optional, are separated by commas.
    /// </summary>
    public class CharAnimationSet
    {
        private Dictionary<string, CharAnimation> mAnims = new Dictionary<string, CharAnimation>();

        public CharAnimationSet(string aPath)
        {
            XElement root = XDocument.Load(Helper.GetPlatformPath(aPath)).Root;
            foreach (XElement anim in root.Elements("animation"))
            {
                CharAnimation animation = new CharAnimation();
                animation.Fps = (int)anim.Attribute("fps");
                animation.LoopIndex = (int)anim.Attribute("loop");
                animation.Frames = anim.Elements("frame").Select(ReadFrame).ToArray();
                mAnims.Add((string)anim.Attribute("name"), animation);
            }
        }

        /// <summary>
        /// The same object for a name every time; throws for a name that the file lacks.
        /// </summary>
        public CharAnimation GetAnim(string aName)
        {
            return mAnims[aName];
        }

        private static CharFrame ReadFrame(XElement aFrame)
        {
            string[] flags = ((string)aFrame.Attribute("flags") ?? "")
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            Dictionary<string, (string Image, float X, float Y)> parts = new Dictionary<string, (string Image, float X, float Y)>();
            foreach (XElement part in aFrame.Elements("part"))
            {
                parts.Add((string)part.Attribute("name"),
                    ((string)part.Attribute("image"), (float)part.Attribute("x"), (float)part.Attribute("y")));
            }
            return new CharFrame((float)aFrame.Attribute("duration"), flags, parts);
        }
    }
}
