/// <summary>
/// IResの共通定数
/// </summary>
public class IResConstant
{
	//入力を後ろのオブジェクトへ渡す
	public const int INPUTCONTINUE = 0;
	//入力をここで止める
	public const int INPUTBREAK = 1;
}
