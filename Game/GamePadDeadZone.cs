/// <summary>
/// Stick dead-zone modes: circular, independent axes, or no dead zone.
/// </summary>
public enum GamePadDeadZone
{
    Circular,
    IndependentAxes,
    None
}
