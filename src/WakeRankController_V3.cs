/*
 * Lights the first wake minus one stars, with all of them unlit in DevelopmentScene_V3.
 */
using UnityEngine;
using UnityEngine.UI;
using DevelopScene_V3;

public class WakeRankController_V3 : MonoBehaviour {

	[SerializeField]
	private Sprite validStar;
	
	[SerializeField]
	private Sprite invalidStar;

	[SerializeField]
	private Image[] starImages = new Image[4];


	public void SetWake(byte wake)
	{
		//無印を1として表示フレームワークも作りました。
		//なので今まで1が解放状態と思っていたのは2に変更してあります。
		var wakeNum =  wake - 1 ;

		//開発メニューから表示時のみ無印状態としてくれ編

		if(Application.loadedLevelName == "DevelopmentScene_V3")
		{
			wakeNum = 0;
		}

		// E.g. wake 3 lights stars 0 and 1; wake 0 or 1 lights none.
		for(int i = 0;i < starImages.Length;i++)
			starImages[i].sprite = i < wakeNum ? validStar : invalidStar;
	}
}
