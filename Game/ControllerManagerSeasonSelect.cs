/*
 * Lets pad one choose among three season save slots: the vertical stick moves a highlight over
 * slots 1–3, A selects, Back deletes and B returns to the title screen. Start disables the
 * component when no pad is connected. Stick moves are throttled by SetWait, and SetIndicator shows
 * the delete button only for slots that have saved data.
 */
using UnityEngine;
using System.Collections;
using XInputDotNetPure; //Required to get values from the controller.

public class ControllerManagerSeasonSelect : MonoBehaviour {
    public SeasonSelectScript selectScript;
    public GameObject slotIndicator;
    public GameObject deleteBtn;
    public GameObject quitBtn;
    private bool allowMove;
    private int slot;
    private float waitTime;


	// Use this for initialization
	void Start () {
        if (GamePad.GetState(PlayerIndex.One).IsConnected) {
            slot = 1;
            SetIndicator();
        }
        else {
            slotIndicator.SetActive(false);
            quitBtn.SetActive(false);
            enabled = false;
        }
        // These are set even when the component is disabled, so re-enabling it would allow moves
        // at once.
        allowMove = true;
        waitTime = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
        if (allowMove) {
            float vAxis = GameInput.Vertical_1.GetAxis();
            // Stick down past -0.25 moves to a higher slot number, and up moves to a lower one.
            if (vAxis < -0.25f) {
                MoveDown();
            }
            else if (vAxis > 0.25f) {
                MoveUp();
            }
        }
        // The else-if order means A wins over Back and B pressed in the same frame.
        if (GameInput.A_1.GetPressed()) {
            if (slot == 1) {
                selectScript.SelectSlot1();
            }
            else if (slot == 2) {
                selectScript.SelectSlot2();
            }
            else if (slot == 3) {
                selectScript.SelectSlot3();
            }
        }
        else if (GameInput.Back_1.GetPressed()) {
            if (slot == 1) {
                selectScript.DeleteSlot1();
            }
            else if (slot == 2) {
                selectScript.DeleteSlot2();
            }
            else if (slot == 3) {
                selectScript.DeleteSlot3();
            }
            // Hidden after any delete, whether or not the slot held data.
            deleteBtn.SetActive(false);
        }
        else if (GameInput.B_1.GetPressed()) {
            selectScript.FadeToTitleScreen();
        }
	}

    void MoveDown() {
        // Clamped to 1–3 with no wrap; a move at an edge does nothing and starts no delay.
        if (slot < 3) {
            slot++;
            SetIndicator();
            StartCoroutine(SetWait());
        }
    }

    void MoveUp() {
        if (slot > 1) {
            slot--;
            SetIndicator();
            StartCoroutine(SetWait());
        }
    }

    void SetIndicator() {
        // Example: slot 1 gives y 110, slot 2 gives -35, slot 3 gives -180.
        slotIndicator.transform.localPosition = new Vector3(0, (255 - 145 * slot), 0);
        if (PlayerPrefs.HasKey("s" + slot + "-TeamIndex")) {
            deleteBtn.SetActive(true);
        }
        else {
            deleteBtn.SetActive(false);
        }
    }

    IEnumerator SetWait() {
        // Blocks stick moves for waitTime, 0.2 seconds, after each step.
        allowMove = false;
        yield return new WaitForSeconds(waitTime);
        allowMove = true;
    }
}
