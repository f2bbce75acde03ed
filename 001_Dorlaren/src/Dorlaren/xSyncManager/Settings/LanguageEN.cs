namespace Dorlaren.xSyncManager.Settings
{
    internal partial class LanguageEN
    {
        public LanguageEN()
        {
        }

        // Placeholder until the built-in table is written: an empty model.
        public static QualaTo.xSyncClassroom.Common.Utility.LanguageModel GetDefualt()
        {
            return new QualaTo.xSyncClassroom.Common.Utility.LanguageModel();
        }
    }
}
