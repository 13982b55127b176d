/*
 * Moves the bonus "get" marker across 15 reward slots found by name: bonusItem, bonus_item_2 to
 * bonus_item_14, then EndItem. StartAnimation sets up the icon effects, marks days already passed
 * and copies the final slot's icon. It then runs either a timed lerp advanced from Update or an
 * Animation clip, with the public Anim2 to AnimLast doing the per-slot work in that mode. Reaching
 * a slot shows its first child, and reaching the streak day moves the effects onto that slot. At
 * the end this object is hidden and the home button enabled, with an optional scene reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

public class MoveObjectController_V3 : MonoBehaviour {
	private RawImage image;
	public enum MOVETYPE
	{
		lerp,
		animation
	}
	/// <summary>
	/// In lerp mode the marker is advanced from Update. In animation mode the clip is played and
	/// Update does nothing.
	/// </summary>
	public MOVETYPE	mType;
	public bool	isReloadOnFinished = false;

	[SerializeField] private Transform itemPanel;
	[SerializeField] private LoginBonusSceneManager_V3 loginBonusSceneManager;
	[SerializeField] private GameObject[] iconEffects;
	[SerializeField] private Vector3 effectsOffset = Vector3.zero;

	/// <summary>
	/// SetEffectData overwrites this with the login count modulo 16; slot indices 2 to 15 are
	/// compared against it.
	/// </summary>
	[SerializeField] private	int contiLoginNum = 0;

#region Lerp
	/// <summary>
	/// lerpIndex picks the segment: 1–4 is the top row, 5 and 10 are vertical hops, 6–9 is the
	/// middle row, 11–14 is the bottom row and 15 is the end.
	/// </summary>
	private int lerpIndex = 1;
	private float	lerpStartTime;
	public  float	LERPTIME = 1.0f;
	private float	lerpDiff;
	private float	lerpRate;

	private Vector3 lerpFrom;
	private Vector3 lerpTo;

	private bool isInitEnd = false;
#endregion

#region Animation
	private Animation anim;
	public float	animSpeed = 1.0f;
#endregion

	/// <summary>
	/// Example: a count of 18 gives 2 and a count of 16 gives 0. From 2 upward, the two effect
	/// objects are hidden until their slot is reached and earlier days are marked. At 0 or 1 they
	/// keep their scene state and no slot index ever matches.
	/// </summary>
	private void SetEffectData()
	{
		contiLoginNum = LoginBonusData_V3.continuation_num;
		contiLoginNum %= 16;// 16日以降は0に戻るから、それの対応

		iconEffects = new GameObject[2];
		iconEffects[0] = GameObject.Find ("SS_login_icon_eff");
		iconEffects[1] = GameObject.Find ("SS_login_get");

        if(contiLoginNum > 1)
        {// １日が正しい処理が入っていないので条件追加
            for (int i = 0; i < iconEffects.Length; i++)
            {
                iconEffects[i].SetActive(false);
            }

            SetGetStringActive();
        }
	}

    /// <summary>
    /// Marks bonusItem as day 1, then bonus_item_2 up to contiLoginNum - 1. With 5, the first four
    /// days show icon_get and the current day is left for the animation. GameObject.Find only
    /// returns active objects, so each named slot must be active here.
    /// </summary>
    void SetGetStringActive()
    {
        // itemで1日は処理されてる
        Transform getStr = GameObject.Find("bonusItem").transform.FindChild("ImageView/icon_get");
        getStr.gameObject.SetActive(true);// アクティブ

        for (int i = 2; i < contiLoginNum; i++)
        {
            string objName = "bonus_item_" + i.ToString();
            getStr = GameObject.Find(objName).transform.FindChild("ImageView/icon_get");
            getStr.gameObject.SetActive(true);// アクティブ
        }
    }

	/// <summary>
	/// SetEffectData must run before the movement starts because CheckEffectActive relies on
	/// contiLoginNum and iconEffects. The moving marker takes the texture of EndItem's icon.
	/// </summary>
	public void StartAnimation()
	{
		SetEffectData();

        image = this.transform.FindChild("txt_get_bonus").GetComponent<RawImage>();
		image.texture = GameObject.Find("EndItem").transform.FindChild ("ImageView/IconImage").GetComponent<RawImage>().texture;

		switch(mType)
		{
		case MOVETYPE.lerp:
			LerpStart();
			break;
		case MOVETYPE.animation:
			AnimStart();
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		switch(mType)
		{
		case MOVETYPE.lerp:
			LerpUpdate();
			break;
		}
	}

#region Lerp関連
	private void LerpStart()
	{
        // 0.1秒ほど遅延してスタート
        StartCoroutine(LerpDelay());
	}

    /// <summary>
    /// Slot positions are read after a 0.1 s wait. isInitEnd keeps LerpUpdate idle until then, so
    /// no frame lerps between the default zero vectors.
    /// </summary>
    private IEnumerator LerpDelay()
    {
        yield return new WaitForSeconds(0.1f);
        lerpFrom = GameObject.Find("bonusItem").transform.position;
        lerpTo = GameObject.Find("bonus_item_5").transform.position;

        lerpStartTime = Time.timeSinceLevelLoad;

		Debug.Log("from" + lerpFrom);
		Debug.Log("to" + lerpTo);
		isInitEnd = true;
    }

	/// <summary>
	/// Indices 5 and 10 fall through to the vertical hop.
	/// </summary>
	private void LerpUpdate()
	{
		if(!isInitEnd)
			return;

		if(1 <= lerpIndex && lerpIndex <= 4)
		{
			HorizontalLerp("top");
		}
		else if(6 <= lerpIndex && lerpIndex <= 9)
		{
			HorizontalLerp("middle");
		}
		else if(11 <= lerpIndex)
		{
			HorizontalLerp("bottom");
		}
		else
		{
			VerticalLerp();
		}
	}

	/// <summary>
	/// lerpRate is the time since the segment began divided by LERPTIME. Vector3.Lerp clamps it, so
	/// the marker rests on lerpTo once the rate passes 1.
	/// </summary>
	private void HorizontalLerp(string in_string)
	{
		lerpDiff = Time.timeSinceLevelLoad - lerpStartTime;
		lerpRate = lerpDiff / LERPTIME;

		transform.position =  Vector3.Lerp(lerpFrom, lerpTo, lerpRate);

		CheckLerpIndex(in_string);
	}

	private void VerticalLerp()
	{
		lerpDiff = Time.timeSinceLevelLoad - lerpStartTime;
		lerpRate = lerpDiff / LERPTIME;

		// The factor 4 makes a vertical hop take a quarter of LERPTIME, for example 0.25 s with
		// LERPTIME 1.
		transform.position =  Vector3.Lerp(lerpFrom, lerpTo, lerpRate * 4 );
		
		CheckLerpIndex("verttical");
	}

	/// <summary>
	/// Each row is split into quarters. With LERPTIME 1 on the top row, slot 2 is reached at 0.25
	/// s, slot 3 at 0.5 s, slot 4 at 0.75 s and slot 5 at 1 s. The else-if chain advances at most
	/// one slot per frame, so a long frame is caught up over the next frames. A finished row or hop
	/// starts the next segment, but the bottom row ends at 15 without one.
	/// </summary>
	private void CheckLerpIndex(string in_string)
	{
		if(in_string == "top")
		{
			if(lerpIndex == 1 && lerpRate > 0.25f)
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if(lerpIndex == 2 && lerpRate > 0.5f)
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if(lerpIndex == 3 && lerpRate > 0.75f)
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if(lerpIndex == 4 && lerpRate >= 1.0f)
			{
				lerpIndex++;
				TargetObjActive();
				SetNextLerpTarget();
			}
		}
		else if(in_string == "middle")
		{
			if( lerpIndex == 6 && lerpRate > 0.25f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 7 && lerpRate > 0.5f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 8 && lerpRate > 0.75f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 9 && lerpRate >= 1.0f )
			{
				lerpIndex++;
				TargetObjActive();
				SetNextLerpTarget();
			}
		}
		else if(in_string == "bottom")
		{
			if( lerpIndex == 11 && lerpRate > 0.25f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 12 && lerpRate > 0.5f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 13 && lerpRate > 0.75f )
			{
				lerpIndex++;
				TargetObjActive();
			}
			else if( lerpIndex == 14 && lerpRate >= 1.0f )
			{
				lerpIndex++;
				TargetObjActive();
			}
		}
		else
		{
			if(lerpRate * 4 >= 1.0f)
			{
				lerpIndex++;
				TargetObjActive();
				SetNextLerpTarget();
			}
		}
	}

	/// <summary>
	/// Below 15, bonus_item_N shows its first child. At 15 EndItem does, and the run ends: optional
	/// reload, then this object is hidden, which stops Update, and the home button is enabled.
	/// </summary>
	private void TargetObjActive()
	{
		if(lerpIndex < 15)
		{
			GameObject.Find("bonus_item_" + lerpIndex.ToString()).transform.
				GetChild(0).gameObject.SetActive(true);

			CheckEffectActive(lerpIndex);
		}
		else
		{
			GameObject.Find("EndItem").transform.GetChild(0).gameObject.SetActive(true);

			CheckEffectActive(lerpIndex);

			if(isReloadOnFinished)
			{
				Application.LoadLevel("LoginBonusScene_V3");
			}
	 
			this.gameObject.SetActive(false);
			loginBonusSceneManager.SetHomeButtonActive(true);
		}
	}

	/// <summary>
	/// Restarts the segment clock and chains on from the previous target. After slot 5 it heads to
	/// bonus_item_6, after 6 to bonus_item_10, after 10 to bonus_item_11, and after 11 to EndItem.
	/// </summary>
	private void SetNextLerpTarget()
	{
		lerpStartTime = Time.timeSinceLevelLoad;

		if(lerpIndex == 5)
		{
			lerpFrom = lerpTo;
			lerpTo = GameObject.Find("bonus_item_6").transform.position;
		}
		else if (lerpIndex == 6)
		{
			lerpFrom = lerpTo;
			lerpTo = GameObject.Find("bonus_item_10").transform.position;
		}
		else if (lerpIndex == 10)
		{
			lerpFrom = lerpTo;
			lerpTo = GameObject.Find("bonus_item_11").transform.position;
		}
		else
		{
			lerpFrom = lerpTo;
			lerpTo = GameObject.Find("EndItem").transform.position;
		}
	}
#endregion

#region AnimationClip関連
	/// <summary>
	/// Needs an Animation component with a state named LoginBonusAnimation. animSpeed scales that
	/// state's playback, and Play starts the default clip.
	/// </summary>
	private void AnimStart()
	{
		anim = GetComponent<Animation>();
		anim["LoginBonusAnimation"].speed = animSpeed;
		anim.Play ();
	}

	/// <summary>
	/// Anim2 to Anim14 each do for one fixed slot what TargetObjActive does in lerp mode.
	/// </summary>
	public void Anim2()
	{
		GameObject.Find("bonus_item_2").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(2);
	}
	public void Anim3()
	{
		GameObject.Find("bonus_item_3").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(3);
	}
	public void Anim4()
	{
		GameObject.Find("bonus_item_4").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(4);
	}

	public void Anim5()
	{
		GameObject.Find("bonus_item_5").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(5);
	}

	public void Anim6()
	{
		GameObject.Find("bonus_item_6").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(6);
	}
	public void Anim7()
	{
		GameObject.Find("bonus_item_7").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(7);
	}
	public void Anim8()
	{
		GameObject.Find("bonus_item_8").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(8);
	}
	public void Anim9()
	{
		GameObject.Find("bonus_item_9").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(9);
	}

	public void Anim10()
	{
		GameObject.Find("bonus_item_10").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(10);
	}
	public void Anim11()
	{
		GameObject.Find("bonus_item_11").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(11);
	}
	public void Anim12()
	{
		GameObject.Find("bonus_item_12").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(12);
	}
	public void Anim13()
	{
		GameObject.Find("bonus_item_13").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(13);
	}
	public void Anim14()
	{
		GameObject.Find("bonus_item_14").transform.GetChild(0).gameObject.SetActive(true);
		CheckEffectActive(14);
	}

	/// <summary>
	/// Matches the end branch of TargetObjActive, with 15 as the EndItem index.
	/// </summary>
	public void AnimLast()
	{
		GameObject.Find("EndItem").transform.GetChild(0).gameObject.SetActive(true);

		CheckEffectActive(15);

		if(isReloadOnFinished)
		{
			Application.LoadLevel("LoginBonusScene_V3");
        }

		this.gameObject.SetActive(false);
		loginBonusSceneManager.SetHomeButtonActive(true);
	}
#endregion

	/// <summary>
	/// The offset from bonusItem to the streak slot, or to EndItem for 15, is added to each
	/// effect's current position, so the effects must start at bonusItem.
	/// </summary>
	private void CheckEffectActive(int in_index)
	{
		if(in_index == contiLoginNum)
		{// contiLoginNumのアニメーションが再生されていたら
			for(int i = 0; i < iconEffects.Length; i++)
			{
				if(contiLoginNum < 15)
				{
					effectsOffset =
						GameObject.Find("bonus_item_" + contiLoginNum ).transform.position -
							GameObject.Find("bonusItem").transform.position;
				}
				else
				{
					effectsOffset =
						GameObject.Find("EndItem").transform.position -
							GameObject.Find("bonusItem").transform.position;
				}
				
				iconEffects[i].transform.position += effectsOffset;
				iconEffects[i].SetActive(true);
			}
		}
	}
}
