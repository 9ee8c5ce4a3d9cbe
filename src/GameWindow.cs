/// <summary>
/// Names the windows to open; each name completes the path Windows/&lt;name&gt;.
/// </summary>
public enum GameWindow
{
    Shop
}
