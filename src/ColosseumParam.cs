/// <summary>
/// Turns a numeric level into a class title and into a 1-based position within that title's band of
/// levels. The two static methods use the same band boundaries, checked in the same ascending
/// order, so a caller can show both the title and the step inside it for the same level. Any change
/// to a boundary has to be made in both methods, or they will disagree about which band a level
/// belongs to.
/// </summary>
internal class ColosseumParam
{
    public ColosseumParam()
    { }

    /// <summary>
    /// Returns the title of the first band whose range holds the level. Example: 50 falls in 43–62
    /// and gets that band's title.
    /// </summary>
    public static string getClassName(int level)
    {
        // Bands are tested from lowest to highest and the first match returns. Because of that,
        // 7462 is caught by the 6663–7462 band, so the last branch in practice handles only 7463
        // and above.
        if (level == 1) return "民間人";
        else if (level == 2) return "学徒兵";
        else if (level == 3) return "志願兵";
        else if (level >= 4 && level <= 5) return "傭兵";
        else if (level >= 6 && level <= 8) return "三等兵";
        else if (level >= 9 && level <= 12) return "二等兵";
        else if (level >= 13 && level <= 17) return "一等兵";
        else if (level >= 18 && level <= 27) return "上等兵";
        else if (level >= 28 && level <= 42) return "砲撃兵";
        else if (level >= 43 && level <= 62) return "兵長";
        else if (level >= 63 && level <= 87) return "伍長";
        else if (level >= 88 && level <= 117) return "軍曹";
        else if (level >= 118 && level <= 152) return "曹長";
        else if (level >= 153 && level <= 192) return "准尉";
        else if (level >= 193 && level <= 242) return "少尉";
        else if (level >= 243 && level <= 302) return "上級少尉";
        else if (level >= 303 && level <= 372) return "中尉";
        else if (level >= 373 && level <= 462) return "大尉";
        else if (level >= 463 && level <= 562) return "上級大尉";
        else if (level >= 563 && level <= 662) return "特尉";
        else if (level >= 663 && level <= 812) return "男爵";
        else if (level >= 813 && level <= 962) return "子爵";
        else if (level >= 963 && level <= 1162) return "伯爵";
        else if (level >= 1163 && level <= 1362) return "少佐";
        else if (level >= 1363 && level <= 1612) return "中佐";
        else if (level >= 1613 && level <= 1862) return "大佐";
        else if (level >= 1863 && level <= 2162) return "特佐";
        else if (level >= 2163 && level <= 2462) return "侯爵";
        else if (level >= 2463 && level <= 2812) return "公爵";
        else if (level >= 2813 && level <= 3162) return "准将";
        else if (level >= 3163 && level <= 3562) return "少将";
        else if (level >= 3563 && level <= 3962) return "中将";
        else if (level >= 3963 && level <= 4412) return "大将";
        else if (level >= 4413 && level <= 4862) return "大公";
        else if (level >= 4863 && level <= 5362) return "元帥";
        else if (level >= 5363 && level <= 5962) return "大元帥";
        else if (level >= 5963 && level <= 6662) return "王";
        else if (level >= 6663 && level <= 7462) return "皇帝";
        else if (level >= 7462) return "神";
        
        // Only levels of zero or below reach this line, because every positive level matches some
        // band.
        return "---";
    }

    /// <summary>
    /// Returns the level's offset inside its band, counted from 1, by subtracting one less than the
    /// band's first level. Example: 50 is in 43–62, so 50 − 42 = 8.
    /// </summary>
    public static int getClassLevel(int level)
    {

        // Single-level bands always yield 1. Results run from 1 up to the band's width, so 62
        // gives 20 and 7462 gives 800. The open-ended last band starts again at 1 for 7463.
        if (level == 1) return level;
        else if (level == 2) return level - 1;
        else if (level == 3) return level - 2;
        else if (level >= 4 && level <= 5) return level - 3;
        else if (level >= 6 && level <= 8) return level - 5;
        else if (level >= 9 && level <= 12) return level - 8;
        else if (level >= 13 && level <= 17) return level - 12;
        else if (level >= 18 && level <= 27) return level - 17;
        else if (level >= 28 && level <= 42) return level - 27;
        else if (level >= 43 && level <= 62) return level - 42;
        else if (level >= 63 && level <= 87) return level - 62;
        else if (level >= 88 && level <= 117) return level - 87;
        else if (level >= 118 && level <= 152) return level - 117;
        else if (level >= 153 && level <= 192) return level - 152;
        else if (level >= 193 && level <= 242) return level - 192;
        else if (level >= 243 && level <= 302) return level - 242;
        else if (level >= 303 && level <= 372) return level - 302;
        else if (level >= 373 && level <= 462) return level - 372;
        else if (level >= 463 && level <= 562) return level - 462;
        else if (level >= 563 && level <= 662) return level - 562;
        else if (level >= 663 && level <= 812) return level - 662;
        else if (level >= 813 && level <= 962) return level - 812;
        else if (level >= 963 && level <= 1162) return level - 962;
        else if (level >= 1163 && level <= 1362) return level - 1162;
        else if (level >= 1363 && level <= 1612) return level - 1362;
        else if (level >= 1613 && level <= 1862) return level - 1612;
        else if (level >= 1863 && level <= 2162) return level - 1862;
        else if (level >= 2163 && level <= 2462) return level - 2162;
        else if (level >= 2463 && level <= 2812) return level - 2462;
        else if (level >= 2813 && level <= 3162) return level - 2812;
        else if (level >= 3163 && level <= 3562) return level - 3162;
        else if (level >= 3563 && level <= 3962) return level - 3562;
        else if (level >= 3963 && level <= 4412) return level - 3962;
        else if (level >= 4413 && level <= 4862) return level - 4412;
        else if (level >= 4863 && level <= 5362) return level - 4862;
        else if (level >= 5363 && level <= 5962) return level - 5362;
        else if (level >= 5963 && level <= 6662) return level - 5962;
        else if (level >= 6663 && level <= 7462) return level - 6662;
        else if (level >= 7462) return level - 7462;

        // Levels of zero or below fall through every branch and get 0, which matches the
        // placeholder title that getClassName returns for them.
        return 0;
    }
}
