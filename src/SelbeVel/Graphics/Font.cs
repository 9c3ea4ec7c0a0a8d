namespace SelbeVel.Graphics
{
    /// <summary>
    /// A font loaded by the backend through App.Display.LoadFont; its Painter draws with it.
    /// </summary>
    public abstract class Font
    {
    }
}
