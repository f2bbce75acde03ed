/*
 * A test window built from its XAML that stays above other windows and opens at 800 by 600.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI.Test
{
    /// <summary>
    /// ExplorerTestWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ExplorerTestWindow : Window
    {
        public static readonly bool USE_DEUBG = false;
        public ExplorerTestWindow()
        {
            InitializeComponent();
            this.Topmost = true;

            this.Width = 800;
            this.Height = 600;
        }
    }
}
