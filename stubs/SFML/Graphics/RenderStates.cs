// Stand-in for SFML.Net over CSFML 2.5.
using System;

namespace SFML.Graphics
{
    /// <summary>
    /// sfRenderStates: a blend mode with the identity transform, no texture and no shader.
    /// </summary>
    public struct RenderStates
    {
        private BlendMode mBlendMode;
        // sfTransform: a 3x3 matrix, row by row.
        private float mA00, mA01, mA02, mA10, mA11, mA12, mA20, mA21, mA22;
        private IntPtr mTexture;
        private IntPtr mShader;

        public RenderStates(BlendMode aBlendMode)
        {
            this = default;
            mBlendMode = aBlendMode;
            mA00 = 1;
            mA11 = 1;
            mA22 = 1;
        }
    }
}
