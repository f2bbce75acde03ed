using Dorlaren.xSyncManager.LanguageManagement.Extentions;

namespace Dorlaren.xSyncManager.Settings
{
    internal partial class LanguageEN
    {
        public LanguageEN()
        {
        }
    }
}
