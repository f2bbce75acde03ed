/*
 * Holds the status text shown while the installer downloads and installs. Setting
 * DownloadingMassage goes through SetProperty, so bound controls are notified.
 * UpdateLanguageResource raises the same notification again, so bindings re-read the property
 * after a language change.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// インストールダイアログの画面制御を行うViewModelです。
    /// </summary>
    public class AdminInstallDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// ダウンロード中メッセージ
        /// </summary>
        private string _DownloadingMassage;
        public string DownloadingMassage
        {
            get { return this._DownloadingMassage; }
            set { SetProperty(ref this._DownloadingMassage, value, "DownloadingMassage"); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdminInstallDialogViewModel()
        {
            return;
        }

        /// <summary>
        /// 言語リソース更新
        /// </summary>
        public void UpdateLanguageResource()
        {
            this.OnPropertyChanged("DownloadingMassage");
        }
    }
}
