/// <summary>
/// Four controller slots; the title screen checks One and Two for multiplayer.
/// </summary>
public enum PlayerIndex
{
    One,
    Two,
    Three,
    Four
}
