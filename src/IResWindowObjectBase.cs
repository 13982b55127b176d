/// <summary>
/// IResWindowFrameの中に置くオブジェクトの基本クラス。
/// main/touchMain は IResConstant.INPUTBREAK を返すと後ろのオブジェクトへ入力を渡さない
/// </summary>
public class IResWindowObjectBase
{
	public string m_name = string.Empty;
	//表示・処理するか
	public bool isDraw = true;
	//所属しているフレーム
	public IResWindowFrame m_fream = null;
	//優先度（大きいものから処理する）
	public int m_priority = 0;

	public virtual int getPriority() {
		return m_priority;
	}

	public virtual int main() {
		return IResConstant.INPUTCONTINUE;
	}

	/// <summary>
	/// フレーム内の座標に直された入力を受ける
	/// </summary>
	public virtual int touchMain(IResInput input) {
		return IResConstant.INPUTCONTINUE;
	}

	/// <summary>
	/// 描画。posはフレーム内容の描画開始位置
	/// </summary>
	public virtual void draw(IRes.Math.Vector3 pos) {
	}
}
