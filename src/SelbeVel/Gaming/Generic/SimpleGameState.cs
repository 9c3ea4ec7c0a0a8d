/*
 * Base for a game state: subclasses fill in the protected hooks, which the internal Initialize,
 * Dispose and Paint let StateManager and SimpleGame call when the state starts, ends and draws.
 */
using SelbeVel.Gaming.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Generic
{
    public abstract class SimpleGameState : IUpdateable
    {
        protected abstract void OnInitialize();

        protected abstract void OnDispose();

        protected abstract void OnPaint(Painter g, float aDelta);

        public abstract void Update(float aDelta);

        internal void Initialize()
        {
            OnInitialize();
        }

        internal void Dispose()
        {
            OnDispose();
        }

        internal void Paint(Painter g, float aDelta)
        {
            OnPaint(g, aDelta);
        }
    }
}
