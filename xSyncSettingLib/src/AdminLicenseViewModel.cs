/*
 * Holds the display strings for the license panel: edition, product key, expiry and session limit.
 * Each one raises change notification through the inherited SetProperty.
 */
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class AdminLicenseViewModel : AdminControlViewModel
    {
        private string _Edition;
        public string Edition
        {
            get
            {
                return _Edition;
            }
            set
            {
                this.SetProperty(ref this._Edition, value, "Edition");
            }
        }

        private string _ProductKey;
        public string ProductKey
        {
            get
            {
                return _ProductKey;
            }
            set
            {
                this.SetProperty(ref this._ProductKey, value, "ProductKey");
            }
        }

        private string _LimitDate;
        public string LimitDate
        {
            get
            {
                return _LimitDate;
            }
            set
            {
                this.SetProperty(ref this._LimitDate, value, "LimitDate");
            }
        }

        private string _MaxConnection;
        /// <summary>
        /// Stored in _MaxConnection but announced as "MaxSession", so bindings must use the
        /// property name.
        /// </summary>
        public string MaxSession
        {
            get
            {
                return _MaxConnection;
            }
            set
            {
                this.SetProperty(ref this._MaxConnection, value, "MaxSession");
            }
        }

        public AdminLicenseViewModel()
        {
            // Hides the inherited default button for this panel.
            DefaultButtonIsVisible = false;
        }

        public void UpdateLanguageResource()
        {
        }
    }
}
