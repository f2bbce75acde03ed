using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// 設定画面パネルの基底クラス
	/// </summary>
	public class SettingPanelBase : UserControl
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SettingPanelBase()
		{
		}
	}
}
