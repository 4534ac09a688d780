/// <summary>
/// The six ways a play can end, from OOB to Safety.
/// </summary>
public enum PlayEndType
{
    OOB,
    Tackle,
    Touchdown,
    Incomplete,
    MadeFG,
    Safety
}
