/// <summary>
/// The five play kinds: run, pass, FG, kickoff and punt.
/// </summary>
public enum PlayType
{
    Run,
    Pass,
    FG,
    Kickoff,
    Punt
}
