/*
 * Drives three SpriteStudio clips, an even-page clip, an odd-page clip and a looping clip, and
 * tracks which one is running in runType. PlayAnimation shows and starts a clip and registers
 * CallBackPlayEnd as its end hook. When an even or odd clip ends, through that hook or
 * EndAnimation, it is hidden and stopped and the loop clip starts. Callers can swap textures on a
 * clip's materials and store per-slot visibility flags, which MaterialSetActive applies 0.2
 * seconds after an even or odd clip starts. While a clip plays, the AndroidEscapeKey_V3 component
 * on the scene manager is disabled.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ArousalAnimationController_V3 : MonoBehaviour
{

	/* AnimationTable */
	[Serializable]
	public class AnimationTableMaterialNum
	{
		/// <summary>
		/// Maps a card index given to CardTextureChange onto an index into the clip's
		/// TableMaterial.
		/// </summary>
		public int[] cardNum;
		/// <summary>
		/// Maps a slot index given to MaterialTextureChange onto an index into the clip's
		/// TableMaterial.
		/// </summary>
		public int[] materialNum;		//UVをScrollするマテリアル番号
		/// <summary>
		/// Indexed by the same slot numbers as activeCheck; MaterialSetActive shows or hides these
		/// objects by scaling them.
		/// </summary>
		public GameObject[] materialObj;		//ActiveをsetするGeameObjectの指定
	}

	/* Animation種類 */
	public enum AnimationType{
		/// <summary>
		/// Picks which clip runType refers to; EVEN and ODD both hand over to LOOP when they
		/// finish.
		/// </summary>
		EVEN = 0, 	//偶数アニメ
		ODD,		//奇数アニメ
		LOOP,		//ループアニメ
	}
	//偶数ページ
	[SerializeField]
	private Script_SpriteStudio_Root even_Animaton;

	[SerializeField]
	private AnimationTableMaterialNum even_MaterialNum;

	//奇数ページ
	[SerializeField]
	private Script_SpriteStudio_Root odd_Animaton;

	[SerializeField]
	private AnimationTableMaterialNum odd_MaterialNum;

	//ループ
	[SerializeField]
	private Script_SpriteStudio_Root loop_Animaton;

	[SerializeField]
	private RawImage loop_Card;

	//現在再生しているType
	[SerializeField]
	private AnimationType runType = AnimationType.EVEN;

	//SceneManager
	[SerializeField]
	private ArousalSceneManager_V3 sceneManager;

	//Activeの状態
	[SerializeField]
	private bool[] activeCheck = new bool[7];

	// Use this for initialization
	void Start ()
	{
		// Runs StopAllAnimation once, 0.1 seconds after Start, through Unity's name-based Invoke,
		// so the string must match the method name.
		Invoke("StopAllAnimation", 0.1f);
	}

	/* 全てのアニメーションを停止する */
	public void StopAllAnimation()
	{
		even_Animaton.AnimationStop();
		odd_Animaton.AnimationStop();
		loop_Animaton.AnimationStop();
	}

	/* アニメーションを終了させる */
	public void EndAnimation()
	{
		// Ending EVEN or ODD chains straight into PlayAnimation(LOOP), which changes runType;
		// ending LOOP only hides and stops it.
		switch (runType) {
		case AnimationType.EVEN:
			even_Animaton.transform.parent.gameObject.SetActive (false);
			even_Animaton.AnimationStop ();
			PlayAnimation (AnimationType.LOOP);
			break;
		case AnimationType.ODD:
			odd_Animaton.transform.parent.gameObject.SetActive (false);
			odd_Animaton.AnimationStop ();
			PlayAnimation (AnimationType.LOOP);
			break;
		case AnimationType.LOOP:
			loop_Animaton.transform.parent.gameObject.SetActive (false);
			loop_Animaton.AnimationStop ();
			break;
		default:
			break;
		};
		// This runs after any chained PlayAnimation(LOOP) has disabled the component, so the
		// escape key ends up enabled while the loop clip plays.
		sceneManager.GetComponent<AndroidEscapeKey_V3> ().enabled = true;
	}

	/* アニメーションを再生させる */
	public void PlayAnimation(AnimationType type)
	{
		// Escape handling stays off while a clip plays; EndAnimation or CallBackPlayEnd turn it
		// back on.
		sceneManager.GetComponent<AndroidEscapeKey_V3> ().enabled = false;
		//実行しているタイプを変更
		runType = type;

		//実行するタイプを判別する
		switch (runType) {
		case AnimationType.EVEN:
			//連番再生（再生終了がなくなっているため終了処理を入れる）
			even_Animaton.transform.parent.gameObject.SetActive(true);
			even_Animaton.AnimationPlay();
			even_Animaton.FunctionPlayEnd = CallBackPlayEnd;
			// Applies the stored activeCheck flags 0.2 seconds later, to whichever type runType
			// holds at that moment.
			Invoke ("MaterialSetActive", 0.2f);
			break;
		case AnimationType.ODD:
			odd_Animaton.transform.parent.gameObject.SetActive (true);
			odd_Animaton.AnimationPlay ();
			odd_Animaton.FunctionPlayEnd = CallBackPlayEnd;
			Invoke ("MaterialSetActive", 0.2f);
			break;
		case AnimationType.LOOP:
			loop_Animaton.transform.parent.gameObject.SetActive (true);
			loop_Animaton.AnimationPlay ();
			loop_Animaton.FunctionPlayEnd = CallBackPlayEnd;
			break;
		default:
			break;
		}

	}
	/* アニメーションを変更する */
	public void MaterialTextureChange(AnimationType type, int materialNumber, Texture changeTexture)
	{
		//実行するタイプを判別する
		switch (type) {
		case AnimationType.EVEN:
			//テクスチャの変更
			even_Animaton.TableMaterial [even_MaterialNum.materialNum [materialNumber]].mainTexture = changeTexture;
			break;
		case AnimationType.ODD:
			//テクスチャの変更
			odd_Animaton.TableMaterial [odd_MaterialNum.materialNum [materialNumber]].mainTexture = changeTexture;
			break;
		case AnimationType.LOOP:
			// The loop clip has no material table, so this call changes nothing for LOOP.
			break;
		default:
			break;
		}
	}

	/* アニメーションを変更する */
	public void MaterialActiveChange(AnimationType type,int materialNumber,bool setActive)
	{
		// Stores only the flag, at slot materialNumber, which must be 0 to 6 for the seven-entry
		// array; the type argument is not read, and the flag takes effect at the next
		// MaterialSetActive.
		activeCheck [materialNumber] = setActive;
	}

	private void MaterialSetActive()
	{
		switch (runType) {
		case AnimationType.EVEN:
			// Hides an object by scaling it to zero instead of deactivating it. EVEN reads slots 0
			// to 5 and ODD reads slots 0 to 6, so materialObj needs at least that many entries.
			for (int i = 0; i < 6; i++) {
				even_MaterialNum.materialObj[i].transform.localScale = activeCheck[i] ? Vector3.one : Vector3.zero;
			}
			break;
		case AnimationType.ODD:
			for (int i = 0; i < 7; i++) {
				odd_MaterialNum.materialObj[i].transform.localScale = activeCheck[i] ? Vector3.one : Vector3.zero;
			}
			break;
		case AnimationType.LOOP:
			break;
		default:
			break;
		}
	}

	/* アニメーションを変更する */
	public void CardTextureChange(AnimationType type, int cardNumber, Texture changeTexture)
	{
		//実行するタイプを判別する
		switch (type) {
		case AnimationType.EVEN:
			//テクスチャの変更
			even_Animaton.TableMaterial [even_MaterialNum.cardNum [cardNumber]].mainTexture = changeTexture;
			break;
		case AnimationType.ODD:
			//テクスチャの変更
			odd_Animaton.TableMaterial [odd_MaterialNum.cardNum [cardNumber]].mainTexture = changeTexture;
			break;
		case AnimationType.LOOP:
			// For LOOP, the card texture goes straight onto the RawImage instead of onto a
			// SpriteStudio material.
			loop_Card.texture = changeTexture;
			break;
		default:
			break;
		}
	}

	/* アニメーション再生終了時に実行される */
	public bool CallBackPlayEnd(Script_SpriteStudio_Root ssRoot, GameObject obj)
	{
		//実行するタイプを判別する
		switch (runType) {
		// Same steps as EndAnimation, but reached through the end hook that PlayAnimation
		// registers on each clip.
		case AnimationType.EVEN:
			even_Animaton.transform.parent.gameObject.SetActive(false);
			even_Animaton.AnimationStop ();
			PlayAnimation (AnimationType.LOOP);
			break;
		case AnimationType.ODD:
			odd_Animaton.transform.parent.gameObject.SetActive(false);
			odd_Animaton.AnimationStop ();
			PlayAnimation (AnimationType.LOOP);
			break;
		case AnimationType.LOOP:
			loop_Animaton.transform.parent.gameObject.SetActive(false);
			loop_Animaton.AnimationStop ();
			break;
		default:
			break;
		}
		sceneManager.GetComponent<AndroidEscapeKey_V3> ().enabled = true;
		return true;
	}
}
