// Stand-in for the ink library's PVC.Ink.Core.BackgroundGuideType (the whiteboard background guide kinds);
// the library itself is not available here. Only the enum that xSyncSettingLib uses.
namespace PVC.Ink.Core
{
    public enum BackgroundGuideType
    {
        Plain,
        Grid,
        Split2,
        Split4,
        Split9,
        Split16,
        Dot,
        HorizontalLine,
        VerticalLine,
        English,
        JapanseGrid,
        Kanji,
        RuleNote,
        JapaneseRule,
        Pyramid,
        Cross,
        Pmi,
    }
}
