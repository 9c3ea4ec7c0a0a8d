namespace SelbeVel.Graphics.Animation
{
    public interface IFrame
    {
        /// <summary>
        /// How long the frame lasts, in frames at its animation's Fps.
        /// </summary>
        float Duration { get; }
    }
}
