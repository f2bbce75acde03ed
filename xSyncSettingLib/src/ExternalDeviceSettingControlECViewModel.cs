/*
 * Exposes one bound boolean, LaunchApp, which starts out true; every change to it goes through
 * OnSettingChanged, which raises SettingChanged so an owning settings screen can tell that the
 * user edited a value.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class ExternalDeviceSettingControlECViewModel : ViewModelBase
    {

        public bool LaunchApp
        {
            get { return this._LaunchApp; }
            set
            {
                this.SetProperty(ref this._LaunchApp, value, "LaunchApp");
                this.OnSettingChanged();
            }
        }
        private bool _LaunchApp = true;        
        
        public ExternalDeviceSettingControlECViewModel()
        {
            return;
        }
       
        /// <summary>
        /// Public, so code outside this class can also signal an edit; it does nothing when no
        /// handler is attached.
        /// </summary>
        public void OnSettingChanged()
        {
            if (this.SettingChanged != null)
            {
                this.SettingChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SettingChanged;

    }
}
