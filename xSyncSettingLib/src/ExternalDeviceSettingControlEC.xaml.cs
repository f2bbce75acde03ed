/*
 * Binds the external device switch to an ExternalDeviceSettingControlECViewModel and provides
 * height animations that expand or collapse a panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// ExternalDeviceSettingControlEC.xaml の相互作用ロジック
    /// </summary>
    public partial class ExternalDeviceSettingControlEC : SettingControlBase
    {
        private const double PASSWORD_RANDOM_HEIGHT = 67.0;
        private const double PASSWORD_FIX_HEIGHT = 32;
        private ExternalDeviceSettingControlECViewModel ViewModel;

        public ExternalDeviceSettingControlEC()
        {
            InitializeComponent();

            this.SetControlVisible();
        }


        private void SetControlVisible()
        {
        }

        public void SetViewModel(ExternalDeviceSettingControlECViewModel viewModel)
        {
            ViewModel = viewModel;

            this.DataContext = viewModel;
        }

        /// <summary>
        /// Expands a panel from 0 to height, and does nothing before the control is loaded or when
        /// no storyboard is returned. With FillBehavior.Stop the animated value is dropped when the
        /// storyboard ends, so the Completed handler writes the final height and makes the panel
        /// visible; otherwise the panel would fall back to 0.
        /// </summary>
        private void RadioButtonCheckedAnimation(double height, Panel panel)
        {
            if (!this.IsLoaded) return;

            var storyboard = Dorlaren.xSyncUILib.Animation.RadioButtonAnimation.GetCheckedHeightAnimation(height);
            if (storyboard == null) return;

            panel.Height = 0;

            storyboard.FillBehavior = FillBehavior.Stop;
            storyboard.Completed += (se, ev) =>
                {
                    panel.Height = height;
                    panel.Visibility = Visibility.Visible;
                };

            storyboard.Begin(panel);
        }

        /// <summary>
        /// The reverse of the expand: the panel starts at height and, when the storyboard ends, is
        /// set to 0 and collapsed so it stays closed once the animated value is dropped.
        /// </summary>
        private void RadioButtonUnCheckedAnimation(double height, Panel panel)
        {
            if (!this.IsLoaded) return;

            var storyboard = Dorlaren.xSyncUILib.Animation.RadioButtonAnimation.GetUnCheckedHeightAnimation(0);
            if (storyboard == null) return;

            panel.Height = height;

            storyboard.FillBehavior = FillBehavior.Stop;
            storyboard.Completed += (se, ev) =>
            {
                panel.Height = 0;
                panel.Visibility = Visibility.Collapsed;

            };

            storyboard.Begin(panel);
        }
    }
}
