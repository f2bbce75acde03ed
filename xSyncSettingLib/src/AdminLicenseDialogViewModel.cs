/*
 * Holds the bindable state of the product-key dialog: the key text, the message shown for it,
 * whether activation is enabled, which success text to use, and a numeric check status. Each
 * setter goes through SetProperty with the property's own name.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class AdminLicenseDialogViewModel : ViewModelBase
    {
        private string _ProductKey;
        public string ProductKey
        {
            get
            {
                return _ProductKey;
            }
            set
            {
                SetProperty(ref _ProductKey, value, "ProductKey");
            }
        }

        private string _LicenseError;
        public string LicenseError
        {
            get
            {
                return _LicenseError;
            }
            set
            {
                SetProperty(ref _LicenseError, value, "LicenseError");
            }
        }

        /// <summary>
        /// Starts false, so activation stays off until a complete key passes the check.
        /// </summary>
        private bool _EnableActivate = false;
        public bool EnableActivate
        {
            get
            {
                return _EnableActivate;
            }
            set
            {
                SetProperty(ref _EnableActivate, value, "EnableActivate");
            }
        }

        private bool _IsStartUpRegist = false;
        public bool IsStartUpRegist
        {
            get
            {
                return _IsStartUpRegist;
            }
            set
            {
                SetProperty(ref _IsStartUpRegist, value, "IsStartUpRegist");
            }
        }

        /// <summary>
        /// AdminLicenseDialog sets this to 0 while the key is incomplete, 1 after it passes the
        /// check and 2 after it fails.
        /// </summary>
        private int _LicenseCheckStatus;
        public int LicenseCheckStatus
        {
            get
            {
                return _LicenseCheckStatus;
            }
            set
            {
                SetProperty(ref _LicenseCheckStatus, value, "LicenseCheckStatus");
            }
        }
    }
}
