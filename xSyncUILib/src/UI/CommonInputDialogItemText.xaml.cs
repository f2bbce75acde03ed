namespace Dorlaren.xSyncUILib.UI
{
    using QualaTo.xSyncClassroom.Common.Utility;
    using System.Windows;
    using System.Windows.Controls;

    public partial class CommonInputDialogItemText : UserControl
    {
        /// <summary>
        /// Only hosts the txtInputField box; its XAML binds the box to the item data's Text,
        /// PlaceHolder and MaxLength, and CommonInputDialogItemTextData sets the DataContext.
        /// </summary>
        public CommonInputDialogItemText()
        {
            this.InitializeComponent();
        }
    }
}
