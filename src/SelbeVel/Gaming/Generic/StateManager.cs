namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// Holds the current state; a change asked for takes effect at the start of the next update.
    /// </summary>
    public class StateManager
    {
        private SimpleGameState mCurrentState;
        private SimpleGameState mNextState;

        public SimpleGameState CurrentState
        {
            get { return mCurrentState; }
        }

        public void SetNextState(SimpleGameState aState)
        {
            mNextState = aState;
        }

        /// <summary>
        /// Disposes the current state, then initializes the next one, even when it is the same
        /// instance.
        /// </summary>
        internal void ChangeState()
        {
            if (mNextState == null)
            {
                return;
            }
            SimpleGameState next = mNextState;
            mNextState = null;
            if (mCurrentState != null)
            {
                mCurrentState.Dispose();
            }
            mCurrentState = next;
            mCurrentState.Initialize();
        }
    }
}
