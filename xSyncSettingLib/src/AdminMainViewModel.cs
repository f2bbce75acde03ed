using System.Windows.Controls;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncSettingLib.Utility;
using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定画面(教員用) のViewModel
    /// </summary>
    public class AdminMainViewModel : ViewModelBase
    {
        /// <summary> 選択中の設定タイプ </summary>
        private AdminViewEnum _SelectedSettingView;
        /// <summary> 初期化ボタン表示制御 </summary>
        private Visibility _DefaultButtonVisibility;
        /// <summary>
        /// Gets or sets 選択中の設定タイプ
        /// </summary>
        public AdminViewEnum SelectedSettingView
        {
            get { return this._SelectedSettingView; }
            set { this.SetProperty(ref this._SelectedSettingView, value); }
        }
        /// <summary>
        /// Gets or sets 初期化ボタン表示制御
        /// </summary>
        public Visibility DefaultButtonVisibility
        {
            get { return this._DefaultButtonVisibility; }
            set { this.SetProperty(ref this._DefaultButtonVisibility, value); }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdminMainViewModel()
        {
        }
        /// <summary>
        /// 「選択中の設定タイプ」プロパティ更新通知
        /// </summary>
        public void UpdateSelectedSettingView()
        {
            this.OnPropertyChanged("SelectedSettingView");
        }
    }
}
