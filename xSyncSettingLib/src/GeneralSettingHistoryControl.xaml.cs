/*
 * Settings page for the operation-log history; it shows data only after SetViewModel supplies its
 * view model.
 */
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    public partial class GeneralSettingHistoryControl : SettingControlBase
    {

        GeneralSettingHistoryControlViewModel ViewModel { get; set; }

        public GeneralSettingHistoryControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings resolve against DataContext, and the typed property only keeps a reference.
        /// </summary>
        public void SetViewModel(GeneralSettingHistoryControlViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

    }
}
