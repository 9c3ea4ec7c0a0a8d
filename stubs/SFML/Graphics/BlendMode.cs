// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Graphics
{
    /// <summary>
    /// sfBlendMode: how a draw's colour and alpha combine with what is already there.
    /// </summary>
    public struct BlendMode
    {
        /// <summary>
        /// sfBlendFactor, in the C order.
        /// </summary>
        public enum Factor
        {
            Zero,
            One,
            SrcColor,
            OneMinusSrcColor,
            DstColor,
            OneMinusDstColor,
            SrcAlpha,
            OneMinusSrcAlpha,
            DstAlpha,
            OneMinusDstAlpha
        }

        /// <summary>
        /// sfBlendEquation, in the C order.
        /// </summary>
        public enum Equation
        {
            Add,
            Subtract,
            ReverseSubtract
        }

        /// <summary>
        /// SFML's usual alpha blending (sfBlendAlpha).
        /// </summary>
        public static readonly BlendMode Alpha = new BlendMode(Factor.SrcAlpha, Factor.OneMinusSrcAlpha, Equation.Add,
            Factor.One, Factor.OneMinusSrcAlpha, Equation.Add);

        public Factor ColorSrcFactor;
        public Factor ColorDstFactor;
        public Equation ColorEquation;
        public Factor AlphaSrcFactor;
        public Factor AlphaDstFactor;
        public Equation AlphaEquation;

        public BlendMode(Factor aColorSrcFactor, Factor aColorDstFactor, Equation aColorEquation,
            Factor aAlphaSrcFactor, Factor aAlphaDstFactor, Equation aAlphaEquation)
        {
            ColorSrcFactor = aColorSrcFactor;
            ColorDstFactor = aColorDstFactor;
            ColorEquation = aColorEquation;
            AlphaSrcFactor = aAlphaSrcFactor;
            AlphaDstFactor = aAlphaDstFactor;
            AlphaEquation = aAlphaEquation;
        }
    }
}
