/// <summary>
/// サウンド定義.
/// </summary>
public class SoundManager
{
    /// <summary>Numbers of createSePath for the dialog buttons.</summary>
    public class SeNumber
    {
        public const int SE_ok = 4;
        public const int SE_cancel = 3;
    }
}
