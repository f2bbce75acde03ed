/*
 * Holds the state of the external display settings page: four feature switches that start enabled,
 * and a list of Wivia device entries. Each switch setter stores its value through SetProperty and
 * then raises SettingChanged, so a listener hears about every assignment, including one that
 * repeats the current value. Changes to the Devices list go through no setter, so code that edits
 * the list calls OnSettingChanged itself to raise the same event.
 */
using System;
using System.Collections.Generic;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// ExternalDeviceSettingControlExternalDisplayViewModel
    /// </summary>
    public class ExternalDeviceSettingControlExternalDisplayViewModel : ViewModelBase
    {
        /// <summary>
        /// 設定変更ハンドラ
        /// </summary>
        public event EventHandler SettingChanged = null;

        /// <summary>
        /// Wivia端末IP/Password
        /// </summary>
        public List<WiviaDeviceItemViewModel> Devices { get; set; }

        /// <summary>
        /// タッチパネル使用
        /// </summary>
        private bool _UseTouchPanel = true;

        /// <summary>
        /// タッチパネル使用
        /// </summary>
        public bool UseTouchPanel
        {
            get { return this._UseTouchPanel; }
            set
            {
                SetProperty(ref this._UseTouchPanel, value);
                // SettingChanged is raised whatever SetProperty did, since its result is not
                // checked; assigning true to a switch that is already true still notifies
                // listeners.
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Miracast使用
        /// </summary>
        private bool _UseMiracast = true;

        /// <summary>
        /// Miracast使用
        /// </summary>
        public bool UseMiracast
        {
            get { return this._UseMiracast; }
            set
            {
                SetProperty(ref this._UseMiracast, value);
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Silex使用
        /// </summary>
        private bool _UseSilex = true;

        /// <summary>
        /// Silex使用
        /// </summary>
        public bool UseSilex
        {
            get { return this._UseSilex; }
            set
            {
                SetProperty(ref this._UseSilex, value);
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Furuno使用
        /// </summary>
        private bool _UseFuruno = true;

        /// <summary>
        /// Furuno使用
        /// </summary>
        public bool UseFuruno
        {
            get { return this._UseFuruno; }
            set
            {
                SetProperty(ref this._UseFuruno, value);
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalDeviceSettingControlExternalDisplayViewModel()
            : base()
        {
            // Devices starts as an empty list rather than null, so callers can add entries right
            // away; the setter is public, so the list can still be replaced.
            this.Devices = new List<WiviaDeviceItemViewModel>();
        }

        /// <summary>
        /// 設定変更（Trigger）
        /// </summary>
        public void OnSettingChanged()
        {
            // Raises SettingChanged with no property change, for edits that no setter sees, such
            // as adding or removing Devices entries.
            if (SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }
    }
}
