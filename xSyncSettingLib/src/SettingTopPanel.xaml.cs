/*
 * The top-level menu of settings categories. Each button raises Click with its SettingCategoryEnum
 * value; the admin button does so only after the password dialog returns true. CheckSystemStatus
 * is raised on Loaded so a subscriber can refresh state, for example by calling
 * SetTabletLearningEnable.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingTopPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingTopPanel : UserControl
    {
        public event EventHandler<SettingCategoryEnum> Click;

        public event EventHandler CheckSystemStatus;

        public SettingTopPanel()
        {
            InitializeComponent();
            if(CheckSystemStatus != null)
            {
                CheckSystemStatus(this, EventArgs.Empty);
            }
        }

        #region Event procedure

        private void btnCommon_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, SettingCategoryEnum.Common);
            }
        }

        private void btnTabletLearning_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, SettingCategoryEnum.TabletLearning);
            }
        }

        private void btnExternalDevice_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, SettingCategoryEnum.ExternalDevice);
            }
        }

        private void btnAdminSetting_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new AdminPasswordDialog();
            dlg.Owner = Window.GetWindow(this);
            // If the password dialog returns anything but true, no Click is raised.
            if (dlg.ShowDialog() == true)
            {
                if (Click != null)
                {
                    Click(this, SettingCategoryEnum.AdminSetting);
                }
            }
        }

        private void btnLicense_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, SettingCategoryEnum.License);
            }
        }

        #endregion

        private void Base_Loaded(object sender, RoutedEventArgs e)
        {
            // Raised on every Loaded, so a panel that is loaded again asks for the status again.
            if (CheckSystemStatus != null)
            {
                CheckSystemStatus(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disables and collapses the button together, so false removes the tablet-learning button
        /// from the layout rather than only greying it out.
        /// </summary>
        public void SetTabletLearningEnable(bool value)
        {
            btnTabletLearning.IsEnabled = value;
            if(value==true)
            {
                btnTabletLearning.Visibility = Visibility.Visible;
            }
            else
            {
                btnTabletLearning.Visibility = Visibility.Collapsed;
            }
            
        }
    }
}
