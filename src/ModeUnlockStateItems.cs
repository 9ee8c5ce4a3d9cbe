/*
 * Every frame, shows or hides the objects tied to each mode button's unlock state: an unlocked
 * mode puts its hasUnLockStateItems on the show list and its lockStateItems on the hide list, and
 * a locked mode does the reverse. GetModeList, a context action, fills modeList from child
 * buttons, inactive ones included, sorted by world x.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;
using GameDataEditor;

public class ModeUnlockStateItems : MonoBehaviour {
	public List<ModeSelectBaseButton> modeList = new List<ModeSelectBaseButton> ();
	public List<GameObject> showItems = new List<GameObject> ();
	public List<GameObject> hideItems = new List<GameObject> ();
	[ContextMenu("GetModeList")]
	public void GetModeList(){
		modeList.Clear ();
		modeList.AddRange (gameObject.GetComponentsInChildren<ModeSelectBaseButton> (true));

		modeList.Sort ((ModeSelectBaseButton a,ModeSelectBaseButton b)=>{
			// Math.Sign turns the x difference into -1, 0 or 1, the comparer result List.Sort
			// expects.
			return System.Math.Sign(a.transform.position.x - b.transform.position.x);
		});
	}

	void Start () {
		this.CheckShowItems ();
	}

	void Update () {
		this.CheckShowItems ();
	}

	[ContextMenu("CheckShowItems")]
	public void CheckShowItems(){
		showItems.Clear ();
		hideItems.Clear ();
		for (int i = 0; i < modeList.Count; i++) {
			AddItem (ref showItems, ref hideItems, modeList [i].isUnlock, modeList [i].hasUnLockStateItems);
			AddItem (ref showItems, ref hideItems, !modeList [i].isUnlock, modeList [i].lockStateItems);
		}

		// An object that one mode would hide and another would show is taken out of the hide list,
		// so showing wins.
		CullItems (ref hideItems, showItems);

		UnlockTypePanel.ToggleOjectActive (hideItems, false);
		UnlockTypePanel.ToggleOjectActive (showItems, true);

	}

	public static void AddItem(ref List<GameObject> showItems, ref List<GameObject> hideItems, bool flag, List<GameObject> items){
		AddItem (ref showItems, ref hideItems, flag, items.ToArray ());
	}

	public static void AddItem(ref List<GameObject> showItems, ref List<GameObject> hideItems, bool flag, params GameObject[] items){
		if (flag) {
			showItems.AddRange (items);
		} else {
			hideItems.AddRange (items);
		}
	}

	public static void CullItems(ref List<GameObject> allItems,List<GameObject> targetCullItems){
		for (int i = 0; i < targetCullItems.Count; i++) {
			allItems.Remove (targetCullItems [i]);
		}
	}
}
