/*
 * Makes a content panel scroll inside an outer panel under a CustomScrollBar. The content is moved
 * with a TranslateTransform rather than by layout, and the outer panel supplies drag and wheel
 * input. Regist builds one helper per outer panel and keeps it in a static, locked dictionary
 * until UnRegist calls Close. Once the outer panel loads, the two panels' heights set the bar's
 * range. After that, bar scrolls reach the transform through ScrollChanged, while drag and wheel
 * input go through ScrollY, which clamps the offset, then moves both the bar and the transform.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomScrollHelper
    {
        /// <summary>
        /// Written into the Tag of every registered scroll panel, replacing any Tag it held before.
        /// </summary>
        public static readonly string CONTROL_OVER_CSUTOMSCROLL = "USE_CSUTOMSCROLL_PANEL";
        public static readonly int CONTROL_OVER_CSUTOMSCROLL_THRESHOLD = 35;

        private Panel pnlScroll;
        private Panel pnlContent; 
        private CustomScrollBar scrollBar;
        private Point lastMousePoint;

        /// <summary>
        /// Keyed by the outer panel. Each entry keeps its helper, and through it the panels and the
        /// bar, reachable until UnRegist removes it.
        /// </summary>
        private static Dictionary<Panel, CustomScrollHelper> scrollPanelList = new Dictionary<Panel, CustomScrollHelper>();
        /// <summary>
        /// CasaStyle Scroll Panel
        /// </summary>
        /// <param name="scrollPanel">内部にパネルを配置してスクロール対象にする親パネル</param>
        /// <param name="scrollbar">コンテンツの表示部の高さを指定するパネルの幅をスクロールの対象とする</param>
        public static void Regist(Panel scrollPanel, Panel contentPanel, CustomScrollBar scrollbar)
        {
            lock (scrollPanelList)
            {
                // A second Regist for the same panel is ignored, even with a different content
                // panel or bar, so the first pairing stays until UnRegist.
                if (!scrollPanelList.ContainsKey(scrollPanel))
                {
                    CustomScrollHelper newItem = new CustomScrollHelper(scrollPanel, contentPanel, scrollbar);

                    scrollPanelList[scrollPanel] = newItem;
                }
            }
        }

        /// <summary>
        /// casaStyleのスクロールパネルに登録されているイベントなどをクリアする
        /// _Unloadedとかで呼んで破放する
        /// </summary>
        /// <param name="scrollPanel"></param>
        public static void UnRegist(Panel scrollPanel)
        {
            lock (scrollPanelList)
            {
                if (scrollPanelList.ContainsKey(scrollPanel))
                {
                    // Close runs inside the lock and before removal, so no other Regist or
                    // UnRegist can see a half-closed entry. Unknown panels are ignored.
                    scrollPanelList[scrollPanel].Close();

                    scrollPanelList.Remove(scrollPanel);
                }
            }
        }

        /// <summary>
        /// Its Y is kept at minus the bar value, so a value of 150 draws the content 150 units
        /// higher. Being a render transform, it leaves the content's layout size unchanged.
        /// </summary>
        private System.Windows.Media.TranslateTransform scrollContentTranslateTransform = new System.Windows.Media.TranslateTransform();

        protected CustomScrollHelper(Panel scrollPanel, Panel contentPanel, CustomScrollBar scroll)
        {
            pnlScroll = scrollPanel;
            pnlContent = contentPanel;

            scrollBar = scroll;

            InitializeScroll();
        }

        protected void InitializeScroll()
        {
            pnlContent.RenderTransform = scrollContentTranslateTransform;
            pnlScroll.Tag = CONTROL_OVER_CSUTOMSCROLL;

            pnlScroll.Loaded += PnlScroll_Loaded;
            pnlScroll.MouseDown += pnlScroll_MouseDown;
            pnlScroll.MouseMove += pnlScroll_MouseMove;
            pnlScroll.MouseUp += pnlScroll_MouseUp;
            pnlScroll.GotMouseCapture += PnlScroll_GotMouseCapture;
            pnlScroll.LostMouseCapture += pnlScroll_LostMouseCapture;
            pnlScroll.MouseWheel += pnlScroll_MouseWheel;
            
            scrollBar.ScrollChanged += ScrollBar_ScrollChanged;            
        }

        protected void Close()
        {
            pnlScroll.MouseDown -= pnlScroll_MouseDown;
            pnlScroll.MouseMove -= pnlScroll_MouseMove;
            pnlScroll.MouseUp -= pnlScroll_MouseUp;
            pnlScroll.GotMouseCapture -= PnlScroll_GotMouseCapture;
            pnlScroll.LostMouseCapture -= pnlScroll_LostMouseCapture;
            pnlScroll.MouseWheel -= pnlScroll_MouseWheel;

            scrollBar.ScrollChanged -= ScrollBar_ScrollChanged;
            pnlScroll.Loaded -= PnlScroll_Loaded;
            scrollBar.ScrollChanged -= ScrollBar_ScrollChanged;

            // These fields are cleared so a Loaded callback that is still queued sees null (hence
            // the null checks in PnlScroll_Loaded). Any other use of the helper after this point
            // would throw.
            pnlScroll = null;
            pnlContent = null;
            scrollBar = null;
        }

        private void PnlScroll_Loaded(object sender, RoutedEventArgs e)
        {
            // Load時直打ちだとパネルの幅が0になっていることがあるので、
            // Dispatcherに任せる
            pnlScroll?.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (pnlScroll == null) { return; }
                // スクロール表示範囲のサイズ
                double viewSize = pnlScroll.ActualHeight;
                // スクロールコンテンツのサイズ
                var csize = WPFHelper.GetSizeWithMargin(pnlContent);
                // The bar's range is set only here, on Loaded. ScrollY re-measures both heights on
                // every call, so its clamp follows later size changes.
                double contentSize = csize.Height;

                // スクロールバーの設定とかをよしなに行ってくれる
                scrollBar.SetScrollAreaSize(contentSize, viewSize);
            }));
        }

        private void ScrollBar_ScrollChanged(object sender, double e)
        {
            // A bar value of 150 becomes Y = -150.
            scrollContentTranslateTransform.Y = -(e);
        }

        protected void ScrollTop()
        {
            scrollContentTranslateTransform.Y = 0;
            scrollBar.SetScroll(0);
        }

        protected void ScrollY(double moveY)
        {
            // スクロール表示範囲のサイズ
            double viewSize = pnlScroll.ActualHeight;
            // スクロールコンテンツのサイズ
            var contentSize = WPFHelper.GetSizeWithMargin(pnlContent);

            double min = 0;
            double max = contentSize.Height - viewSize;
            // If the content is no taller than the view, there is nothing to scroll, so the input
            // is ignored. With content 1000 and view 400, max is 600.
            if (max <= 0) { return; }

            // moveY arrives as a relative step, and adding the bar's value makes it absolute. From
            // 550, a step of +100 gives 650, which is clamped to 600 below.
            moveY += scrollBar.GetScroll();

            if (moveY < min)
            {
                moveY = min;
            }
            else if (moveY > max)
            {
                moveY = max;
            }

            scrollBar.SetScroll(moveY);
            // SetScroll raises no ScrollChanged, so the transform is set here to match the bar.
            scrollContentTranslateTransform.Y = -moveY;
        }

        private void pnlScroll_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            pnlScroll.CaptureMouse();
            // Marked handled so the press does not bubble on to ancestor panels.
            e.Handled = true;
        }

        private void pnlScroll_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (pnlScroll.IsMouseCaptured)
            {
                Point newMousePoint = e.GetPosition(pnlScroll);
                // 移動量を算出（ドラッグ前の位置とドラッグ後の位置の差を取る）
                double scrollOffsetY = lastMousePoint.Y - newMousePoint.Y;

                ScrollY(scrollOffsetY);
                // Updated on each move, so every step is measured from the previous event rather
                // than from the press point.
                lastMousePoint = newMousePoint;
                e.Handled = true;
            }
        }

        private void pnlScroll_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (pnlScroll.IsMouseCaptured)
            {
                pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        private void PnlScroll_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Capture begins on MouseDown, so the first MouseMove of a drag measures from the
            // press position.
            lastMousePoint = e.GetPosition(pnlScroll);
        }

        private void pnlScroll_LostMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        private void pnlScroll_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // The wheel sign is inverted: Delta +120 scrolls back by 120 and -120 scrolls forward
            // by 120, both clamped by ScrollY.
            ScrollY(-e.Delta);
        }
    }
}
