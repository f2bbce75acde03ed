/*
 * Modal dialog that shows release notes in a text block inside a custom scrolled panel. The
 * constructor loads the notes for the current language and falls back to "en-us" when UpdateCtrl
 * reports none. Scrolling avoids a ScrollViewer: the content panel carries a TranslateTransform
 * whose Y is the negative scroll offset. The custom scrollBar, mouse drag, wheel and single-touch
 * drag all go through ScrollY or ScrollChanged, which keep the bar offset and the transform in
 * step. After the first load, a dispatched callback passes the content and visible heights to the
 * scroll bar.
 */
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using dorlaren.CBS.xSyncStandard.Util.Update;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// UpdateDetailDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class UpdateDetailDialog : DialogWindowBase
    {
        /// <summary>
        /// Makes the Loaded work run once per load cycle; it is reset in Unloaded only when
        /// WPFHelper.CheckControlUnloaded accepts the sender.
        /// </summary>
        private bool _internalLoaded;

        /// <summary>
        /// Last mouse position inside pnlScroll; each move scrolls by the difference from it.
        /// </summary>
        private Point lastMousePoint;
        private bool isScrollDrag;

        private Point lastTouchPoint;
        /// <summary>
        /// Id of the one touch device that currently drives scrolling; other touches are ignored
        /// until it lifts.
        /// </summary>
        private int scrollTouchId;
        private bool isScrollTouchDrag;

        protected override void UpdateScale()
        {
        }

        public UpdateDetailDialog()
        {
            this.InitializeComponent();
            // InitializeScroll assigns a RenderTransform to pnlSettingContent, so it must follow
            // InitializeComponent.
            this.InitializeScroll();

            // 画面構成読み込みと、リリースノート生成準備ができていることが前提
            string localCultureName = System.IO.Path.GetFileNameWithoutExtension(SettingUIStatus.CurrentLanguage);

            // The culture name is the file name of CurrentLanguage without its extension; for
            // example, a value ending in "fr-fr.xaml" gives "fr-fr".
            if (UpdateCtrl.IsReleaseNoteExsist(localCultureName)) 
            {
                this.releaseNote.Text = UpdateCtrl.GetReleaseNote(localCultureName);
            }
            else 
            {
                this.releaseNote.Text = UpdateCtrl.GetReleaseNote("en-us");
            }

            // Loaded sizes the scroll range, and Unloaded re-arms that step for the next load.
            this.Loaded += UpdateDetailDialog_Loaded;
            this.Unloaded += UpdateDetailDialog_Unloaded;

            // スクロール領域は移動ドラッグできないように除外
            this.AddExclusionControlDrag(this.pnlScroll);
            // テキストブロックも除外
            this.AddExclusionControlDrag(this.releaseNote);
        }

        /// <summary>
        /// Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UpdateDetailDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._internalLoaded)
            {
                // 既に読み込み済み
                return;
            }
            this._internalLoaded = true;

            // レンダリング終了タイミングで発生する
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // スクロール量更新
                double showAreaHeight = this.pnlScroll.ActualHeight;
                double sourceHeight = this.pnlSettingContent.ActualHeight;
                // The heights are read in the queued callback, after layout, so ActualHeight
                // reflects the loaded note text. The content height is passed first, then the
                // visible height.
                this.scrollBar.SetScrollAreaSize(sourceHeight, showAreaHeight);
            }));
        }

        /// <summary>
        /// Unloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateDetailDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            // 写り変わる時にのみ発動するようにチェック
            if (!WPFHelper.CheckControlUnloaded(sender)) 
            {
                return;
            }

            // A later Loaded will measure the heights again.
            this._internalLoaded = false;
        }

        /// <summary>
        /// Rendering
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Blocks the caller until this window is closed or hidden.
        /// </summary>
        public static void ShowDialog(Window window)
        {
            var dialog = new UpdateDetailDialog() { Owner = window };
            dialog.ShowDialog();
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        #region スクロール関連

        private System.Windows.Media.TranslateTransform scrollBarTranslateTransform = new TranslateTransform();
        private System.Windows.Media.TranslateTransform scrollContentTranslateTransform = new TranslateTransform();

        /// <summary>
        /// スクロール初期化
        /// </summary>
        protected void InitializeScroll()
        {
            this.scrollBarTranslateTransform = new TranslateTransform();
            this.scrollContentTranslateTransform = new TranslateTransform();
            // The content moves through its RenderTransform, which leaves layout alone, so
            // ActualHeight stays the full content height that ScrollY and DrawScroll rely on.
            this.pnlSettingContent.RenderTransform = this.scrollContentTranslateTransform;
            this.scrollBar.ScrollChanged += ScrollBar_ScrollChanged;
        }

        private void ScrollBar_ScrollChanged(object sender, double e)
        {
            // The bar reports a positive offset; for example, 120 moves the content up by 120.
            this.scrollContentTranslateTransform.Y = -e;
        }

        /// <summary>
        /// スクロールを一番上にします
        /// </summary>
        protected void ScrollTop()
        {
            // The content transform and the bar offset are both reset, so they stay consistent.
            this.scrollContentTranslateTransform.Y = 0;
            this.scrollBar.SetScroll(0);
        }

        /// <summary>
        /// スクロール量を指定して移動
        /// </summary>
        /// <param name="moveY">指定移動量</param>
        protected void ScrollY(double moveY)
        {
            // The delta is added to the bar's current offset and clamped to [0, content −
            // visible]. For example, with content 800 and visible 300 the maximum is 500, so an
            // offset of 480 moved by +50 is clamped to 500.
            double showAreaHeight = this.pnlScroll.ActualHeight;
            double sourceHeight = this.pnlSettingContent.ActualHeight;

            // スクロールの最小値
            double minY = 0;
            // スクロールの最大値
            double maxY = sourceHeight - showAreaHeight;

            // 領域外なら終了
            if ((maxY - minY) <= 0)
            {
                // Content that fits in the visible area is never moved.
                return;
            }

            moveY = moveY + this.scrollBar.GetScroll();

            if (moveY < minY)
            {
                moveY = minY;
            }
            else if (maxY < moveY)
            {
                moveY = maxY;
            }

            this.scrollBar.SetScroll(moveY);
            this.scrollContentTranslateTransform.Y = -moveY;
        }

        /// <summary>
        /// スクロールの描画
        /// </summary>
        protected void DrawScroll()
        {
            double showAreaHeight = this.pnlScroll.ActualHeight;
            double sourceHeight = this.pnlSettingContent.ActualHeight;

            if (sourceHeight <= showAreaHeight)
            {
                // 問答無用で描かない
                return;
            }

            // 移動量
            double move = sourceHeight - showAreaHeight;
            // バーの長さ
            double barLen = (showAreaHeight / sourceHeight) * showAreaHeight;

            // 現在移動量をスクロールバー移動量に変換
            // マイナスにしているのは、通常補正系は+-を反転せないかんから
            double currentView = -(this.scrollContentTranslateTransform.Y / move) * (showAreaHeight - barLen);

            this.scrollBarTranslateTransform.Y = currentView;
        }

        //----------
        // ドラッグスクロール
        //----------
        private void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the mouse keeps the drag working when the pointer leaves the panel, and
            // Handled stops the press from bubbling further.
            this.pnlScroll.CaptureMouse();
            this.lastMousePoint = e.GetPosition(this.pnlScroll);
            this.isScrollDrag = true;
            e.Handled = true;
        }

        private void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
        {
            this.pnlScroll.CaptureMouse();
            this.lastMousePoint = e.GetPosition(this.pnlScroll);
            this.isScrollDrag = true;
        }

        private void pnlScroll_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isScrollDrag)
            {
                Point nowPos = e.GetPosition(this.pnlScroll);
                // Dragging upward gives a positive delta; for example, last Y 200 and now 170
                // gives +30, which reveals later text.
                double moveY = this.lastMousePoint.Y - nowPos.Y;

                this.ScrollY(moveY);

                // Storing the new point makes each move apply only the change since the previous
                // event.
                this.lastMousePoint = nowPos;

                e.Handled = true;
            }
        }

        private void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isScrollDrag)
            {
                // isScrollDrag is cleared in LostMouseCapture, which also fires if something else
                // takes capture.
                this.pnlScroll.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
        {
            isScrollDrag = false;
        }

        private void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel notch reports a Delta of 120 when rolled away from the user, and the
            // negation turns that into scrolling 120 toward the top.
            this.ScrollY(-e.Delta);
        }

        //----------
        // タッチスクロール
        //----------
        private void pnlScroll_TouchDown(object sender, TouchEventArgs e)
        {
            // Only the first finger starts a drag; further touches are ignored while it is down.
            if (!this.isScrollTouchDrag)
            {
                this.pnlScroll.CaptureTouch(e.TouchDevice);
                this.scrollTouchId = e.TouchDevice.Id;
                this.lastTouchPoint = e.TouchDevice.GetTouchPoint(this.pnlScroll).Position;
                this.isScrollTouchDrag = true;
                e.Handled = true;
            }
        }

        private void pnlScroll_TouchMove(object sender, TouchEventArgs e)
        {
            if (this.isScrollTouchDrag)
            {
                // Moves from any touch other than the captured one are ignored.
                if (this.scrollTouchId == e.TouchDevice.Id)
                {
                    Point nowPos = e.TouchDevice.GetTouchPoint(this.pnlScroll).Position;
                    double moveY = this.lastTouchPoint.Y - nowPos.Y;

                    this.ScrollY(moveY);

                    this.lastTouchPoint = nowPos;

                    e.Handled = true;
                }
            }
        }

        private void pnlScroll_TouchUp(object sender, TouchEventArgs e)
        {
            if (this.isScrollTouchDrag)
            {
                if (this.scrollTouchId == e.TouchDevice.Id)
                {
                    // Releasing capture and clearing the flag lets the next touch start a new
                    // drag.
                    this.pnlScroll.ReleaseTouchCapture(e.TouchDevice);
                    this.isScrollTouchDrag = false;
                    e.Handled = true;
                }
            }
        }

        #endregion
    }
}
