/*
 * Holds the ordered list of watched-folder item view models that SettingControlDirectoryWatch
 * edits in place. Clone builds a separate list by cloning each item, so the copies keep their
 * GUIDs but get new IDs, and no SettingChanged subscribers are copied.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Collections.Generic;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class SettingControlDirectoryWatchViewModel:ViewModelBase
    {
        public List<SettingControlDirectoryWatchItemViewModel> WatchItems { get; set; }

        public event EventHandler SettingChanged;

        public SettingControlDirectoryWatchViewModel()
        {
            WatchItems = new List<SettingControlDirectoryWatchItemViewModel>();
        }

        public void OnSettingChanged()
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }

        public void UpdateLanguageResource()
        {
        }

        internal SettingControlDirectoryWatchViewModel Clone()
        {
            var viewModel = new SettingControlDirectoryWatchViewModel();
            foreach (var item in this.WatchItems)
            {
                viewModel.WatchItems.Add(item.Clone());
            }

            return viewModel;
        }
    }

}
