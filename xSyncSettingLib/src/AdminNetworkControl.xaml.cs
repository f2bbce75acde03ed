/*
 * Code-behind for a settings panel that binds to an AdminNetworkViewModel passed in through
 * SetViewModel, and resets that model's ports to their defaults when the default button is
 * clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// AdminNetworkControl.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminNetworkControl : SettingControlBase
    {
        private AdminNetworkViewModel ViewModel;

        public AdminNetworkControl()
        {
            InitializeComponent();
        }

        #region Component Event

        /// <summary>
        /// This must be called before the default button does anything, and the same instance
        /// becomes the binding data context.
        /// </summary>
        public void SetViewModel(AdminNetworkViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        #endregion Component Event

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SetDefault();
            }
        }
    }
}
