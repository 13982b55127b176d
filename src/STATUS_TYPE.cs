/// <summary>
/// v3_task_data.type: 1 開発、2 ジャンク(フィラー量産)
/// </summary>
public enum STATUS_TYPE
{
    STATUS_TYPE_DEVELOP = 1,
    STATUS_TYPE_JUNK = 2,
}
