/// <summary>
/// Two kinds of position change: at a given spot or at kickoff.
/// </summary>
public enum ChangePosType
{
    AtPos,
    Kickoff
}
