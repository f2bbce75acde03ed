/*
 * View model for one Wivia device entry, holding its IP address, password, a display prefix for
 * the password and a selection flag. Plain property setters only raise property notifications
 * through SetProperty, while ChangeIPAddress and ChangePassword also raise SettingChanged. Edits
 * that should mark the settings as changed therefore go through those two methods.
 */
using System;
using System.Windows;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// WiviaDeviceItemViewModel
    /// </summary>
    public class WiviaDeviceItemViewModel : ViewModelBase
    {
        /// <summary>
        /// IPアドレス
        /// </summary>
        private string _IPAddress;
        private string _Password;
        /// <summary>
        /// Label text shown before the password; it comes from application resources, not from the
        /// device.
        /// </summary>
        private string _PasswordPrefix;
        private bool _IsSelected;

        /// <summary>
        /// 設定変更ハンドラ
        /// </summary>
        public event EventHandler SettingChanged = null;

        /// <summary>
        /// 設定変更（Trigger）
        /// </summary>
        public void OnSettingChanged()
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// IPアドレス
        /// </summary>
        public string IPAddress
        {
            get { return this._IPAddress; }
            set { SetProperty(ref this._IPAddress, value); }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return this._Password; }
            set { SetProperty(ref this._Password, value); }
        }

        /// <summary>
        /// パスワード接頭子
        /// </summary>
        public string PasswordPrefix
        {
            get { return this._PasswordPrefix; }
            set { SetProperty(ref this._PasswordPrefix, value); }
        }

        /// <summary>
        /// 選択
        /// </summary>
        public bool IsSelected
        {
            get { return this._IsSelected; }
            set { SetProperty(ref this._IsSelected, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WiviaDeviceItemViewModel()
        {
            // Reads a resource through Application.Current, so an instance needs a running WPF
            // Application; a missing key leaves PasswordPrefix null.
            this.PasswordPrefix = System.Windows.Application.Current.Resources["str_SettingDialog_ExternalDeviceSetting_Wivia_Password"] as string;
        }

        /// <summary>
        /// 編集メソッド（IPアドレス）
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        public void ChangeIPAddress(string ipAddress)
        {
            this.IPAddress = ipAddress;
            OnSettingChanged();
        }

        /// <summary>
        /// 編集メソッド（パスワード）
        /// </summary>
        /// <param name="password">パスワード</param>
        public void ChangePassword(string password)
        {
            this.Password = password;
            OnSettingChanged();
        }

        internal WiviaDeviceItemViewModel Clone()
        {
            // The copy carries over the IP address and password only: IsSelected starts false,
            // SettingChanged has no subscribers, and the constructor reads PasswordPrefix again
            // from resources.
            return new WiviaDeviceItemViewModel() { IPAddress = this.IPAddress, Password = this.Password };
        }
    }
}
