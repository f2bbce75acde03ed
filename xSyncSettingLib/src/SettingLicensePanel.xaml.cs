/*
 * Code-behind of the license page: it creates its view model as DataContext, and its link clicks
 * only forward to that view model's request methods, which raise events for the owner to handle.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// アカウントライセンス情報表示設定画面
	/// </summary>
	public partial class SettingLicensePanel : SettingPanelBase
	{
		#region プロパティ

		/// <summary> 表示モデル </summary>
		public SettingLicensePanelViewModel ViewModel { get; private set; }

		#endregion プロパティ

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SettingLicensePanel()
		{
			this.InitializeComponent();
			this.ViewModel = new SettingLicensePanelViewModel();
			this.DataContext = this.ViewModel;
		}

		#endregion コンストラクタ

		#region 渡されたマウスイベントの不必要な伝播を防ぐ

		/// <summary>
		/// The empty handler gives the XAML MouseDown hookup a target; it does not set Handled.
		/// </summary>
		private void Base_MouseDown(object sender, MouseButtonEventArgs e)
		{
		}

		#endregion 渡されたマウスイベントの不必要な伝播を防ぐ

		#region ライセンス情報取得タスクの起動

		private void Activate_Click(object sender, RoutedEventArgs e)
		{
			// Both activation links come from the same template and share this handler, so the
			// same request is raised whichever row was clicked.
			this.ViewModel?.ActivationRequest();
		}

		private void logout_Click(object sender, RoutedEventArgs e)
		{
			this.ViewModel?.LogoutRequest();
		}

		private void addEdit_Click(object sender, RoutedEventArgs e)
		{
			this.ViewModel?.AddLicenseRequest();
		}

		#endregion ライセンス情報取得タスクの起動
	}
}
