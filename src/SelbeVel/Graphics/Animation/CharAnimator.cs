/*
 * Fixes Animator to CharAnimation and CharFrame and adds no members.
 */
namespace SelbeVel.Graphics.Animation
{
    public class CharAnimator : Animator<CharAnimation, CharFrame>
    {
    }
}
