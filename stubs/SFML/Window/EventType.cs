// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Window
{
    /// <summary>
    /// sfEventType; only the kinds read here, with their C values.
    /// </summary>
    public enum EventType
    {
        Closed = 0,
        LostFocus = 2,
        TextEntered = 4,
        KeyPressed = 5,
        KeyReleased = 6
    }
}
