/*
 * Base menu element whose virtual members by default do nothing or return false or null;
 * MenuObjectManager calls isEnd after each main call to decide when to remove it.
 */
using UnityEngine;
using UnityEngine.UI;
using PrilaLio.GameConnect;

//メニュー要素のベース
public class MenuObject{
	protected bool isInit = false;
	public MenuObject(){
	}

	virtual public bool isGMenu(){
		return false;
	}

	virtual public bool isPushedYouTurn(){
		return false;
	}

	// 該当する要素の開始位置から通信等を開始する
	virtual public NetworkThreadObject[] connectStart( MenuScene manager ){ return null; }

	// 該当する要素の終了位置で通信等を開始する
	virtual public NetworkThreadObject[] connectEnd( MenuScene manager ){ return null; }

	// この要素の終了判定
	virtual public bool isEnd(){ return false; }

	// このクラスの初期化処理
	virtual public void init(){}
	/// <summary>
	/// Runs init only while isInit is false; addObject calls init directly instead.
	/// </summary>
	public void _init()
	{
		if(isInit)return;
		this.init ();
	}

	// 該当するデータの更新処理
	virtual public void main(IResInput input){}

	// 該当するデータの描画処理
	virtual public void draw(){}

	// 終了モード
	virtual public void endPlay(){}

}
