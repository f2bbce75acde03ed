/*
 * Code-behind that only loads its XAML layout; it adds no behavior of its own.
 */
namespace Dorlaren.xSyncUILib.UI
{
    using QualaTo.xSyncClassroom.Common.Utility;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// CommonInputDialogComboItem.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonInputDialogItemCombo : UserControl
    {
        public CommonInputDialogItemCombo()
        {
            this.InitializeComponent();
        }
    }
}
