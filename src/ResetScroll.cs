/*
 * Each time it is enabled, scrolls every listed ScrollRect to its top (normalized position 1).
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetScroll : MonoBehaviour {

	[SerializeField]
	private ScrollRect[] scrollRect;

	private void OnEnable(){
		for (int i = 0; i < scrollRect.Length; i++) {
			scrollRect [i].verticalNormalizedPosition = 1.0f;
		}
	}

	void Start () {

	}
	void Update () {
	}
}
