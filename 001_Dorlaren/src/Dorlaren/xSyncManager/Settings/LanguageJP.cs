namespace Dorlaren.xSyncManager.Settings
{
    partial class LanguageJP
    {
        public LanguageJP()
        {

        }

        // Placeholder until the built-in table is written: an empty model.
        public static QualaTo.xSyncClassroom.Common.Utility.LanguageModel GetDefualt()
        {
            return new QualaTo.xSyncClassroom.Common.Utility.LanguageModel();
        }

    }
}
