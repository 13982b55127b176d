/*
 * Holds the V3 scene names as string constants in the Constants namespace; each value matches its
 * field name exactly.
 */
namespace Constants
{
    /// <summary>
    /// V3のシーン名
    /// </summary>
    public static class SceneName
    {
        public const string ListScene_V3 = "ListScene_V3";
        public const string StepUpScene_V3 = "StepUpScene_V3";
        public const string AreaSelectScene_V3 = "AreaSelectScene_V3";
        public const string QuestSelectScene_V3 = "QuestSelectScene_V3";
        public const string QuestInformationScene_V3 = "QuestInformationScene_V3";
    }
}
