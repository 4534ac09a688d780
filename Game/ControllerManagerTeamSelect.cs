/*
 * Drives gamepad navigation on the team selection screen, moving a cursor over a 4-by-8 grid of
 * logos and then over a difficulty list. Update reads player one's stick, or player two's when the
 * second team is being picked in a PlayerVsPlayer quick match, and steps through menuState from 1
 * to 3, with 4 reached after difficulty is chosen. The position field is reused: it holds a grid
 * slot in states 1 and 2 and a difficulty row from 0 to 3 in state 3. Each move starts SetWait,
 * which blocks further moves for waitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class ControllerManagerTeamSelect : MonoBehaviour 
{
	public GameObject userIndicator;
	public GameObject compIndicator;
	public GameObject diffIndicator;
	public GameObject backBtn;
	public TeamSelectionScript teamSelectScript;
	
	private int position;
	private float waitTime;
	private bool allowMove;
	private int[] indexMap;
	private int menuState;
	
	private void Start() 
	{		
		if(GamePad.GetState(PlayerIndex.One).IsConnected)
			teamSelectScript.ShowLogo(18);
		else
		{
			NGUITools.SetActive(backBtn, false);
			// With no pad on player one, the component disables itself so Update never runs and
			// the mouse UI stays in charge.
			this.enabled = false;
		}
		
		allowMove = true;
		waitTime = 0.2f;
		// Slot 0 maps to logo 18 in indexMap, matching the logo shown above.
		position = 0;
		menuState = 1;		//1: User selection, 2: Computer selection, 3: Difficulty Selection
		
		// Maps a grid slot (0 to 31) to the logo index passed to ShowLogo; a move of one is a step
		// up or down, and a move of four is a step left or right.
		indexMap = new int[] {	18, 16, 21, 3,
								13, 12, 30, 14,
								6, 24, 2, 7,
								15, 9, 22, 25,
								23, 8, 31, 20,
								10, 5, 11, 17,
								19, 4, 1, 29,
								26, 0, 28, 27	};
		
		print ("Position: " + position);
	}
	
	private void Update() 
	{
		if(allowMove)
		{
			//Get axis values, account for VS COMP matches
			float vAxis = GameInput.Vertical_1.GetAxis();
			float hAxis = GameInput.Horizontal_1.GetAxis();
			
			if(teamSelectScript.selectingTeam == 2 && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
			{
				vAxis = GameInput.Vertical_2.GetAxis();
				hAxis = GameInput.Horizontal_2.GetAxis();
			}
			
			// Vertical input takes priority over horizontal, so only one move happens per accepted
			// input.
			if(menuState < 3)
			{	
				if(vAxis > 0.25f)
					MoveUp();
				else if(vAxis < -0.25f)
					MoveDown();
				else if(hAxis > 0.25f)
					MoveRight();
				else if(hAxis < -0.25f)
					MoveLeft();
			}	
			else if(menuState == 3)
			{
				if(vAxis > 0.25f)
					MoveDifUp();
				else if(vAxis < -0.25f)
					MoveDifDown();
			}
		}
		
		//Decision maker for Player 1
		if(GameInput.A_1.GetPressed())
		{				
			//Disable decision for Player 1 in VS Comp Mode
			if(!(menuState == 2 && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer))
			{
				//Update the players choices
				teamSelectScript.SetTeamChoice();			
				
				if(menuState == 1)		
				{
					if(PersistentData.pd.gameType == GameType.QuickMatch)
					{
						menuState = 2;	
						
						//Get the user team
						if(PersistentData.pd.userTeamIndex == 26)
						{
							teamSelectScript.ShowLogo(18);
							// Resets the cursor to slot 0, whose indexMap entry is 18, so it
							// matches the logo just shown.
							position = 0;
						}
						else
						{
							teamSelectScript.ShowLogo(26);
							// Slot 28 holds logo 26 in indexMap, which keeps the cursor in step
							// with ShowLogo(26).
							position = 28;
						}
					}
					else	
					{					
						menuState = 3;	
						// Difficulty rows start at the top row, position 3.
						position = 3;
						diffIndicator.SetActive(true);
					}
				}
				else if(menuState == 2)
				{
					menuState = 3;	
					position = 3;
					diffIndicator.SetActive(true);
				}
				else if(menuState == 3)
				{
					// Converts row 0 to 3 into 1, 4, 7 or 10; for example, row 3 gives 3 * 3 + 1 =
					// 10.
					teamSelectScript.SelectDifficulty(position * 3 + 1);	
					menuState = 4;	
				}
			}
		}
		
		//Decision maker for Player 2
		if(GameInput.A_2.GetPressed())
		{
			if(teamSelectScript.selectingTeam == 2 && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
			{
				// Player two can only confirm a team that differs from the one already taken.
				if(PersistentData.pd.userTeamIndex != PersistentData.pd.compTeamIndex)
				{
					teamSelectScript.SetTeamChoice();
					menuState = 3;	
					position = 3;
					diffIndicator.SetActive(true);
				}
			}
		}
		
		if(GameInput.B_1.GetPressed())
		{
			teamSelectScript.FadeToTitleScreen();
		}
	}
	
	private void MoveDifUp()
	{
		if(position < 3)
		{
			position += 1;	
			// The indicator's y position is -105 + 70 * row, so row 0 sits at -105 and row 3 at
			// 105.
			diffIndicator.transform.localPosition = new Vector3(0, -105f + position * 70f, 0);
			// The wait only starts when the row actually changed, so pushing at the ends is not
			// throttled.
			StartCoroutine(SetWait());
		}
	}
	
	private void MoveDifDown()
	{
		if(position > 0)
		{
			position -= 1;
			diffIndicator.transform.localPosition = new Vector3(0, -105f + position * 70f, 0);
			StartCoroutine(SetWait());
		}
	}
	
	private void MoveUp()
	{
		position -= 1;
		
		// Wraps from the first slot to the last, 31.
		if(position < 0)
			position = 31;
		
		teamSelectScript.ShowLogo(indexMap[position]);
						
		StartCoroutine(SetWait());
	}
	
	private void MoveDown()
	{
		position += 1;
		
		if(position > 31)
			position = 0;
		
		teamSelectScript.ShowLogo(indexMap[position]);
		
		StartCoroutine(SetWait());
	}
	
	private void MoveLeft()
	{
		position -= 4;
		
		if(position < 0)
			position = 32 + position;
		
		teamSelectScript.ShowLogo(indexMap[position]);
		
		StartCoroutine(SetWait());
	}
	
	private void MoveRight()
	{
		position += 4;
		
		if(position > 31)
			position = position - 32;
		
		teamSelectScript.ShowLogo(indexMap[position]);
		
		StartCoroutine(SetWait());
	}
	
	private IEnumerator SetWait()
	{
		allowMove = false;
		yield return new WaitForSeconds(waitTime);
		allowMove = true;
	}
}
