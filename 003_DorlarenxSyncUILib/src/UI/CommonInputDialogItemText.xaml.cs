namespace Dorlaren.xSyncUILib.UI
{
    using QualaTo.xSyncClassroom.Common.Utility;
    using System.Windows;
    using System.Windows.Controls;

    public partial class CommonInputDialogItemText : UserControl
    {
        /// <summary>
        /// Only hosts the txtInputField box; nothing here sets a DataContext or binds the entered
        /// text.
        /// </summary>
        public CommonInputDialogItemText()
        {
            this.InitializeComponent();
        }
    }
}
