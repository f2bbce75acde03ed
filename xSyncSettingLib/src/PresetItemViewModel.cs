/*
 * Holds one settings preset: its file path, display name, preset type and a view model for each of
 * ten settings panels. The constructor fills every panel with a new default view model. Clone
 * copies the three scalar values and replaces each panel with that panel's own Clone result.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class PresetItemViewModel : ViewModelBase
    {

        string _FilePath;
        /// <summary>
        /// Set through SetProperty with the property's name rather than by writing the field
        /// directly, as are ViewName and PresetType.
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                SetProperty(ref _FilePath, value, "FilePath");
            }
        }

        string _ViewName;
        public string ViewName
        {
            get { return _ViewName; }
            set
            {
                SetProperty(ref _ViewName, value, "ViewName");
            }
        }

        PresetType _PresetType;
        public PresetType PresetType
        {
            get { return _PresetType; }
            set
            {
                SetProperty(ref _PresetType, value, "PresetType");
            }
        }

        /// <summary>
        /// The panel view models are plain auto-properties with public setters. Clone relies on
        /// this to assign them in an object initializer.
        /// </summary>
        public SettingControlStandardViewModel SettingControlStandardViewModel { get; set; }

        public SettingControlAccessControlViewModel SettingControlAccessControlViewModel { get; set; }

        public SettingControlImageQualityViewModel SettingControlImageQualityViewModel { get; set; }

        public SettingControlNicknameListViewModel SettingControlNicknameListViewModel { get; set; }

        public SettingControlDataSaveViewModel SettingControlDataSaveViewModel { get; set; }

        public SettingControlStartupViewModel SettingControlStartupViewModel { get; set; }

        public SettingControlDirectoryWatchViewModel SettingControlDirectoryWatchViewModel { get; set; }

        public SettingControlPatrolViewModel SettingControlPatrolViewModel { get; set; }

        public AdminNetworkViewModel SettingControlNetworkViewModel { get; set; }

        public AdminUpdateViewModel SettingControlUpdateViewModel { get; set; }

        /// <summary>
        /// Every panel is created here, so a new preset never has a null panel view model.
        /// </summary>
        public PresetItemViewModel(string filePath, string viewName,PresetType presetType)
        {
            this.FilePath = filePath;
            this.ViewName = viewName;
            this.PresetType = presetType;
            this.SettingControlStandardViewModel = new SettingControlStandardViewModel();
            this.SettingControlAccessControlViewModel = new SettingControlAccessControlViewModel();
            this.SettingControlImageQualityViewModel = new SettingControlImageQualityViewModel();
            this.SettingControlNicknameListViewModel = new SettingControlNicknameListViewModel();
            this.SettingControlDataSaveViewModel = new SettingControlDataSaveViewModel();
            this.SettingControlStartupViewModel = new SettingControlStartupViewModel();
            this.SettingControlDirectoryWatchViewModel = new SettingControlDirectoryWatchViewModel();
            this.SettingControlPatrolViewModel = new SettingControlPatrolViewModel();
            this.SettingControlNetworkViewModel = new AdminNetworkViewModel();
            this.SettingControlUpdateViewModel = new AdminUpdateViewModel();
        }

        /// <summary>
        /// The constructor first builds default panels, and the initializer then replaces all ten
        /// with clones of this instance's panels. The copy therefore holds whatever each panel's
        /// Clone returns, not the defaults. A panel added to this class but left out of the
        /// initializer would silently keep its defaults.
        /// </summary>
        public PresetItemViewModel Clone()
        {
            return new PresetItemViewModel(this.FilePath, this.ViewName, this.PresetType)
            {
                SettingControlStandardViewModel = this.SettingControlStandardViewModel.Clone(),
                SettingControlAccessControlViewModel = this.SettingControlAccessControlViewModel.Clone(),
                SettingControlImageQualityViewModel = this.SettingControlImageQualityViewModel.Clone(),
                SettingControlNicknameListViewModel = this.SettingControlNicknameListViewModel.Clone(),
                SettingControlDataSaveViewModel = this.SettingControlDataSaveViewModel.Clone(),
                SettingControlStartupViewModel = this.SettingControlStartupViewModel.Clone(),
                SettingControlDirectoryWatchViewModel = this.SettingControlDirectoryWatchViewModel.Clone(),
                SettingControlPatrolViewModel = this.SettingControlPatrolViewModel.Clone(),
                SettingControlNetworkViewModel = this.SettingControlNetworkViewModel.Clone(),
                SettingControlUpdateViewModel = this.SettingControlUpdateViewModel.Clone(),
            };
        }
    }
}
