/// <summary>
/// Quick match modes; PlayAIVsAI selects CoachMode, and season mode always forces PlayerVsAI.
/// </summary>
public enum QuickMatchType
{
    PlayerVsPlayer,
    PlayerVsAI,
    CoachMode
}
