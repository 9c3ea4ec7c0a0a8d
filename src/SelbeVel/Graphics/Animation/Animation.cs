namespace SelbeVel.Graphics.Animation
{
    public class Animation<T_FRAME> where T_FRAME : IFrame
    {
        public T_FRAME[] Frames;

        public int Fps;

        /// <summary>
        /// The frame that a loop goes back to; -1 for an animation that does not loop.
        /// </summary>
        public int LoopIndex;
    }
}
