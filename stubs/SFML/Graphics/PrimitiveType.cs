// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Graphics
{
    /// <summary>
    /// sfPrimitiveType; only the kind drawn here, with its C value.
    /// </summary>
    public enum PrimitiveType
    {
        TriangleFan = 5
    }
}
