namespace Dorlaren.xSyncManager.Settings
{
    partial class LanguageJP
    {
        public LanguageJP()
        {

        }

    }
}
