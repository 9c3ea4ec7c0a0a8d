/*
 * Checks that a CharAnimationSet read from XML gives each animation its frame rate, loop index,
 * frame durations and flags, and that a CharAnimator steps through those frames by elapsed time.
 * The constructor writes the XML to a temporary file, loads the set from it and deletes the file,
 * so each test starts with a fresh set. The animator tests feed slices of time and then read the
 * frame index, the new-frame signal and the end flag.
 */
using System.IO;
using SelbeVel.Graphics.Animation;
using Xunit;

namespace Tests.Engine
{
    public class CharAnimationTests
    {
        /// <summary>
        /// The three animations cover one that loops back to frame 0, one that holds at the end
        /// (loop -1) and one with no frames at all. Flags are a comma-separated list.
        /// </summary>
        private const string XML = @"<animations>
  <animation name='walk' fps='10' loop='0'>
    <frame duration='2' flags='PlaySound, Other'><part name='Character' image='walk1' x='0.5' y='-7'/></frame>
    <frame duration='1'/>
  </animation>
  <animation name='land' fps='10' loop='-1'><frame duration='1'/><frame duration='2'/></animation>
  <animation name='none' fps='10' loop='-1'/>
</animations>";

        private CharAnimationSet mSet;

        public CharAnimationTests()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, XML);
            // The file is deleted right after this call and GetAnim still works, so the set has
            // read everything it needs by the time its constructor returns.
            mSet = new CharAnimationSet(path);
            File.Delete(path);
        }

        [Fact]
        public void TheSetReadsFramesFlagsAndLoopsAndKeepsOneObjectPerName()
        {
            CharAnimation walk = mSet.GetAnim("walk");
            Assert.Same(walk, mSet.GetAnim("walk"));
            // The loop attribute is kept as given: '0' becomes LoopIndex 0 and '-1' stays -1.
            Assert.Equal((10, 0, -1), (walk.Fps, walk.LoopIndex, mSet.GetAnim("land").LoopIndex));
            Assert.Equal((2, 2f), (walk.Frames.Length, walk.Frames[0].Duration));
            // "PlaySound, Other" is split into two names with the space dropped. A frame with no
            // flags attribute gives an empty list, not null.
            Assert.Equal(new[] { "PlaySound", "Other" }, walk.Frames[0].Flags);
            Assert.Empty(walk.Frames[1].Flags);
        }

        [Fact]
        public void TheAnimatorEndsOnTheLastFrameOfANonLoopingAnimation()
        {
            CharAnimator animator = new CharAnimator();
            animator.SetAnimAndPlay(mSet.GetAnim("land"));
            // At 10 fps, frame 0 of "land" lasts 1/10 s and frame 1 lasts 2/10 s, so 0.25 s falls
            // inside frame 1. The total of 0.35 s passes the 0.3 s end, and with loop -1 the
            // animator stays on frame 1 and reports the end.
            animator.Update(0.25f);
            Assert.Equal((1, false), (animator.FrameIndex, animator.IsEndOfPlaying));
            animator.Update(0.1f);
            Assert.Equal((1, true), (animator.FrameIndex, animator.IsEndOfPlaying));
        }

        [Fact]
        public void TheAnimatorLoopsBackAndTellsEachNewFrame()
        {
            CharAnimator animator = new CharAnimator();
            animator.SetAnimAndPlay(mSet.GetAnim("walk"));
            // Frame 0 of "walk" lasts 0.2 s, so 0.15 s stays on it. At 0.25 s frame 1 (0.2 to 0.3
            // s) is entered. At 0.35 s the animation passes its end and jumps back to LoopIndex 0,
            // which counts as a new frame and not as an end.
            animator.Update(0.15f);
            Assert.Equal((0, false), (animator.FrameIndex, animator.IsNewFrame()));
            animator.Update(0.1f);
            Assert.Equal((1, true), (animator.FrameIndex, animator.IsNewFrame()));
            animator.Update(0.1f);
            Assert.Equal((0, true, false), (animator.FrameIndex, animator.IsNewFrame(), animator.IsEndOfPlaying));
        }

        [Fact]
        public void TheAnimatorTakesNoAnimationOrAnEmptyOneAndStartsAgainAtTheFirstFrame()
        {
            CharAnimator animator = new CharAnimator();
            animator.SetAnimAndPlay(mSet.GetAnim("land"));
            // A frameless animation ends on the next Update. Null is accepted without error.
            // Changing to an animation with frames restarts at frame 0, while a frameless one
            // leaves FrameIndex at -1.
            animator.ChangeAnim(mSet.GetAnim("none"));
            animator.Update(0.2f);
            Assert.True(animator.IsEndOfPlaying);
            animator.ChangeAnim(null);
            animator.ChangeAnim(mSet.GetAnim("walk"));
            Assert.Equal(0, animator.FrameIndex);
            animator.SetAnimAndPlay(null);
            animator.SetAnimAndPlay(mSet.GetAnim("none"));
            Assert.Equal(-1, animator.FrameIndex);
        }
    }
}
