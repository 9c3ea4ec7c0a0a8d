/*
 * The Animation of CharFrame frames that CharAnimationSet builds from XML.
 */
namespace SelbeVel.Graphics.Animation
{
    public class CharAnimation : Animation<CharFrame>
    {
    }
}
