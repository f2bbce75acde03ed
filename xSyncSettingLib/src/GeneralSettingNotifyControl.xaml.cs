/*
 * Hosts the notification switches. SetViewModel keeps the given
 * GeneralSettingNotifyControlViewModel and makes it the DataContext, which the switches inherit.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// GeneralSettingNotifyControl.xaml の相互作用ロジック
    /// </summary>
    public partial class GeneralSettingNotifyControl : SettingControlBase
    {
        private GeneralSettingNotifyControlViewModel ViewModel;

        public GeneralSettingNotifyControl()
        {
            InitializeComponent();
        }

        public void SetViewModel(GeneralSettingNotifyControlViewModel viewModel)
        {
            ViewModel = viewModel;

            this.DataContext = viewModel;
        }
    }
}
