/*
 * Shows the license panel bound to the AdminLicenseViewModel passed to SetViewModel. The
 * product-key link opens AdminLicenseDialog modally over the containing window, with a new dialog
 * view model whose key is unset.
 */
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// AdminLicenseControl.xaml の相互作用ロジック
    /// </summary>
    public partial class AdminLicenseControl : SettingControlBase
    {
        private AdminLicenseViewModel ViewModel;

        public AdminLicenseControl()
        {
            InitializeComponent();
        }

        public void SetViewModel(AdminLicenseViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        private void lnkInputProduct_Click(object sender, RoutedEventArgs e)
        {
            AdminLicenseDialogViewModel viewModel = new AdminLicenseDialogViewModel();

            AdminLicenseDialog.ShowSettingDialog(Window.GetWindow(this), viewModel);
        }
    }
}
