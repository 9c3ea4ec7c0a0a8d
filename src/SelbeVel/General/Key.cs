/*
 * Names eleven keyboard keys, numbered from Left as 0.
 */
namespace SelbeVel.General
{
    public enum Key
    {
        Left,
        Right,
        Up,
        Space,
        Enter,
        Escape,
        A,
        Z,
        H,
        F1,
        F12
    }
}
