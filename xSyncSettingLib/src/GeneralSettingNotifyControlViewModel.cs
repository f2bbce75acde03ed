/*
 * Holds five on/off preferences for the notification settings page: task-end confirmation, license
 * expiry, software update, sound effects and project-save messages. All five start enabled. Each
 * setter stores its value through SetProperty and then raises SettingChanged on every assignment,
 * including a repeated one, so a single subscriber can follow edits. The flags share no state and
 * do not affect one another.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class GeneralSettingNotifyControlViewModel : ViewModelBase
    {

        private bool _ConfirmTaskEndNotify = true;


        public bool ConfirmTaskEndNotify
        {
            get { return _ConfirmTaskEndNotify; }
            set
            {
                SetProperty(ref _ConfirmTaskEndNotify, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        private bool _LicenseExpirationDateNotify = true;

        public bool LicenseExpirationDateNotify
        {
            get { return _LicenseExpirationDateNotify; }
            set
            {
                SetProperty(ref _LicenseExpirationDateNotify, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        private bool _SoftwareUpdateNotify = true;

        public bool SoftwareUpdateNotify
        {
            get { return _SoftwareUpdateNotify; }
            set
            {
                SetProperty(ref _SoftwareUpdateNotify, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        private bool _PlaySoundEffect = true;

        public bool PlaySoundEffect
        {
            get { return _PlaySoundEffect; }
            set
            {
                SetProperty(ref _PlaySoundEffect, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        private bool _ProjectSaveMessageNotify = true;

        public bool ProjectSaveMessageNotify
        {
            get { return _ProjectSaveMessageNotify; }
            set
            {
                SetProperty(ref _ProjectSaveMessageNotify, value);
                SettingChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised after any of the five flags is assigned, with this view model as sender and empty
        /// event args.
        /// </summary>
        public event System.EventHandler SettingChanged;

    }
}
