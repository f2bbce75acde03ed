/*
 * Holds the startup settings: the lock, patrol and show-name switches, and the presentation and
 * download permissions. The switches use SettingSwitchEnum and the permissions use
 * SettingAllowEnum. SetViewModel keeps a typed reference and makes the view model the DataContext
 * for the XAML bindings. Each property stores through SetProperty, and Clone copies the five
 * values into a new view model; because all of them are enums, the copy shares nothing with the
 * original.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定入力項目：スタートアップ
    /// </summary>
    public partial class SettingControlStartup : SettingControlBase
    {
        /// <summary> 基底クラスにあるViewModelメンバの上書き（型固有にフィールド参照するため。） </summary>
        private SettingControlStartupViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlStartup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ViewModelのセット
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(SettingControlStartupViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

    }

    /// <summary>
    /// 設定入力項目：スタートアップ のViewModel
    /// </summary>
    public class SettingControlStartupViewModel : ViewModelBase
    {
        /// <summary> 選択したロック中 </summary>
        private SettingSwitchEnum _SelectedLockSetting;
        /// <summary> 選択した一斉配布中 </summary>
        private SettingSwitchEnum _SelectedPatrolSetting;
        /// <summary> 選択したツールの起動可否 プレゼテーション機能の許可設定 </summary>
        private SettingAllowEnum _SelectedPresentationSetting;
        /// <summary> 選択したツールの起動可否 教材ダウンロードの許可設定 </summary>
        private SettingAllowEnum _SelectedDownloadSetting;
        /// <summary> 選択した氏名表示 </summary>
        private SettingSwitchEnum _SelectedShowNameStting;
        /// <summary>
        /// 選択中のロック中
        /// </summary>
        public SettingSwitchEnum SelectedLockSetting
        {
            // Neither the fields nor the constructor set a value, so each enum starts at its
            // type's default until it is assigned.
            get { return this._SelectedLockSetting; }
            set { this.SetProperty(ref this._SelectedLockSetting, value); }
        }
        /// <summary>
        /// 選択中の一斉配布中
        /// </summary>
        public SettingSwitchEnum SelectedPatrolSetting
        {
            get { return this._SelectedPatrolSetting; }
            set { this.SetProperty(ref this._SelectedPatrolSetting, value); }
        }
        /// <summary>
        /// 選択中のツールの起動可否 プレゼテーション機能の許可設定
        /// </summary>
        public SettingAllowEnum SelectedPresentationSetting
        {
            // The permission settings use SettingAllowEnum, unlike the on/off settings around
            // them, which use SettingSwitchEnum.
            get { return this._SelectedPresentationSetting; }
            set { this.SetProperty(ref this._SelectedPresentationSetting, value); }
        }
        /// <summary>
        /// 選択中のツールの起動可否 教材ダウンロードの許可設定
        /// </summary>
        public SettingAllowEnum SelectedDownloadSetting
        {
            get { return this._SelectedDownloadSetting; }
            set { this.SetProperty(ref this._SelectedDownloadSetting, value); }
        }
        /// <summary>
        /// 選択中の氏名表示
        /// </summary>
        public SettingSwitchEnum SelectedShowNameStting
        {
            // The property keeps the spelling SelectedShowNameStting, and anything that refers to
            // it by name, such as a binding path, must use that exact spelling.
            get { return this._SelectedShowNameStting; }
            set { this.SetProperty(ref this._SelectedShowNameStting, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlStartupViewModel()
        {
        }

        /// <summary>
        /// 言語切替処理
        /// </summary>
        public void UpdateLanguageResource()
        {
        }

        /// <summary>
        /// オブジェクトのひな型を生成（ディープコピー）
        /// </summary>
        /// <returns>生成したオブジェクト</returns>
        internal SettingControlStartupViewModel Clone()
        {
            // Clone lists each setting explicitly. A setting added to this class must be added
            // here too, or copies will carry its default value.
            return new SettingControlStartupViewModel
            {
                SelectedLockSetting = this.SelectedLockSetting,
                SelectedPatrolSetting = this.SelectedPatrolSetting,
                SelectedPresentationSetting = this.SelectedPresentationSetting,
                SelectedDownloadSetting = this.SelectedDownloadSetting,
                SelectedShowNameStting = this.SelectedShowNameStting,
            };
        }
    }
}
