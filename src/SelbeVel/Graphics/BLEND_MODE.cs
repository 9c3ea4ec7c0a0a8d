/*
 * ALPHA and ADD, the modes that Painter.AddBlendModeChange switches between.
 */
namespace SelbeVel.Graphics
{
    public enum BLEND_MODE
    {
        ALPHA,
        ADD
    }
}
