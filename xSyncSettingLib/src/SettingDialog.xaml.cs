/*
 * Hosts a settings control in a dialog window that can be dragged by its content. For SettingMain
 * and AdminMain, the content's Leave event starts a window drag, and a mouse release or a move
 * with the button up ends it. The CreateSettingDialog factories put the content into ContentRoot
 * and set the owner. They also close the dialog when the content is unloaded and the unload helper
 * check passes.
 */
using System;
using System.Windows;

using Dorlaren.xSyncUILib.UI;
using System.Windows.Controls;


namespace Dorlaren.xSyncSettingLib.UI
{
    public partial class SettingDialog : WindowBase
    {
        protected override void UpdateScale()
        {
        }

        /// <summary>
        /// True from the start of a drag until it ends, so a second Leave cannot restart a drag
        /// that is already running.
        /// </summary>
        private bool isDrag;
        /// <summary>
        /// This overload does not subscribe to Leave, so a dialog that hosts a SettingPanel never
        /// starts a drag this way.
        /// </summary>
        public SettingDialog(SettingPanel settingUI)
        {
            InitializeComponent();
            this.MouseMove += new System.Windows.Input.MouseEventHandler(SettingDialog_MouseMove);
            this.MouseUp += new System.Windows.Input.MouseButtonEventHandler(SettingDialog_MouseUp);
        }

        public SettingDialog(SettingMain settingUI)
        {
            InitializeComponent();
            settingUI.Leave += new EventHandler(settingUI_Leave);
            this.MouseMove += new System.Windows.Input.MouseEventHandler(SettingDialog_MouseMove);
            this.MouseUp += new System.Windows.Input.MouseButtonEventHandler(SettingDialog_MouseUp);
        }

        public SettingDialog(AdminMain settingUI)
        {
            InitializeComponent();
            settingUI.Leave += new EventHandler(settingUI_Leave);
            this.MouseMove += new System.Windows.Input.MouseEventHandler(SettingDialog_MouseMove);
            this.MouseUp += new System.Windows.Input.MouseButtonEventHandler(SettingDialog_MouseUp);
        }

        private void settingUI_Leave(object sender, EventArgs e)
        {
            if (!isDrag)
            {
                isDrag = true;
                // Capturing the mouse keeps MouseMove and MouseUp arriving here while the pointer
                // is outside the window during the drag.
                base.DragMoveInit();
                base.DragMoveStart();
                base.CaptureMouse();
            }
        }

        private void SettingDialog_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isDrag)
            {
                // A move with the left button already up ends the drag the same way MouseUp does.
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    base.DragMoveUpdate();
                }
                else
                {
                    base.DragMoveEnd();
                    base.ReleaseMouseCapture();
                    isDrag = false;
                }
            }
        }

        private void SettingDialog_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isDrag)
            {
                base.DragMoveEnd();
                base.ReleaseMouseCapture();
                isDrag = false;
            }
        }


        public static SettingDialog CreateSettingDialog(Window window, SettingPanel settingUI)
        {
            var dialog = new SettingDialog(settingUI);
            // The dialog closes itself once its content unloads, so removing the content also
            // closes the window.
            settingUI.Unloaded += (s, e) =>
            {
                if(QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(s))
                {
                    dialog.Close();
                }
            };
            dialog.ContentRoot.Children.Add(settingUI);
            dialog.Owner = window;
            return dialog;
        }

        public static SettingDialog CreateSettingDialog(Window window, SettingMain settingUI)
        {
            var dialog = new SettingDialog(settingUI);
            settingUI.Unloaded += (s, e) =>
            {
                if (QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(s))
                {
                    dialog.Close();
                }
            };
            dialog.ContentRoot.Children.Add(settingUI);
            dialog.Owner = window;
            return dialog;
        }

        public static SettingDialog CreateSettingDialog(Window window, AdminMain settingUI)
        {
            var dialog = new SettingDialog(settingUI);
            settingUI.Unloaded += (s,e) =>
            {
                if (QualaTo.xSyncClassroom.Common.Utility.WPFHelper.CheckControlUnloaded(s))
                {
                    dialog.Close();
                }
			};
			dialog.ContentRoot.Children.Add(settingUI);
			dialog.Owner = window;
			return dialog;
		}
	}
}
