/// <summary>
/// Indexes of TutorialTextDataBase.createTutorialText's table that the tutorial screens show.
/// </summary>
public class TutorialTextTable
{
    public const int no22 = 22;
    public const int no23 = 23;
    public const int no24 = 24;
    public const int no25 = 25;
    public const int no26 = 26;
    public const int no27 = 27;
    public const int no28 = 28;
    public const int no29 = 29;
    public const int no30 = 30;
}
