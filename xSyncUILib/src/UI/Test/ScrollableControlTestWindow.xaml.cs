/*
 * A topmost 640 by 480 test window built from XAML that puts one 100 by 400 light blue rectangle
 * into the ItemArea of its customControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorlaren.xSyncUILib.UI.Test
{
    /// <summary>
    /// ScrollableControlTestWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ScrollableControlTestWindow : Window
    {
        public static readonly bool USE_DEUBG = false;
        public ScrollableControlTestWindow()
        {
            InitializeComponent();
            this.Topmost = true;

            this.Width = 640;
            this.Height = 480;

            Rectangle rt = new Rectangle();
            rt.Fill = Brushes.AliceBlue;
            rt.Width = 100;
            rt.Height = 400;
            // customControl is created by InitializeComponent, so this must come after that call.
            this.customControl.ItemArea.Children.Add(rt);
        }
    }
}
