/*
 * Sets up the result screen header and a home button. Start picks the title texture from
 * ScenarioData_V3.selectedSeriesID: series 1 shows TitleImageList[0] and any other series shows
 * TitleImageList[1], so the list needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//==============================================================
/**
 * リザルトのヘッダー部分管理用スクリプト.
 * 
 * @date    2014/11/06
 */
//------------------------------------------------------
/** 変更履歴
 * 2014/11/06 リリース用に新規作成.
 */
//==============================================================
public class ResultHeaderPanel_V3 : MonoBehaviour {

	//--------------------------------------------------------
	// エディタ設定変数
	//--------------------------------------------------------
	
	/// <summary>
	/// バトルタイトル画像.
	/// </summary>
	[SerializeField]
	private RawImage battleTitleImage;
	
	/// <summary>
	/// バトルタイトル画像一覧.
	/// </summary>
	[SerializeField]
	private List<Texture> TitleImageList = new List<Texture>();

	/// <summary>
	/// 開始処理.
	/// </summary>
	void Start()
	{
		Debug.Log ( ScenarioData_V3.selectedSeriesID.ToString () );
		//表示テクスチャの変更.
		battleTitleImage.texture = ScenarioData_V3.selectedSeriesID == 1 ? TitleImageList [0] : TitleImageList [1];

	}


	//フッターにて行っていた処理を司令塔以外から実行すると、
	//変なバグが出る不具合を解消する処理.
	public void HomeButton()
	{
		// HomeScene_V3 is loaded from the ConnectCanvas_V3 callback, so the connection transition
		// runs before the scene changes.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate(){
			Application.LoadLevel ( "HomeScene_V3" );
		});
	}
	
}
