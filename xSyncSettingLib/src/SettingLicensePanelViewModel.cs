/*
 * Holds the text and link states shown for the two license keys and the signed-in account, and
 * turns user actions into events. Each setter skips SetProperty when the value is equal. The
 * request methods raise an action event followed by a license-information event, so whoever
 * handles them does the work and then refills these properties.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// アカウントライセンス情報表示設定画面 ViewModel
	/// </summary>
	public class SettingLicensePanelViewModel : ViewModelBase
	{
		#region プロパティ値

		/// <summary>SV権限ライセンスキー</summary>
		private string _SvKey;

		/// <summary>SV権限ライセンスステータス</summary>
		private string _SvStatus;

		/// <summary>SV権限ライセンス有効残り状態</summary>
		private string _SvRemain;

		/// <summary>SV権限ライセンス有効化リンク標示状態</summary>
		private Visibility _SvActivationLinkVisibility;

		/// <summary>GV権限ライセンスキー</summary>
		private string _GvKey;

		/// <summary>GV権限ライセンスステータス</summary>
		private string _GvStatus;

		/// <summary>GV権限ライセンス有効残り状態</summary>
		private string _GvRemain;

		/// <summary>GV権限ライセンス有効化リンク標示状態</summary>
		private Visibility _GvActivationLinkVisibility;

		/// <summary>ユーザー名</summary>
		private string _UserName;

		/// <summary>アカウント状態</summary>
		private string _AccountStatus;

		/// <summary>アカウント残り状態</summary>
		private string _AccountRemain;

		/// <summary>ユーザーログアウトリンク標示状態</summary>
		private Visibility _LogoutLinkVisibility;

		/// <summary>新規ライセンス登録可否</summary>
		private bool _IsAddEnabled;

		#endregion プロパティ値

		#region プロパティ

		/// <summary>SV権限ライセンスキー</summary>
		public string SvKey
		{
			get
			{
				return this._SvKey;
			}
			set
			{
				// Strings compare by value here, so assigning equal text raises no change
				// notification.
				if (this._SvKey != value)
				{
					this.SetProperty(ref this._SvKey, value);
				}
			}
		}

		/// <summary>SV権限ライセンスステータス</summary>
		public string SvStatus
		{
			get
			{
				return this._SvStatus;
			}
			set
			{
				if (this._SvStatus != value)
				{
					this.SetProperty(ref this._SvStatus, value);
				}
			}
		}

		/// <summary>SV権限ライセンス有効残り状態</summary>
		public string SvRemain
		{
			get
			{
				return this._SvRemain;
			}
			set
			{
				if (this._SvRemain != value)
				{
					this.SetProperty(ref this._SvRemain, value);
				}
			}
		}

		/// <summary>SV権限ライセンス有効化リンク標示状態</summary>
		public Visibility SvActivationLinkVisibility
		{
			get
			{
				return this._SvActivationLinkVisibility;
			}
			set
			{
				// The backing field starts at default(Visibility), which is Visible, so the
				// activation link shows until the owner sets another value.
				if (this._SvActivationLinkVisibility != value)
				{
					this.SetProperty(ref this._SvActivationLinkVisibility, value);
				}
			}
		}

		/// <summary>GV権限ライセンスキー</summary>
		public string GvKey
		{
			get
			{
				return this._GvKey;
			}
			set
			{
				if (this._GvKey != value)
				{
					this.SetProperty(ref this._GvKey, value);
				}
			}
		}

		/// <summary>GV権限ライセンスステータス</summary>
		public string GvStatus
		{
			get
			{
				return this._GvStatus;
			}
			set
			{
				if (this._GvStatus != value)
				{
					this.SetProperty(ref this._GvStatus, value);
				}
			}
		}

		/// <summary>GV権限ライセンス有効残り状態</summary>
		public string GvRemain
		{
			get
			{
				return this._GvRemain;
			}
			set
			{
				if (this._GvRemain != value)
				{
					this.SetProperty(ref this._GvRemain, value);
				}
			}
		}

		/// <summary>GV権限ライセンス有効化リンク標示状態</summary>
		public Visibility GvActivationLinkVisibility
		{
			get
			{
				return this._GvActivationLinkVisibility;
			}
			set
			{
				if (this._GvActivationLinkVisibility != value)
				{
					this.SetProperty(ref this._GvActivationLinkVisibility, value);
				}
			}
		}

		/// <summary>ユーザー名</summary>
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if (this._UserName != value)
				{
					this.SetProperty(ref this._UserName, value);
				}
			}
		}

		/// <summary>アカウント状態</summary>
		public string AccountStatus
		{
			get
			{
				return this._AccountStatus;
			}
			set
			{
				if (this._AccountStatus != value)
				{
					this.SetProperty(ref this._AccountStatus, value);
				}
			}
		}

		/// <summary>アカウント残り状態</summary>
		public string AccountRemain
		{
			get
			{
				return this._AccountRemain;
			}
			set
			{
				if (this._AccountRemain != value)
				{
					this.SetProperty(ref this._AccountRemain, value);
				}
			}
		}

		/// <summary>ユーザーログアウトリンク標示状態</summary>
		public Visibility LogoutLinkVisibility
		{
			get
			{
				return this._LogoutLinkVisibility;
			}
			set
			{
				// Like the activation links, the logout link starts Visible because the field
				// defaults to Visible.
				if (this._LogoutLinkVisibility != value)
				{
					this.SetProperty(ref this._LogoutLinkVisibility, value);
				}
			}
		}

		/// <summary>新規ライセンス登録可否</summary>
		public bool IsAddEnabled
		{
			get
			{
				return this._IsAddEnabled;
			}
			set
			{
				// The field starts false, so the add link stays disabled until the owner enables
				// it.
				if (this._IsAddEnabled != value)
				{
					this.SetProperty(ref this._IsAddEnabled, value);
				}
			}
		}

		#endregion プロパティ

		#region イベント

		/// <summary>ライセンス情報要求イベント</summary>
		public event EventHandler IWantLicenseInformation;

		/// <summary>ライセンス有効化要求イベント</summary>
		public event EventHandler IWantActivation;

		/// <summary>ログアウト要求イベント</summary>
		public event EventHandler IWantLogout;

		/// <summary>ライセンス追加要求イベント</summary>
		public event EventHandler IWantAddLicense;

		#endregion イベント

		#region 外部からのイベント起動要求

		/// <summary>ライセンス情報更新要求</summary>
		internal void SetLicenseInfo()
		{
			// Only asks for a refresh; nothing is fetched here, and with no subscriber the
			// properties stay as they are.
			this.IWantLicenseInformation?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>ライセンス有効化要求</summary>
		internal void ActivationRequest()
		{
			// Handlers run synchronously in order: activation finishes before the refresh is
			// requested, so the refresh can see its result; if an activation handler throws, no
			// refresh is raised.
			this.IWantActivation?.Invoke(this, EventArgs.Empty);
			this.IWantLicenseInformation?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>ログアウト要求</summary>
		internal void LogoutRequest()
		{
			// Same order for logout: the logout handler runs, then a refresh is requested.
			this.IWantLogout?.Invoke(this, EventArgs.Empty);
			this.IWantLicenseInformation?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>ライセンス追加要求</summary>
		internal void AddLicenseRequest()
		{
			// Same order for adding a license: the add handler runs, then a refresh is requested.
			this.IWantAddLicense?.Invoke(this, EventArgs.Empty);
			this.IWantLicenseInformation?.Invoke(this, EventArgs.Empty);
		}

		#endregion 外部からのイベント起動要求
	}
}
