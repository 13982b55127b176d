using UnityEngine;

/// <summary>
/// シーンに置いて毎フレームIResの描画をするオブジェクトの基本クラス。
/// IResSceneManagerがそのフレームの描画を始めた後（LateUpdate）にupdate()を呼ぶ
/// </summary>
public class IResObjectBase : MonoBehaviour
{
	public virtual void update() {
	}

	void LateUpdate() {
		update();
	}
}
