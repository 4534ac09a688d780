/*
 * Maps player one's gamepad onto the season home screen. Each frame at most one of these runs, in
 * this order: play week, back, mode toggle, stats, or a sort step. Vertical scrolling is checked
 * separately. A sort step is throttled by SetMoveDelay for 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class ControllerSupportSeasonHome : MonoBehaviour 
{
	public GameObject playWeekBtn;
	public GameObject backBtn;
	public GameObject coachModeBtn;
	public GameObject seasonStatsBtn;
	public SeasonHomeScript seasonScript;
	
	private bool allowMove;
	
	private void Start() 
	{
		if(GamePad.GetState(PlayerIndex.One).IsConnected)
			allowMove = true;
		else
		{
			playWeekBtn.SetActive(false);
			backBtn.SetActive(false);
			coachModeBtn.SetActive(false);
			seasonStatsBtn.SetActive(false);
			// Without a pad, the button prompts are hidden and the component turns itself off.
			this.enabled = false;
		}
	}
	
	private void Update() 
	{
		//Playing the next game
		if(GameInput.A_1.GetPressed())
		{
			// An A press is ignored unless the button's local y is under 1000, but it still blocks
			// the other inputs in the chain for that frame.
			if(seasonScript.playGameBtn.transform.localPosition.y < 1000)
				seasonScript.PlayWeek();
		}	
		
		//Go back to the title screen
		else if(GameInput.B_1.GetPressed())
			seasonScript.FadeToTitleScreen();
		
		//Toggle Coach/Player Mode
		else if(GameInput.Y_1.GetPressed())
		{
			if(PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
				seasonScript.SetPlayerMode();
			else
				seasonScript.SetCoachMode();
		}
		
		//Display Season Stats
		else if(GameInput.X_1.GetPressed())
			seasonScript.ToggleSeasonStats();
		
		//Horizontal vs Vertical
		else if(allowMove && GameInput.Horizontal_1.GetAxis() > 0.5f)
		{
			//Sort the leaderboard by the next statistic
			if(seasonScript.sortIndex < 10)
				seasonScript.sortIndex += 1;
			else
				seasonScript.sortIndex = 1;
			
			// sortIndex cycles from 1 to 10; stepping right from 10 wraps to 1.
			seasonScript.SortOnField(seasonScript.sortIndex);
			
			StartCoroutine(SetMoveDelay());
		}
		else if(allowMove && GameInput.Horizontal_1.GetAxis() < -0.5f)
		{
			//Sort the leaderboard by the previous statistic
			if(seasonScript.sortIndex > 1)
				seasonScript.sortIndex -= 1;
			else
				seasonScript.sortIndex = 10;
									
			// Stepping left from 1 wraps to 10.
			seasonScript.SortOnField(seasonScript.sortIndex);
			
			StartCoroutine(SetMoveDelay());
		}
			
		// Scrolling is not throttled: it moves 0.01 every frame the stick is held, so the speed
		// depends on frame rate.
		if(GameInput.Vertical_1.GetAxis() > 0.5f)
		{
			//Move the leaderboard up
			if(seasonScript.scrollBar.value > 0)
				seasonScript.scrollBar.value -= 0.01f;
		}
		else if(GameInput.Vertical_1.GetAxis() < -0.5f)
		{
			//Move the leaderboard down
			if(seasonScript.scrollBar.value < 1)
				seasonScript.scrollBar.value += 0.01f;
		}		
	}
	
	private IEnumerator SetMoveDelay()
	{
		allowMove = false;
		
		yield return new WaitForSeconds(0.4f);
		
		allowMove = true;
	}
}
