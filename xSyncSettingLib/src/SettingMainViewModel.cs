/*
 * Holds the state a settings screen binds to: the selected settings view, whether the preset
 * rename and delete links are enabled, the reset button's visibility, and two checkbox states for
 * that button's menu. Each setter stores into its backing field through the base class's
 * SetProperty. UpdateSelectedSettingView lets a caller re-announce the selected view without
 * assigning it.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
#endregion Using
namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定画面 のViewModel
    /// </summary>
    public class SettingMainViewModel : ViewModelBase
    {
        /// <summary> 選択中の設定タイプ </summary>
        private SettingViewEnum _SelectedSettingView;
        /// <summary> プリセット名編集リンクのEnableフラグ </summary>
        private bool _PresetRenameEnabled;
        /// <summary> プリセット削除リンクのEnableフラグ </summary>
        private bool _PresetDeleteEnabled;
        /// <summary> 初期化ボタンVisibility </summary>
        private Visibility _DefaultButtonVisibility;
        /// <summary> [初期化ボタン] アップデート通知のチェックボタン </summary>
        private bool _MenuUpdateNotification;
        /// <summary> [初期化ボタン] スタートアップのチェックボタン </summary>
        private bool _MenuStartUp;

        /// <summary>
        /// 選択中の設定タイプ
        /// </summary>
        public SettingViewEnum SelectedSettingView
        {
            get { return this._SelectedSettingView; }
            // Writing the field directly instead would skip SetProperty and whatever notification
            // the base class raises there.
            set { this.SetProperty(ref this._SelectedSettingView, value); }
        }
        /// <summary>
        /// プリセット名編集リンクのEnableフラグ
        /// </summary>
        public bool PresetRenameEnabled
        {
            get { return this._PresetRenameEnabled; }
            set { this.SetProperty(ref this._PresetRenameEnabled, value); }
        }
        /// <summary>
        /// プリセット削除リンクのEnableフラグ
        /// </summary>
        public bool PresetDeleteEnabled
        {
            get { return this._PresetDeleteEnabled; }
            set { this.SetProperty(ref this._PresetDeleteEnabled, value); }
        }
        /// <summary>
        /// 初期化ボタンVisibility
        /// </summary>
        public Visibility DefaultButtonVisibility
        {
            // No constructor sets this field, so it starts at the enum's zero value,
            // Visibility.Visible, and the button shows until a caller changes it.
            get { return this._DefaultButtonVisibility; }
            set { this.SetProperty(ref this._DefaultButtonVisibility, value); }
        }
        /// <summary>
        /// [初期化ボタン] アップデート通知のチェックボタン
        /// </summary>
        public bool MenuUpdateNotification
        {
            // Both menu flags start false until a caller sets them.
            get { return this._MenuUpdateNotification; }
            set { this.SetProperty(ref this._MenuUpdateNotification, value); }
        }

        /// <summary>
        /// [初期化ボタン] スタートアップのチェックボタン
        /// </summary>
        public bool MenuStartUp
        {
            get { return this._MenuStartUp; }
            set { this.SetProperty(ref this._MenuStartUp, value); }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingMainViewModel()
        {
        }

        /// <summary>
        /// 「選択中の設定タイプ」プロパティ更新通知
        /// </summary>
        public void UpdateSelectedSettingView()
        {
            // Raises the notification even though the value did not change, so bindings can
            // re-read it. The compiler does not check this string, so it must be changed by hand
            // if the property is ever renamed.
            this.OnPropertyChanged("SelectedSettingView");
        }

    }
}
