using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定入力項目系のコンポーネントに共通するベースクラス
    /// </summary>
    public class SettingControlBase : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlBase()
        {
        }
    }
}
