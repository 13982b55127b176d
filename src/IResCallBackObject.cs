/// <summary>
/// 処理と描画を関数で渡すフレーム内オブジェクト
/// </summary>
public class IResCallBackObject : IResWindowObjectBase
{
	public delegate int MainCallBack(IResInput input);
	public delegate void DrawCallBack(IRes.Math.Vector3 scroll);

	MainCallBack m_main;
	DrawCallBack m_draw;

	public IResCallBackObject(MainCallBack main, DrawCallBack draw) {
		m_main = main;
		m_draw = draw;
	}

	public override int touchMain(IResInput input) {
		// A null main callback returns INPUTCONTINUE; a null draw callback draws nothing.
		if (m_main == null) {
			return IResConstant.INPUTCONTINUE;
		}
		return m_main(input);
	}

	public override void draw(IRes.Math.Vector3 pos) {
		if (m_draw != null) {
			m_draw(pos);
		}
	}
}
