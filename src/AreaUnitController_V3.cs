/*
 * Moves this object horizontally from one screen edge to the opposite edge at a random height,
 * then starts a new pass when it arrives. An object whose name contains "_L" starts at x = 13 and
 * moves to x = -13, and any other starts at -13 and moves to 13. A random value between 0.01 and
 * 0.02 pulls the start z toward the camera and sets the iTween speed. Start and the iTween
 * completion callback both call Init, so the object loops forever.
 */
using UnityEngine;

public class AreaUnitController_V3 : MonoBehaviour {

	private const float maxPosX = 13.0f;	//移動時の消失座標
	private const float maxPosY = 3.1f;		//生成ランダム座標でY軸移動が可能な最大値
	private const float maxMoveSpeed = 3.5f;	//移動スピードの最大値	
	private const float minMoveSpeed = 1.0f;	//移動スピードの最小値
	private int direction = 0;		//画像の向きを左：0	右：非０で管理

	private float maxScale = 0.02f;	//生成時にかかるscaleの最大値
	private float minScale = 0.01f;	//生成時にかかるscaleの最小値

	void Start () {
		Init ();
	}

	public void Init() {

		float	movingScale	 = getRandomScale();
		// Direction 0 starts at +maxPosX, and getRandomPosition picks the sign from it.
		direction		 = (this.gameObject.name.IndexOf ("_L") != -1) ? 0 : 1;
		Vector3 initPosition = getRandomPosition (direction);
		// The random scale is subtracted from z only; the transform's scale is never changed here.
		this.transform.localPosition = new Vector3 (initPosition.x, initPosition.y, initPosition.z - movingScale);
		
		float endPositionX = initPosition.x * -1; 

		startMove (endPositionX, movingScale);
	}
	
	//スポーン位置を生成
	private Vector3 getRandomPosition(int direction) {
		float posX	 = (direction == 0) ? maxPosX : -maxPosX;
		float posY	 = Random.Range (-maxPosY, maxPosY);
		return new Vector3 (posX, posY, 0);
	}

	//スポーン時のscaleを生成
	private float getRandomScale() {
		return Random.Range (minScale, maxScale);
	}

	//移動開始
	private void startMove(float endPositionX, float scale) {

		float moveSpeed = getSpeed (scale);
		iTween.MoveTo (this.gameObject, iTween.Hash (
			"x"			, endPositionX,
			"speed"		, moveSpeed,
			"isLocal"	, true,
			"oncomplete", "moveOnComplete"
		));
	}

	//scaleに合わせたスピードを設定
	private float getSpeed(float scale) {
		//最小スピードを設定
		float speed = Random.Range (minMoveSpeed, maxMoveSpeed);
		// Small values use a fixed speed. For example, 0.015 gives 1.0, while 0.018 gives a random
		// value from 1.0 to 3.5 plus 0.18.
		if (scale <= 0.017) return 1.0f;
		speed += scale * 10;
		return speed;
	}

	void moveOnComplete() {
		//移動終了時に再利用
		Init ();
	}

}
