/*
 * Runs one game state at a time through a StateManager and keeps the last instance made as Inst;
 * Update applies any pending state change before updating, and Paint draws whatever state is
 * current.
 */
using SelbeVel.Gaming.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// A game made of states, one at a time.
    /// </summary>
    public class SimpleGame : IUpdateable
    {
        private static SimpleGame mInst;

        private StateManager mStateManager = new StateManager();

        public SimpleGame(SimpleGameState aFirstState)
        {
            mInst = this;
            // The first state only becomes current, and is initialized, at the first Update, so
            // Update must run before Paint.
            mStateManager.SetNextState(aFirstState);
        }

        public static SimpleGame Inst
        {
            get { return mInst; }
        }

        public StateManager StateManager
        {
            get { return mStateManager; }
        }

        public void Update(float aDelta)
        {
            mStateManager.ChangeState();
            mStateManager.CurrentState.Update(aDelta);
        }

        public void Paint(Painter g, float aDelta)
        {
            mStateManager.CurrentState.Paint(g, aDelta);
        }
    }
}
