using System.IO;
using SelbeVel.Graphics.Animation;
using Xunit;

namespace Tests.Engine
{
    public class CharAnimationTests
    {
        private const string XML = @"<animations>
  <animation name='walk' fps='10' loop='0'>
    <frame duration='2' flags='PlaySound, Other'><part name='Character' image='walk1' x='0' y='-7'/></frame>
    <frame duration='1'><part name='Character' image='walk2' x='1' y='-7'/></frame>
  </animation>
  <animation name='land' fps='10' loop='-1'>
    <frame duration='1'/>
    <frame duration='2'/>
  </animation>
</animations>";

        private static CharAnimationSet ReadSet()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, XML);
            CharAnimationSet set = new CharAnimationSet(path);
            File.Delete(path);
            return set;
        }

        [Fact]
        public void TheSetReadsFramesFlagsAndLoopsAndKeepsOneObjectPerName()
        {
            CharAnimationSet set = ReadSet();
            CharAnimation walk = set.GetAnim("walk");
            Assert.Same(walk, set.GetAnim("walk"));
            Assert.Equal(10, walk.Fps);
            Assert.Equal(0, walk.LoopIndex);
            Assert.Equal(-1, set.GetAnim("land").LoopIndex);
            Assert.Equal(2, walk.Frames.Length);
            Assert.Equal(2, walk.Frames[0].Duration);
            Assert.Equal(new[] { "PlaySound", "Other" }, walk.Frames[0].Flags);
            Assert.Empty(walk.Frames[1].Flags);
        }

        [Fact]
        public void TheAnimatorEndsOnTheLastFrameOfANonLoopingAnimationAndLoopsTheOthers()
        {
            CharAnimationSet set = ReadSet();
            CharAnimator animator = new CharAnimator();
            animator.SetAnimAndPlay(set.GetAnim("land"));
            animator.Update(0.25f);
            Assert.Equal(1, animator.FrameIndex);
            Assert.False(animator.IsEndOfPlaying);
            animator.Update(0.1f);
            Assert.Equal(1, animator.FrameIndex);
            Assert.True(animator.IsEndOfPlaying);

            animator.SetAnimAndPlay(set.GetAnim("walk"));
            animator.Update(0.35f);
            Assert.Equal(0, animator.FrameIndex);
            Assert.False(animator.IsEndOfPlaying);
        }
    }
}
