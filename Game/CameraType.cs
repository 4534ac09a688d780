/// <summary>
/// Two camera choices, Normal and Coach, with ordinals 0 and 1.
/// </summary>
public enum CameraType
{
    Normal,
    Coach
}
