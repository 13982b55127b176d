/*
 * Shows the result of a step-up: the stat increases are filled into the statusFont slots, the
 * status panel slides in after a delay, and the level-up panel slides in only when the level
 * changed. Init fills the slots from StepUpConfirmData_V3 and starts both coroutines by name.
 * statusAnimationAppear sets fadeStartTime and fadeIn, which Update reads each frame to raise the
 * CanvasGroup alpha. Disappear stops those coroutines and returns alpha, positions, slots and
 * child objects to their hidden state, so Init can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ステータスアップアニメーション //
public class StepUpAnimationStatusView_V3 : MonoBehaviour 
{
	// カードが表示される位置のY座標 //
	[SerializeField]
	float appearY;

	// ステータスが表示される位置のY座標 //
	[SerializeField]
	float statusMoveToy;

	// レベルが表示される位置のY座標 //
	[SerializeField]
	float levelMoveToY;

	// アニメーション開始の待機時間 //
	[SerializeField]
	float waitForAppearTime;

	// 移動速度 //
	[SerializeField]
	float moveSpeed;

	// 出現速度 //
	[SerializeField]
	float appearSpeed;

	// CanvasGroupコンポーネント // 			
	[SerializeField]
	CanvasGroup canvasGroup;
	
	// ステータスが上昇した値 // 	
	[SerializeField]
	StepUpStatusFont_V3[] statusFont;
	
	// ステータスのアニメーションのオブジェクト //
	[SerializeField]
	GameObject statusAnimation;

	// レベルアップのアニメーションのオブジェクト //
	[SerializeField]
	GameObject levelUpAnimation;
	
	// カードが表示された時のアニメーション //
	[SerializeField]
	GameObject cardAnimation;
	
	// 画面タッチノテーション //
	[SerializeField]
	GameObject touchScreenAnimation;
	
	/// <summary>
	/// Set by statusAnimationAppear, read by Update to drive the fade, and cleared by Disappear.
	/// </summary>
	bool fadeIn = false;

	// フェードイン開始時刻 //
	float fadeStartTime;

	// 初期化 //
	public void Init ( StepUpConfirmData_V3 data )
	{
		// A count of exactly 1 selects the single-slot layout in setStatusOne; any other count
		// fills slots by index.
		int statusNum = StepUpContent_V3.GetCoreTypeCount(data);
		
		int i = 0;
		string statusText = string.Empty;
		
		foreach ( KeyValuePair<int,int> status in data.StepUpCoreData )
		{
			// Entries with a value of zero or less are skipped, so i counts only raised stats and
			// needs one statusFont slot per raised stat.
			if ( status.Value > 0 )
			{	
				// アニメーションに移行する以前のステータス情報を取得 //
				if ( data.Type == 0 )
				{
					// Type 0 uses the unit string and every other type uses the character string;
					// both must return at least three comma-separated fields.
					statusText = StepUpContent_V3.GetUnitAnimationStatusString(status.Key, status.Value, data.ConfirmItemId);
				}
				else
				{
					statusText = StepUpContent_V3.GetCharacterAnimationStatusString(status.Key, status.Value, data.ConfirmItemId);
				}
				
				// ステータスが1種類しか上がらない時の処理 //
				if ( statusNum == 1 )
				{
					setStatusOne(statusText);
				}
				else
				{
					setStatus(i, statusText);
				}
				
				i++;
			}	
		}
		// Started by name so that Disappear can stop it with StopCoroutine(string).
		StartCoroutine("statusAnimationAppear");
		
		// レベルアップ処理 //
		if ( data.LevelBefore != data.LevelAfter )
		{
			StartCoroutine("levelUpAppear");
		}
	}
	
	// ステータスの値を渡す //
	void setStatus ( int index, string info )
	{
		// The grandparent, parent and slot itself are all activated, because Disappear deactivates
		// the grandparent and the slot.
		statusFont[index].transform.parent.parent.gameObject.SetActive(true);
		statusFont[index].transform.parent.gameObject.SetActive(true);
		statusFont[index].gameObject.SetActive(true);
		
		// With fewer than three comma-separated fields, indexing infos throws
		// IndexOutOfRangeException.
		string[] infos = info.Split(',');
		statusFont[index].Init(infos[0], infos[1], infos[2]);
	}
	
	// 上がるステータスが1種類だけの時 //
	void setStatusOne ( string info )
	{
		statusFont[0].transform.parent.parent.gameObject.SetActive(true);
		statusFont[0].transform.parent.gameObject.SetActive(true);
		statusFont[0].gameObject.SetActive(true);
		
		string[] infos = info.Split(',');
		statusFont[0].Init(infos[0], infos[1], infos[2]);
		
		// Hides the parent of the second slot so only one value shows, which requires statusFont
		// to hold at least two entries.
		statusFont[1].transform.parent.gameObject.SetActive(false);
	}
	
	// ステータスのアニメーションを開始 //
	IEnumerator statusAnimationAppear ()
	{
		yield return new WaitForSeconds(waitForAppearTime);
		
		// The start time is stored before fadeIn is set, so Update's first fade frame gives an
		// alpha near 0.
		fadeStartTime = Time.time;
		fadeIn = true;
		
		iTween.MoveTo
		(statusAnimation,iTween.Hash
		 (
			"y",statusMoveToy,
		 	"time",moveSpeed,
		 	"isLocal",true
		 ));		
	}

	// レベルアップアニメーションを開始 //
	IEnumerator levelUpAppear ()
	{
		yield return new WaitForSeconds(waitForAppearTime);
		
		levelUpAnimation.SetActive(true);
		
		iTween.MoveTo
		(levelUpAnimation,iTween.Hash
		(
			"y",levelMoveToY,
		 	"time",moveSpeed,
		 	"isLocal",true
		));
	}

	// アニメーションカードの表示/非表示 //
	public void CardAnimationActive ( bool active )
	{
		cardAnimation.SetActive(active);
	}
	
	// カードを設定 //
	public void SetCardImage ( Texture2D tex )
	{
		cardAnimation.GetComponent<UnityEngine.UI.RawImage>().texture = tex;
	}
	
	// 画面タッチノテーションの表示/非表示 //
	public void SetTouchScreenActive ( bool active )
	{
		touchScreenAnimation.SetActive(active);
	}
	
	void Update ()
	{
		if ( fadeIn )
		{
			// Elapsed time is measured from the fade start, so the alpha rises from 0 to 1
			// over 1/appearSpeed seconds.
			float alphaVal = Mathf.Lerp(0,1,(Time.time - fadeStartTime)*appearSpeed);  
			// Mathf.Lerp clamps t to 0..1, so alpha stays at 1 after the fade; with appearSpeed 2,
			// alpha is 0.5 at 0.25 s.
			canvasGroup.alpha = alphaVal;
		}
	}
	
	// アニメーションを閉じる //
	public void Disappear ()
	{
		fadeIn = false;
		
		StopCoroutine("statusAnimationAppear");
		StopCoroutine("levelUpAppear");
		
		levelUpAnimation.SetActive(false);
		CardAnimationActive(false);
		SetTouchScreenActive(false);
		
		canvasGroup.alpha = 0;
		
		// Moving the panels back to the local origin lets the next run's iTween.MoveTo start from
		// the same place.
		statusAnimation.transform.localPosition = new Vector3(0, 0, 0);
		levelUpAnimation.transform.localPosition = new Vector3(0, 0, 0);

		foreach ( var status in statusFont )
		{
			status.transform.parent.parent.gameObject.SetActive(false);
			status.gameObject.SetActive(false);	
		}
	}
}
