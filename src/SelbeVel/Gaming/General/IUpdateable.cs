/*
 * Implemented by anything that advances each frame by aDelta seconds.
 */
namespace SelbeVel.Gaming.General
{
    public interface IUpdateable
    {
        void Update(float aDelta);
    }
}
