/*
 * Drives a group of toggles that each light up their own child images, indicator object and
 * background image while on. Awake wires a listener per toggle and caches its images, so buttons,
 * images and each toggle's SortButton child must already be set. SetButtonAction then installs the
 * callback and sound IDs and sets the initial states. While isStopSE is true, state changes made
 * in code still run the callback and visuals but play no sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ButtonList_V3 : MonoBehaviour {

	public List<Toggle> buttons;
	public List<List<Image>> texts;
	public List<GameObject> images;
	private List<Image> effects;

	public delegate void SetAction(int id,bool set);
	private SetAction callback;
	private bool isStopSE;
	private int onSE;
	private int offSE;

	void Awake () {
		texts = new List<List<Image>> ();
		effects = new List<Image> ();
		// 各ボタンにリスナーをつける
		for (int i = 0; i < buttons.Count; i++) {
			var index = i;
			buttons [i].onValueChanged.AddListener (
				b => {
					// A sound ID of zero or below means no sound for that direction.
					if(!isStopSE) {
						if(b) {
							if(onSE > 0)SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(onSE);
						} else {
							if(offSE > 0)SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(offSE);
						}
					}
					if(callback != null)callback(index, b);
					texts[index].ForEach(
						t => t.color = b ? new Color(1.0f,1.0f,1.0f) : new Color(0.5f,0.5f,0.5f)
					);
					images[index].SetActive(b);
					// Effects hold null for buttons without an Image, so the entry is checked
					// before use.
					if(effects.Count > index && effects[index] != null)effects[index].enabled = b;
				}
			);
			var sortButton = buttons[i].transform.FindChild("SortButton");
			var ts = new List<Image>();
			// Every child of SortButton needs an Image, since its color is set to gray at once.
			foreach(Transform text in sortButton.transform){
				Image t = text.GetComponent<Image>();
				t.color = new Color(0.5f,0.5f,0.5f);
				ts.Add(t);
			}
			texts.Add(ts);
			images[i].SetActive(false);
			
			Image img = buttons[i].gameObject.GetComponent<Image>();
			
			effects.Add(img);
			if(img != null)
			{
				img.enabled = false;
			}
		}
	}

	public void SetButtonAction(SetAction action, List<bool> on, int onSE, int offSE) {
		callback = action;
		this.onSE = onSE;
		this.offSE = offSE;
		isStopSE = true;
		for (int i = 0; i < buttons.Count; i++) {
			buttons [i].gameObject.SetActive(true);

			if(on != null && on.Count > i) {
				buttons[i].isOn = on[i];
			}
		}

		isStopSE = false;
	}

	/// <summary>
	/// Buttons past the end of activeList are hidden; a null on list leaves the current toggle
	/// states unchanged.
	/// </summary>
	public void SetButtonAction(SetAction action,List<bool> activeList, List<bool> on, int onSE, int offSE) {
		callback = action;
		this.onSE = onSE;
		this.offSE = offSE;
		isStopSE = true;
		for (int i = 0; i < buttons.Count; i++) {
			if(activeList.Count > i)
			{
				buttons[i].gameObject.SetActive(activeList[i]);
			}else
			{
				buttons[i].gameObject.SetActive(false);
			}
			
			if(on != null && on.Count > i) {
				buttons[i].isOn = on[i];
			}
		}
		
		isStopSE = false;
	}

	public void Clean() {
		callback = null;
		onSE = 0;
		offSE = 0;
		Reset ();
	}

	/// <summary>
	/// Turns every toggle off with sounds muted; the callback still runs for toggles that were on,
	/// since only a changed value raises onValueChanged.
	/// </summary>
	public void Reset() {
		isStopSE = true;
		for (int i = 0; i < buttons.Count; i++) {
			buttons[i].isOn = false;
		}
		isStopSE = false;
	}
	
	void OnDestroy() {
		// ハンドラを解除
		foreach (Toggle button in buttons) {
			button.onValueChanged.RemoveAllListeners();
		}
	}
}
