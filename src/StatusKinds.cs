/// <summary>
/// ListIconData_V3.Status の値。Normal(1)以外は売却・編成できない。
/// </summary>
public static class StatusKinds
{
    public const int Normal = 1;
    public const int KeepForQuest = 2;          // クエスト用に確保中
    public const int StorageBase = 3;           // 拠点に保管中
    public const int PresentIndicated = 5;      // プレゼント中(指定あり)
    public const int PresentNoIndicated = 6;    // プレゼント中(指定なし)
}
