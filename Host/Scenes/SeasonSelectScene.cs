/*
 * Builds Season Select. There are three save slots, each a Kit.Button that calls SelectSlot1,
 * SelectSlot2 or SelectSlot3 and holds its labels, a delete button and 32 hidden logos. A back
 * button and the pad's ControllerManagerSeasonSelect complete the screen.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Season Select: three save slots, each a button holding its week, record, difficulty and empty-slot labels,
	/// its delete button and 32 hidden team logos; back to the title; the pad's slot indicator and tips.
	/// </summary>
	public static class SeasonSelectScene
	{
		public static void Build()
		{
			Kit.Fader();
			SeasonSelectScript select = Kit.Add<SeasonSelectScript>("SeasonSelect");
			// Each array has one entry per slot and is created before the loop fills index i.
			select.emptySlotTxt = new UILabel[3];
			select.weekTxt = new UILabel[3];
			select.recordTxt = new UILabel[3];
			select.diffTxt = new UILabel[3];
			select.deleteBtn = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Names count from 1 while i counts from 0, so i = 0 builds Slot1, which calls
				// SelectSlot1, with DeleteSlot1.
				string n = (i + 1).ToString();
				GameObject slot = Kit.Button("Slot" + n, null, select, "SelectSlot" + n);
				select.emptySlotTxt[i] = Kit.Label("Empty" + n, slot, "EMPTY SLOT");
				select.weekTxt[i] = Kit.Label("Week" + n, slot);
				select.recordTxt[i] = Kit.Label("Record" + n, slot);
				select.diffTxt[i] = Kit.Label("Difficulty" + n, slot);
				select.deleteBtn[i] = Btn("Delete" + n, slot, select, "DeleteSlot" + n, "DELETE");
				// Each slot's 32 logos go into their own field, chosen by i.
				GameObject[] logos = Kit.Many(32, t => Kit.Hidden("Slot" + n + "Logo" + t, slot));
				if (i == 0) select.slot1Logos = logos;
				else if (i == 1) select.slot2Logos = logos;
				else select.slot3Logos = logos;
			}
			Btn("Back", null, select, "FadeToTitleScreen", "BACK");

			ControllerManagerSeasonSelect pad = Kit.Add<ControllerManagerSeasonSelect>("ControllerManager");
			pad.selectScript = select;
			pad.slotIndicator = Kit.Obj("SlotIndicator");
			pad.deleteBtn = Kit.Label("DeleteTip", null, "BACK: DELETE").gameObject;
			// The delete tip starts hidden.
			pad.deleteBtn.SetActive(false);
			pad.quitBtn = Kit.Label("QuitTip", null, "B: BACK").gameObject;
		}

		static GameObject Btn(string name, GameObject parent, MonoBehaviour target, string method, string text)
		{
			GameObject button = Kit.Button(name, parent, target, method);
			button.AddComponent<UILabel>().text = text;
			return button;
		}
	}
}
