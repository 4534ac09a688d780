/// <summary>
/// Game type set by the title screen: quick match or season.
/// </summary>
public enum GameType
{
    QuickMatch,
    SeasonMode
}
