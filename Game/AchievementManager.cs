/*
 * Keeps one scene-persistent instance that saves earned achievements as PlayerPrefs ints a1 to a14
 * and reports each to Steam when Start found a SteamManager-tagged object; otherwise earns are
 * saved only locally.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{	
	bool[] achEarned;
	public static AchievementManager am;
	SteamManager steamManager;
	int numOfAch = 14; // number of achievements in the game
	
	void Awake()
	{
		if (am == null){
			DontDestroyOnLoad(gameObject);
			am = this;
			LoadAchievements();
		}
		else if (am != this){
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start ()
	{	
		GameObject steamObject = GameObject.FindGameObjectWithTag("SteamManager");
		if (steamObject != null)
			steamManager = steamObject.GetComponent<SteamManager>();
	}
	
	void DeleteAllAchievements()
	{
		// Removing only a1 is enough, because LoadAchievements checks just that key before
		// resetting all fourteen to 0.
		PlayerPrefs.DeleteKey("a1");
	}
	
	void LoadAchievements()
	{
		
		if (!PlayerPrefs.HasKey("a1")){
			for (int i=0; i<numOfAch; i++){
				PlayerPrefs.SetInt("a" + (i+1), 0);
			}
		}
	}
	
	void ClearAchievements()
	{
		PlayerPrefs.DeleteKey("a1");
	}
	
	public void EarnAchievement(int i)
	{
		// Nothing is saved or reported in a two-player match.
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
			return;
		
		PlayerPrefs.SetInt("a" + i, 1);
		if (steamManager != null){
			// Zero-pads the Steam ID to three digits for 1 to 99: 3 gives a003 and 12 gives a012.
			if (i<10)
				steamManager.EarnSteamAchievement("a00" + i);
			else
				steamManager.EarnSteamAchievement("a0" + i);
		}
		print("Earning Achievement: " + i);
	}
}
