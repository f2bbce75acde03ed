/*
 * Builds a modal input dialog from a CommonInputDialogViewModel. When the view model is assigned,
 * each item creates its own control, which is stacked in itemsPanel. Each item's PropertyChanged
 * is hooked so that edits to Text make the view model re-run OnInputValied. OK goes through only
 * while btnOk is enabled, whether it comes from the button or from Return on the last item, and
 * Cancel or close always sets the result to false. The static ShowDialog builds the dialog, owns
 * it to the active window, shows it modally and turns a null result into false.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CommonInputDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonInputDialog : DialogWindowBase
    {
        /// <summary>
        /// Defaults to 20; changing it re-runs OnItemMarginChanged on the rows already built.
        /// </summary>
        public static readonly DependencyProperty ItemMarginProperty
            = DependencyProperty.Register("ItemMargin", typeof(double), typeof(CommonInputDialog)
            ,new PropertyMetadata(20.0,OnItemMarginChanged));

        /// <summary>
        /// 間のマージン
        /// </summary>
        public double ItemMargin
        {
            get { return (double)this.GetValue(ItemMarginProperty); }
            set { this.SetValue(ItemMarginProperty, value); }
        }

        /// <summary>
        /// Applies the new value as the top margin of each child from index 1 on. Index 0 is
        /// skipped, so when ItemMargin changes the first row keeps the margin it already had, for
        /// example 20 from creation.
        /// </summary>
        private static void OnItemMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommonInputDialog input = d as CommonInputDialog;

            for (int i = 0; i < input.itemsPanel.Children.Count; i++)
            {
                if (i == 0) continue;

                (input.itemsPanel.Children[i] as FrameworkElement).Margin = new Thickness(0, (double)e.NewValue, 0, 0);
            }
        }

        #region Constractor
        public CommonInputDialog()
        {
            InitializeComponent();

            this.Activated += this.Dialog_Activated;
            this.DataContextChanged += this.Dialog_DataContextChanged;
            this.KeyDown += this.CommonInputDialog_KeyDown;
        }

        #endregion

        protected override void UpdateScale()
        {
        }

        #region Event
        /// <summary>
        /// Rows are built only here, so the view model has to be assigned as DataContext, as
        /// ShowDialog does before showing. Any other DataContext type adds nothing.
        /// </summary>
        private void Dialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CommonInputDialogViewModel model = e.NewValue as CommonInputDialogViewModel;
            if (model != null)
            {
                foreach (var item in model.Items)
                {
                    item.PropertyChanged += ItemData_PropertyChanged;

                    FrameworkElement control = item.CreateControl();
                    control.Margin = new Thickness(0, ItemMargin, 0, 0);

                    itemsPanel.Children.Add(control);
                }

                // Validates once with the initial values, before any PropertyChanged has fired.
                model.OnInputValied();
            }
        }

        private void Dialog_Activated(object sender, EventArgs e)
        {
            this.ResetKeyboardFocus();
        }

        private void ItemData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CommonInputDialogItemTextData itemData = sender as CommonInputDialogItemTextData;

            string name = CSharpHelper.GetName(() => itemData.Text);

            // Only a change of the property whose name matches Text re-runs validation; other
            // property changes are ignored.
            if (name == e.PropertyName)
            {
                (this.DataContext as CommonInputDialogViewModel)?.OnInputValied();
            }
        }
        #endregion

        #region OkCancel
        private void OnOk()
        {
            // Also guards the Return-key path: while btnOk is disabled, OK is ignored and
            // DialogResult stays unset.
            if (!this.btnOk.IsEnabled)
            {
                return;
            }

            this.DialogResult = true;

            this.HideProc();
        }

        private void OnCancel()
        {
            this.DialogResult = false;

            this.HideProc();

        }
        #endregion

        #region control event
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.OnOk();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancel();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancel();
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();

            this.ResetKeyboardFocus();
        }

        private void ResetKeyboardFocus()
        {
            // If no text box has focus, focus moves to the first focusable element. If that is a
            // text box it also gets keyboard focus; otherwise nothing more happens.
            TextBoxBase focusedTextBox = FocusManager.GetFocusedElement(this) as TextBoxBase;
            if (focusedTextBox == null)
            {
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }

            focusedTextBox = FocusManager.GetFocusedElement(this) as TextBoxBase;
            if (focusedTextBox != null)
            {
                Keyboard.Focus(focusedTextBox);
            }
        }

        private void CommonInputDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return on the text item that is last in itemsPanel confirms. Anywhere else focus
                // moves to the next element, including an empty panel or a focus outside any item,
                // where IndexOf finds no match. On the last item with OK disabled, OnOk does
                // nothing and focus stays put.
                var focusedItemText = WPFHelper.FindLogicalParent<CommonInputDialogItemText>(FocusManager.GetFocusedElement(this) as TextBoxBase);

                if (itemsPanel.Children.Count > 0)
                {
                    if (itemsPanel.Children.IndexOf(focusedItemText) == (itemsPanel.Children.Count - 1))
                    {
                        this.OnOk();
                        return;
                    }
                }

                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        #endregion

        #region DialogShow
        public static bool ShowDialog(CommonInputDialogViewModel viewModel)
        {
            Window activeWindow = WPFHelper.GetActivWindow();

            CommonInputDialog input = new CommonInputDialog();
            input.DataContext = viewModel;
            input.Owner = activeWindow;
            if (activeWindow != null)
            {
                input.Topmost = activeWindow.Topmost;
            }
            input.ShowDialog();

            // A null DialogResult, as when the window closes without OK or Cancel, counts as
            // false.
            bool ret = input.DialogResult.HasValue ? input.DialogResult.GetValueOrDefault() : false;

            input = null;

            return ret;
        }
        #endregion
    }
}
