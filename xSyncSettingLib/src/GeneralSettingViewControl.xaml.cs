/*
 * Hosts the switches that choose which quick-access toolbar buttons are shown; SetViewModel keeps
 * the given GeneralSettingViewControlViewModel and sets it as DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// GeneralSettingViewControl.xaml の相互作用ロジック
    /// </summary>
    public partial class GeneralSettingViewControl : SettingControlBase
    {
        private GeneralSettingViewControlViewModel ViewModel;
        public GeneralSettingViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示設定モデルビューのセット
        /// </summary>
        /// <param name="viewModel"></param>
        public void SetViewModel(GeneralSettingViewControlViewModel viewModel)
        {
            // Because the switches inherit DataContext, passing another view model later moves
            // every switch to it at once.
            ViewModel = viewModel;

            this.DataContext = viewModel;
        }
    }
}
