/*
 * View model for the external device settings panel; it exposes which device category to show,
 * starting with ExternalDisplay.
 */
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// ExternalDevice設定パネル用のViewModelです。
    /// </summary>
    public class SettingExternalDevicePanelViewModel : ViewModelBase
    {
        /// <summary>
        /// 表示するデバイスカテゴリタイプ
        /// </summary>
        private SettingExternalDeviceEnum _CategoryType;

        /// <summary>
        /// 表示するデバイスカテゴリタイプ
        /// </summary>
        public SettingExternalDeviceEnum CategoryType
        {
            get { return this._CategoryType; }
            set
            {
                SetProperty(ref this._CategoryType, value);
                // A CategoryType notification is raised here in addition to whatever SetProperty
                // raises, so bindings re-read the value on every assignment.
                OnPropertyChanged("CategoryType");
            }
        }

        /// <summary>
        /// 初期処理
        /// </summary>
        public SettingExternalDevicePanelViewModel()
            : base()
        {
            this.CategoryType = SettingExternalDeviceEnum.ExternalDisplay;
        }

        /// <summary>
        /// 表示する設定ページの更新
        /// </summary>
        public void UpdateSelectedSettingView()
        {
            // Re-raises the CategoryType notification without changing the value, so the view
            // refreshes the selected page on demand.
            OnPropertyChanged("CategoryType");
        }
    }
}
