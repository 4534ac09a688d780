/// <summary>
/// The two states a button can be in: pressed or released.
/// </summary>
public enum ButtonState
{
    Pressed,
    Released
}
