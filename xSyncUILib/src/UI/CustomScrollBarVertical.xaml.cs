/*
 * Vertical variant of the custom scroll bar: it loads its XAML and sets the base class's
 * isVertical flag to true.
 */
namespace Dorlaren.xSyncUILib.UI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CustomScrollBarVertical : CustomScrollBarBase
    {
        public CustomScrollBarVertical()
        {
            this.InitializeComponent();

            base.isVertical = true;
        }
    }
}
