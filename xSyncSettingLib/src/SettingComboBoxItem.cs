using System;


namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Settingウィンドウ用ComboBoxのアイテム
    /// </summary>
    public class SettingComboBoxItem
    {
        /// <summary>
        /// 表示名称
        /// </summary>
        public String DisplayName { get; set; }

        /// <summary>
        /// 設定値
        /// </summary>
        public System.Enum Setting { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="displayName">表示名称</param>
        /// <param name="setting">設定値</param>
        public SettingComboBoxItem(String displayName, System.Enum setting)
        {
            DisplayName = displayName;
            Setting = setting;
        }
    }
}
