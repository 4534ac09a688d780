/*
 * Lets player one's gamepad drive the title menus, keeping the cursor in position and dispatching
 * A presses to TitleScreenScript. menuState 1 is the five-item main menu, 2 and 3 are the rules
 * and credits pages, and 4 is the three-item quick match submenu. Both cursors share one position
 * value and sit at y = 150 - 50 * position.
 */
using UnityEngine;
using System.Collections;

public class ControllerManagerTitle : MonoBehaviour 
{
	public GameObject indicator;
	public GameObject quickMatchInd;
	public GameObject backBtn;
	public TitleScreenScript titleScript;
	
	private int position;
	private float waitTime;
	private bool allowMove;
	private int menuState;
	
	private void Start() 
	{	
		if(GamePad.GetState(PlayerIndex.One).IsConnected)
			NGUITools.SetActive(indicator, true);
		else
		{
			backBtn.SetActive(false);
			// With no pad, the component disables itself so that only the non-pad UI stays active.
			this.enabled = false;
		}
		
		allowMove = true;
		waitTime = 0.2f;
		// The cursor starts at item 1 of 5, which puts the indicator at y = 100.
		position = 1;
		menuState = 1;		//1: Main Menu, 2: Rules, 3: Credits
	}
	
	private void Update() 
	{
		if(GameInput.Vertical_1.GetAxis() > 0.25f)
			MoveUp();
		else if(GameInput.Vertical_1.GetAxis() < -0.25f)
			MoveDown();
		
		if(GameInput.A_1.GetPressed())
			ActivateMenuButton();
		
		// B only works in the quick match submenu, and it resets the cursor to item 1 at y = 100.
		if(menuState == 4 && GameInput.B_1.GetPressed())
		{
			menuState = 1;
			position = 1;
			quickMatchInd.transform.localPosition = new Vector3(0, 100f, 0);
			titleScript.ShowMainMenu();
		}
	}
	
	private void ActivateMenuButton()
	{
		if(menuState == 1)
		{			
			if(position == 1)
			{
				titleScript.ShowQuickMatchTypes();
				quickMatchInd.SetActive(true);
				titleScript.ShowPlayerVsAI();
				menuState = 4;
			}
			else if(position == 2)
			{
				titleScript.PlaySeasonMode();
			}
			else if(position == 3)
			{
				menuState = 2;
				titleScript.ShowRules();	
			}
			else if(position == 4)
			{
				menuState = 3;
				titleScript.ShowCredits();
			}
			else if(position == 5)
				titleScript.QuitGame();	
		}
		else if(menuState == 4)
		{
			if(position == 1)
				titleScript.PlayPlayerVsAI();
			else if(position == 2)
				titleScript.PlayPlayerVsPlayer();
			else if(position == 3)
				titleScript.PlayAIVsAI();
		}
		else
		{
			menuState = 1;
			titleScript.ShowMainMenu();	
		}
	}
	
	private void MoveUp()
	{
		// The menus ignore movement while SetWait's 0.2-second block is active.
		if(allowMove)
		{
			if(menuState == 1 && position > 1)
			{
				position -= 1;
				// Position 1 puts the indicator at y = 100 and position 5 at y = -100.
				indicator.transform.localPosition = new Vector3(0, 150f - 50f * position, 0);
				StartCoroutine(SetWait());
			}
			else if(menuState == 4 && position > 1)
			{
				position -= 1;
				quickMatchInd.transform.localPosition = new Vector3(0, 150f - 50f * position, 0);
				StartCoroutine(SetWait());
				
				// Each cursor step also updates the preview of the highlighted match type.
				if(position == 1)
					titleScript.ShowPlayerVsAI();
				else if(position == 2)
					titleScript.ShowPlayerVsPlayer();
			}
		}
	}
	
	private void MoveDown()
	{
		if(allowMove)
		{
			if(menuState == 1 && position < 5)
			{
				position += 1;
				indicator.transform.localPosition = new Vector3(0, 150f - 50f * position, 0);
				StartCoroutine(SetWait());
			}
			else if(menuState == 4 && position < 3)
			{
				position += 1;
				quickMatchInd.transform.localPosition = new Vector3(0, 150f - 50f * position, 0);
				StartCoroutine(SetWait());
				
				if(position == 2)
					titleScript.ShowPlayerVsPlayer();
				else if(position == 3)
					titleScript.ShowCoachMode();
			}
		}
	}
	
	private IEnumerator SetWait()
	{
		allowMove = false;
		yield return new WaitForSeconds(waitTime);
		allowMove = true;
	}
}
