/*
 * Moves one player's character each frame from that player's pair of input axes and moves the
 * camera by the same offset. It then draws a blue "Player N" tag above the character on that
 * camera's screen.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public PlayerIndex player;
    public Camera PlayerCamera;

    /// <summary>
    /// Distance per frame at full axis deflection, not scaled by frame time.
    /// </summary>
    public float Speed = 0.25f;

    void Update()
    {
        Vector3 movement = new Vector3();
        // Players Three and Four read no input, so their movement stays zero.
        switch (player)
        {
            case PlayerIndex.One:
                movement = new Vector3(GameInput.Horizontal_1.GetAxis(), 0, GameInput.Vertical_1.GetAxis()) * Speed;
                break;
            case PlayerIndex.Two:
                movement = new Vector3(GameInput.Horizontal_2.GetAxis(), 0, GameInput.Vertical_2.GetAxis()) * Speed;
                break;
            case PlayerIndex.Three:
                break;
            case PlayerIndex.Four:
                break;
        }

        transform.position += movement;
        // Shifting the camera by the same offset keeps its view of the character unchanged.
        PlayerCamera.transform.position += movement;
    }

    void OnGUI()
    {
        // The tag is anchored two units above the character. Screen-space y points up while GUI y
        // points down, so the label's y is flipped against the screen's height.
        Vector3 point2D = PlayerCamera.WorldToScreenPoint(transform.position + Vector3.up * 2);
        string user = "<color=Blue>";
        switch (player)
        {
            case PlayerIndex.One:
                user += "Player 1";
                break;
            case PlayerIndex.Two:
                user += "Player 2";
                break;
            case PlayerIndex.Three:
                user += "Player 3";
                break;
            case PlayerIndex.Four:
                user += "Player 4";
                break;
        }
        user += "</color>";
        // The offsets center the 50x20 label on the point: screen point (400, 300) on a 600-high
        // screen gives a rect at (375, 290).
        GUI.Label(new Rect(point2D.x - 25, Screen.height - point2D.y - 10, 50, 20), user);
    }
}
