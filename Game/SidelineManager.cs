using UnityEngine;

/// <summary>
/// players is only held here for other scripts to reach the sideline models.
/// </summary>
public class SidelineManager : MonoBehaviour
{
	//Class for managing the panels that show 3D models on the sideline.
	
	public SidelinePlayer[] players;
}
