/*
 * Holds one watched folder's path, display name, ID, GUID and selection flag as bindable
 * properties, and every setter goes through SetProperty. Only ChangeViewName raises
 * SettingChanged; assigning the properties directly does not.
 */
using Dorlaren.xSyncUILib.UI;
using System;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class SettingControlDirectoryWatchItemViewModel:ViewModelBase
    {
        public event EventHandler SettingChanged;

        public void OnSettingChanged()
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }

        private string _Path;
        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                base.SetProperty(ref this._Path, value, "Path");
            }
        }

        private string _ViewName;
        public string ViewName
        {
            get
            {
                return _ViewName;
            }
            set
            {
                base.SetProperty(ref this._ViewName, value, "ViewName");
            }
        }

        private string _ID;
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                base.SetProperty(ref this._ID, value, "ID");
            }
        }

        private string _GUID;
        public string GUID
        {
            get
            {
                return _GUID;
            }
            set
            {
                base.SetProperty(ref this._GUID, value, "GUID");
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                base.SetProperty(ref this._IsSelected, value, "IsSelected");
            }
        }

        public SettingControlDirectoryWatchItemViewModel()
        {
        }

        /// <summary>
        /// The rename dialog calls this. The name is stored first, so SettingChanged handlers
        /// already read the new value.
        /// </summary>
        public void ChangeViewName(string viewName)
        {
            ViewName = viewName;
            OnSettingChanged();
        }

        /// <summary>
        /// Copies Path, ViewName and GUID but requests a fresh ID, so a copy shares the source's
        /// GUID yet has its own ID. IsSelected and the SettingChanged subscribers are not carried
        /// over.
        /// </summary>
        internal SettingControlDirectoryWatchItemViewModel Clone()
        {
            return new SettingControlDirectoryWatchItemViewModel()
            {
                Path = this.Path,
                ViewName = this.ViewName,
                ID = SettingControlDirectoryWatch.CreateID(),
                GUID = this.GUID
            };
        }
    }
}
