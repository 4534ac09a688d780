/*
 * Lets the user change a receiver's route before the snap. ToggleRecSelect gathers eligible
 * receivers, sorts them left to right and shows one button per receiver, which Update keeps over
 * each player. Choosing a receiver by button or number key opens the route menu at that button.
 * Choosing a route copies one of the routes loaded from the Hot Routes file, mirrors and offsets
 * its x values, and hands the result to that receiver. Label swaps and matching index swaps keep
 * left/right route pairs consistent for receivers at positive x.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class HotRouteScript : MonoBehaviour {


	public short[][]				hotRoutes;
	public string[]					hotRouteNames;
	public UILabel[]				hotRouteLbls;

	public GameSetup				gameScript;
	public GameObject 				hotRouteBtn;
	public GameObject[]				selectRecBtns;
	PlayerAI[]						validRec;

	public GameObject				routeBtnContainer;
	public Camera					cam;
	public bool						selectingHTRec = false;
	public GameObject				blockBtn;
	public GameObject				hotRoutesHolder;
	int								activeRec;
	// Use this for initialization
	void Start () {
		// hide all
		HideHotRouteBtn();
		HideRecSelectBtns();
		HideHotRoutes();
		// Five receiver slots and six named routes from the file; the seventh route slot holds the
		// block route added after loading.
		validRec = new PlayerAI[5];
		hotRouteNames = new string[6];
		hotRoutes = new short[7][];
		LoadHotRoutesFromFile();
		// set labels
		for (int i = 0; i < hotRouteLbls.Length; i++) {
			hotRouteLbls[i].text = hotRouteNames[i];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (selectingHTRec) {
			for (int i = 0; i < 5; i++) {
				// Keeps each receiver button over its player: the world position is converted to
				// screen pixels, then half the screen size is subtracted so the screen centre
				// becomes (0,0) for the button's local position.
				Vector3 scrPos = cam.WorldToScreenPoint(validRec[i].trans.position);
				selectRecBtns[i].transform.localPosition = new Vector3(scrPos.x - (Screen.width/2),scrPos.y - (Screen.height/2),0);

			}
			if (hotRoutesHolder.activeInHierarchy) {
				// Keys 1 to 6 pick a route only while the route menu is open; key 7 picks the
				// block route only when its button is shown, which is for receivers other than WR.
				if (Input.GetKeyDown(KeyCode.Alpha1)) {
					SelectHotRoute(0);
				} else if (Input.GetKeyDown(KeyCode.Alpha2)) {
					SelectHotRoute(1);
				} else if (Input.GetKeyDown(KeyCode.Alpha3)) {
					SelectHotRoute(2);
				} else if (Input.GetKeyDown(KeyCode.Alpha4)) {
					SelectHotRoute(3);
				} else if (Input.GetKeyDown(KeyCode.Alpha5)) {
					SelectHotRoute(4);
				} else if (Input.GetKeyDown(KeyCode.Alpha6)) {
					SelectHotRoute(5);
				} else if (Input.GetKeyDown(KeyCode.Alpha7)) {
					if (blockBtn.activeInHierarchy) {
						SelectHotRoute(6);
					}
				}
			}
			// Route keys are read before receiver keys, so the key that opens the menu is not also
			// taken as a route in that frame; ShowRoutesOnRec deactivates all five buttons, so a
			// route key cannot reopen a receiver.
			if (Input.GetKeyDown(KeyCode.Alpha1) && selectRecBtns[0].activeInHierarchy) {
				ShowRoutesOnRec(0);
			} else if (Input.GetKeyDown(KeyCode.Alpha2) && selectRecBtns[1].activeInHierarchy) {
				ShowRoutesOnRec(1);
			} else if (Input.GetKeyDown(KeyCode.Alpha3) && selectRecBtns[2].activeInHierarchy) {
				ShowRoutesOnRec(2);
			} else if (Input.GetKeyDown(KeyCode.Alpha4) && selectRecBtns[3].activeInHierarchy) {
				ShowRoutesOnRec(3);
			} else if (Input.GetKeyDown(KeyCode.Alpha5) && selectRecBtns[4].activeInHierarchy) {
				ShowRoutesOnRec(4);
			}
		}
	}

	public void ShowRoutesOnRec(int i) {
		hotRoutesHolder.transform.localPosition = selectRecBtns[i].transform.localPosition;
		// The block option is offered to every receiver except wide receivers.
		if (validRec[i].position != "WR") {
			blockBtn.SetActive(true);
		} else {
			blockBtn.SetActive(false);
		}
		// flip the routes if on left side
		if (validRec[i].trans.position.x > 0) {
			hotRouteLbls[0].text = hotRouteNames[2];
			hotRouteLbls[2].text = hotRouteNames[0];

			hotRouteLbls[3].text = hotRouteNames[5];
			hotRouteLbls[5].text = hotRouteNames[3];
		} else {
			hotRouteLbls[0].text = hotRouteNames[0];
			hotRouteLbls[2].text = hotRouteNames[2];

			hotRouteLbls[3].text = hotRouteNames[3];
			hotRouteLbls[5].text = hotRouteNames[5];
		}
		hotRoutesHolder.SetActive(true);
		for (int i1 = 0; i1 < 5; i1++) {
			selectRecBtns[i1].SetActive(false);
		}
		activeRec = i;
	}

	public void SelectHotRoute(int i) {	
		HideRecSelectBtns();
		gameScript.audibleSelection.ShowAudibleBtn();
		// Menus close and the snap is re-allowed even when the play is not a pass, in which case
		// no route is assigned.
		AllowSnap();
		if (gameScript.playType != PlayType.Pass) {
			return;
		}
		// if far left side then switch out
		if (validRec[activeRec].trans.position.x > 0) {
			if (i == 0) {
				i = 2;
			} else if (i == 2) {
				i = 0;
			} else if (i == 3) {
				i = 5;
			} else if (i == 5) {
				i = 3;
			}
		}

		short[] path = new short[hotRoutes[i].Length];
		// Example: receiver x 5 and ballOnHash 2 give recOffsetX 10 - 4 = 6; because it is
		// positive, a file x of 8 is negated, giving -8 + 6 = -2 before the receiver's flipVal is
		// applied.
		float recOffsetX = validRec[activeRec].trans.position.x * 2 - (gameScript.ballOnHash * 2);
		// load in the path
		for (int i1 = 0; i1 < path.Length; i1++) {
			path[i1] = hotRoutes[i][i1];
		}
		// adjust the angles according to the position and the hash
		for (int i2 = 1; i2 < path.Length; i2+=3) {
			short routeX = hotRoutes[i][i2];
			// if is in right hashmark, flip everything
			if (recOffsetX > 0) {
				routeX *= -1;
			}
			path[i2] = (short)((routeX+recOffsetX) * validRec[activeRec].flipVal);
		}
		validRec[activeRec].SetRecPath(path);
	}

	// show the select rec btns... or hid them if already showing
	public void ToggleRecSelect() {
		if (!selectingHTRec) {
			gameScript.audibleSelection.HideAudibleBtn();
			List<PlayerAI> pais;
			if (gameScript.userOnOffense) {
				pais = gameScript.curUserScriptRef;
			} else {
				pais = gameScript.curCompScriptRef;
			}
			int count = 0;
			// Copies each of the first 11 players whose position is WR, RB or TE into validRec, in
			// roster order.
			for (int a = 0; a < 11; a++) {
				string pos = pais[a].position;
				if (pos == "WR" || pos == "RB" || pos == "TE") {
					validRec[count] = pais[a];
					count++;
				}
			}
			selectingHTRec = true;
			for (int i = 0; i< 5; i++) {
				selectRecBtns[i].SetActive(true);
			}
		} else {
			HideRecSelectBtns();
			gameScript.audibleSelection.ShowAudibleBtn();
		}
		// sort the array from left to right
		if (selectingHTRec) {
			// Selection sort by ascending x, so slot 0, button 1 and key 1 belong to the receiver
			// with the smallest x.
			for (int i = 0; i < validRec.Length - 1; i++) {
				int min = i;
				for (int j = i+1; j < validRec.Length; j++) {
					if (validRec[j].trans.position.x <= validRec[min].trans.position.x) {
						min = j;
					}
				}
				PlayerAI tmp = validRec[i];
				validRec[i] = validRec[min];
				validRec[min] = tmp;
			}
		}
	}

	public void HideRecSelectBtns() {
		for (int a = 0; a < 5; a++) {
			// Buttons are parked off-screen rather than deactivated; clearing selectingHTRec stops
			// Update from moving them back.
			selectRecBtns[a].transform.localPosition = new Vector3(-1000,0,0);
		}
		selectingHTRec = false;
		HideHotRoutes();
	}


	void LoadHotRoutesFromFile() {
		// the speed scaling should take place here
		// load file
		float gameSpeed = .96f;
		string hotRouteText = File.ReadAllText("Mods/Hot Routes/Hot Routes.txt");
		string[] segs = hotRouteText.Split('\n');
		// The first text line is skipped; the next six each hold a route name followed by
		// '*'-separated integers.
		for (int i = 1; i < 7; i++) {
			string[] line = segs[i].Split('*');
			// set the name
			hotRouteNames[i-1] = line[0].ToUpper();
			// process the route
			short[] route = new short[line.Length];
			// The name occupies index 0 of the split line, so the route's first value is set to 0
			// instead.
			route[0] = 0;
			for (int a = 1; a < line.Length; a++) {
				short newVal;
				// Every third value becomes a flag: 1 or more minus one clamps to 0, and 0 or less
				// gives -1. Other values are scaled by gameSpeed and rounded, so 25 becomes 24.
				if (a % 3 == 0) {
					newVal = (short)Mathf.Clamp(int.Parse(line[a].Trim('\t', ' '))-1, -1, 0);
				} else {
					newVal = (short)Mathf.Round(int.Parse(line[a].Trim('\t', ' ')) * gameSpeed);
				}
				route[a] = newVal;
			}
			// save it
			hotRoutes[i-1] = route;
		}
		//7th route is a block
		hotRoutes[6] = (new short[] {1,0,0,1});
	}

	// use these two lists to reference the ai
	public void SelectRec1() {
		ShowRoutesOnRec(0);
	}
	public void SelectRec2() {
		ShowRoutesOnRec(1);
	}
	public void SelectRec3() {
		ShowRoutesOnRec(2);
	}
	public void SelectRec4() {
		ShowRoutesOnRec(3);
	}
	public void SelectRec5() {
		ShowRoutesOnRec(4);
	}
	public void SelectRoute1() {
		SelectHotRoute(0);
	}
	public void SelectRoute2() {
		SelectHotRoute(1);
	}
	public void SelectRoute3() {
		SelectHotRoute(2);
	}
	public void SelectRoute4() {
		SelectHotRoute(3);
	}
	public void SelectRoute5() {
		SelectHotRoute(4);
	}
	public void SelectRoute6() {
		SelectHotRoute(5);
	}
	public void SelectRoute7() {
		SelectHotRoute(6);
	}
	// toggles
	public void ShowHotRouteBtn() {
		hotRouteBtn.SetActive(true);
	}
	public void HideHotRouteBtn() {
		hotRouteBtn.SetActive(false);
	}
	public void HideHotRoutes() {
		hotRoutesHolder.SetActive(false);
	}
	public void AllowSnap() {
		gameScript.allowSnap = true;
	}
	public void DisallowSnap() {
		gameScript.allowSnap = false;
	}

}
