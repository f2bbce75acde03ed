/*
 * Frames the settings screen: a title bar with an icon or back button and a close button, above a
 * content area that holds one page at a time. The top page is created lazily, and its category
 * clicks call ShowCategoryPanel. That method picks one of the page properties and a title resource
 * key for the chosen category. Back returns to the top page, close detaches this control from its
 * parent panel, and CheckSystemStatus from the top page is re-raised with this control as sender.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// 設定画面の大枠となる処理クラスです。
	/// トップパネルと各設定分類のパネルを切り替えて表示する。
	/// </summary>
	public partial class SettingPanel : SettingPanelBase
	{
		#region プロパティ

		/// <summary>
		/// トップパネル
		/// </summary>
		public SettingTopPanel TopPanel { get; set; }

		/// <summary>
		/// 一般設定パネル
		/// </summary>
		public SettingGeneralPanel GeneralPanel { get; set; }

		/// <summary>
		/// タブレット機能設定画面
		/// </summary>
		public SettingMain TabletLearningPanel { get; set; }

		/// <summary>
		/// 外部機器設定パネル
		/// </summary>
		public SettingExternalDevicePanel ExternalDevicePanel { get; set; }

		/// <summary>
		/// システム設定画面
		/// </summary>
		public SettingAdminSettingPanel AdminSettingPanel { get; set; }

		/// <summary>
		/// アカウントライセンス情報確認画面
		/// </summary>
		public SettingLicensePanel LicensePanel { get; set; }

        /// <summary>
        /// タブレット学習ビューの表示可否
        /// </summary>
        private bool _IsTabletStudyEnable = false;
        #endregion

        #region イベント

        /// <summary>
        /// システム状態取得用の要求を行う。
        /// </summary>
        public event EventHandler CheckSystemStatus;

		#endregion

		#region メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="IsTabletStudyEnable">タブレット学習ビュー表示可否</param>
		public SettingPanel(bool IsTabletStudyEnable)
		{
			this.InitializeComponent();
            // Stored before ShowTopPanel, because the top page reads it when it is first created.
            this._IsTabletStudyEnable = IsTabletStudyEnable;

			//トップメニューの表示
			this.ShowTopPanel();
		}

		#region イベント

		/// <summary>
		/// 戻るボタン押下時に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		void btnBack_Click(object sender, RoutedEventArgs e)
		{
			// 戻るボタン押下時はTopパネルを表示する。
			this.ShowTopPanel();
		}

		/// <summary>
		/// 閉じるボタン押下時に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		void btnClose_Click(object sender, RoutedEventArgs e)
		{
			//設定画面を破棄(閉じる)する
			this.Hide();
		}

		#endregion イベント


		/// <summary>
		/// トップパネル表示
		/// </summary>
		public void ShowTopPanel()
		{
			// Clearing first keeps exactly one page in the content area.
			this.ContentPanel.Children.Clear();

			// The top page is created and subscribed only once, so handlers are never attached
			// twice; the tablet flag is applied only at that moment.
			if (this.TopPanel == null)
			{
				this.TopPanel = new SettingTopPanel();
				this.TopPanel.Click += TopPanel_Click;
				this.TopPanel.CheckSystemStatus += TopPanel_CheckSystemStatus;
				//タブレット学習の使用可否を設定する
				this.TopPanel.SetTabletLearningEnable(this._IsTabletStudyEnable);
			}

			this.txtTitle.Text = WPFHelper.FindStringResource("str_Setting_Title");     //Settingタイトル表示
			this.ContentPanel.Children.Add(this.TopPanel);
			// On the top page the icon takes the back button's place.
			this.ShowBackButton(false);
		}

		/// <summary>
		/// サブコントロールのシステム情報取得要求を伝播させる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void TopPanel_CheckSystemStatus(object sender, EventArgs e)
		{
			// Re-raised with this control as sender, so listeners need not know about the top
			// page.
			this.CheckSystemStatus?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// SettingPanel.TopPanelのClickイベント発生時に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void TopPanel_Click(object sender, SettingCategoryEnum e)
		{
			this.ShowCategoryPanel(e);

		}

		/// <summary>
		/// 設定分類毎のパネルの表示
		/// </summary>
		/// <param name="category">表示する設定分類(種別)</param>
		public void ShowCategoryPanel(SettingCategoryEnum category)
		{
			this.ContentPanel.Children.Clear();

			// No category page is created here; each case hands over whatever instance the
			// property currently holds.
			SettingPanelBase panel = null;
			string titleKey = null;
			switch (category)
			{
				case SettingCategoryEnum.Common:
					panel = this.GeneralPanel;
					titleKey = "str_Setting_Common_Title";
					break;
				case SettingCategoryEnum.TabletLearning:
					panel = this.TabletLearningPanel;
					titleKey = "str_Setting_TabletLearning_Title";
					break;
				case SettingCategoryEnum.ExternalDevice:
					panel = this.ExternalDevicePanel;
					titleKey = "str_Setting_ExternalDevice_Title";
					break;
				case SettingCategoryEnum.AdminSetting:
					panel = this.AdminSettingPanel;
					titleKey = "str_Setting_AdminSetting";
					break;
				case SettingCategoryEnum.License:
					// For the license page a refresh request is raised before the page is added,
					// so subscribers can fill its view model first; without a page or view model
					// nothing is raised.
					this.LicensePanel?.ViewModel?.SetLicenseInfo();
					panel = this.LicensePanel;
					titleKey = "str_Setting_License_Title";

					break;
				default:
					break;
			}

			this.txtTitle.Text = WPFHelper.FindStringResource(titleKey);
			this.ContentPanel.Children.Add(panel);


			this.ShowBackButton(true);
		}

		/// <summary>
		/// 戻るボタンの表示
		/// </summary>
		/// <param name="isShow">表示する、しないを指定する値が渡される。</param>
		public void ShowBackButton(bool isShow)
		{
			// The back button and icon share one cell, so exactly one of them is visible.
			if (isShow)
			{
				this.btnBack.Visibility = Visibility.Visible;
				this.imgIcon.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.btnBack.Visibility = Visibility.Collapsed;
				this.imgIcon.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// 設定画面を非表示に変更
		/// </summary>
		public void Hide()
		{
			// Only detaches this control from its parent; the page instances it holds are kept and
			// reused if it is shown again.
			if (this.Parent != null)
			{
				//親ウィンドウから本クラスを削除する
				(this.Parent as Panel).Children.Remove(this);
			}
		}

		#endregion
	}
}
