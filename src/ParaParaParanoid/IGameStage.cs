using SelbeVel.Gaming.Systems.Particles;

namespace ParaParaParanoid
{
    /// <summary>
    /// What the player asks of the level it plays in.
    /// </summary>
    public interface IGameStage
    {
        void AddAfterImage(AfterImage aAfterImage);

        void AddEmitter(TinyEmitter aEmitter);

        /// <summary>
        /// Freezes the level for a while.
        /// </summary>
        void SetPauseTime(float aTime);

        void WinRequest();

        void RetryRequest();
    }
}
