using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the tapped card's button image and the core list that can be shown alone.
/// </summary>
public class ArousalPanel_V3 : MonoBehaviour {
	[SerializeField]
	private Image targetImageButton;

	[SerializeField]
	private GameObject coreList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// タップしているボタン画像の変更
	/// </summary>
	/// <param name="sprite"></param>
	public void SetTargetImageButton( Sprite sprite ) {
		targetImageButton.sprite = sprite;
	}

	/// <summary>
	/// 限界突破対象画像カード(コアカード)のコアのみにする
	/// </summary>
	public void SetCoreView() {
		// Only turns the list on; nothing here turns it off again.
		coreList.SetActive( true );
	}
}
