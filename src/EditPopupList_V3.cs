/*
 * Slides a popup in and out along local x with iTween. Appear snaps it to the exit point and
 * tweens x to 0; Disappear tweens x back and restores step-up scene state, and the end of that
 * tween hides or destroys the popup.
 */
using UnityEngine;

public class EditPopupList_V3 : MonoBehaviour
{
	[SerializeField]
	private float DisappearPosX = 760.0f;		// 消滅位置
	[SerializeField]
	private float DisappearPosY;				// 消滅位置
	[SerializeField]
	private float disappearSpeed = 0.2f;		// 消滅速度

	[SerializeField]
	private float appearSpeed = 0.5f;			// 出現速度

	// 出現
	public void Appear()
	{
		// DisappearPosY is only applied here; the exit tween moves x alone and keeps whatever y
		// the popup has.
		transform.localPosition = new Vector2(DisappearPosX, DisappearPosY);
		StartMove();
	}

	// 消滅
	public void Disappear()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

		// Only x is tweened; when it ends iTween sends destroyGameObject to this object by name,
		// so renaming that method stops the cleanup.
		iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));

		// These updates run right away, before the exit tween finishes.
		if (Application.loadedLevelName == "StepUpScene_V3")
		{
			if( StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal )
			{
				ArousalSceneManager_V3	manager = GameObject.Find ("ArousalSceneManager").GetComponent<ArousalSceneManager_V3>();
				manager.CurrentStep		-= 1;
				manager.TargetButton.isSubmitClose = false;
				GameObject.Find("ArousalConfirmButton").GetComponent<ArousalMaterialCheck>().CheckMaterialEnough();

				//	対象が未選択だったら説明文を戻す
				GameObject	target	= GameObject.Find( "ArousalView/ArousalCanvas/ArousalPanel/TargetImageButton/RawImage" );
				if( target == null || target.activeSelf == false )
				{
					GameObject	newInfoObj	= GameObject.Find( "ArousalView/Canvas/InformationPanel" );
					if( newInfoObj != null )
					{
						InformationPanel_V3	infoPanel	= newInfoObj.GetComponent<InformationPanel_V3>();
						infoPanel.SetText( infoPanel.ArousalScene_Target_Select );
					}
				}

			}
			else
			{
				GameObject.Find("StepUpSceneManager").GetComponent<StepUpSceneManager_V3>().ResetInformation();
			}
		}
		
	}
		
	// ゲームオブジェクトを削除する
	private void destroyGameObject()
	{
		// In these two scenes the popup itself is destroyed; elsewhere it is only deactivated
		// along with its parent, so the object survives.
		if (Application.loadedLevelName == "DevelopmentScene_V3" || Application.loadedLevelName == "JunkScene_V3")
		{
			transform.parent.gameObject.SetActive(false);
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		}
	}

	// 移動開始
	private void StartMove()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}
}
