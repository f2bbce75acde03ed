/*
 * Detects when a button is held down. A press, by mouse or touch, starts a DispatcherTimer, and a
 * release or a leave stops it. If the timer fires first, Detected is raised once. When
 * DisableOnDetect is set, the button is then disabled. Its IsEnabled binding is stashed in
 * bindingBackup so that the next release or leave can put it back. Preview events are used for
 * presses, so timing starts before the button itself handles the press.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.Behaviors
{
    /// <summary>
    /// ボタンの長押しを検知する機能を提供します。
    /// </summary>
    public class ButtonHoldBehavior : Behavior<ButtonBase>
    {
        /// <summary>
        /// Created once in the constructor and reused for every press; its Tick handler stays
        /// attached for the life of the behavior.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// IsEnabled binding saved at detection time. Assigning IsEnabled a local value replaces a
        /// binding, so this is the only way to re-apply it. It stays null when nothing is pending
        /// or when the button had no binding.
        /// </summary>
        private BindingExpression bindingBackup;

        /// <summary>
        /// 長押しの検知間隔
        /// </summary>
        public TimeSpan TimeSpan { get; set; }

        /// <summary>
        /// 長押しを検知したときに発生します。
        /// </summary>
        public event EventHandler<EventArgs> Detected;

        /// <summary>
        /// Detectd後のボタン入力を無効にするかどうかを取得または設定します
        /// </summary>
        public bool DisableOnDetect { get; set; }

        /// <summary>
        /// <see cref="ButtonHoldBehavior"/>クラスのインスタンスを初期化します。
        /// </summary>
        public ButtonHoldBehavior()
        {
            this.timer = new DispatcherTimer();
            this.timer.Tick += timer_Tick;
        }

        /// <summary>
        /// アタッチ時に呼び出されます
        /// </summary>
        protected override void OnAttached()
        {
            // Each handler added here is removed in OnDetaching, so the lists must stay matched
            // when events are added or removed.
            this.AssociatedObject.TouchLeave += AssociatedObject_TouchLeave;
            this.AssociatedObject.PreviewTouchDown += AssociatedObject_TouchDown;
            this.AssociatedObject.TouchUp += AssociatedObject_TouchUp;

            this.AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
            this.AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
            this.AssociatedObject.PreviewMouseLeftButtonUp += AssociatedObject_MouseLeftButtonUp;

            base.OnAttached();
        }

        /// <summary>
        /// デタッチ時に呼び出されます
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.TouchLeave -= AssociatedObject_TouchLeave;
            this.AssociatedObject.PreviewTouchDown -= AssociatedObject_TouchDown;
            this.AssociatedObject.TouchUp -= AssociatedObject_TouchUp;
            this.AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
            this.AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
            this.AssociatedObject.PreviewMouseLeftButtonUp -= AssociatedObject_MouseLeftButtonUp;
        }

        /// <summary>
        /// <see cref="Detected"/> イベントを発生させます。
        /// </summary>
        protected virtual void OnButtonHoldDetected(EventArgs e)
        {
            if (this.Detected != null)
            {
                this.Detected(this, e);
            }
        }

        #region イベント処理

        private void AssociatedObject_TouchLeave(object sender, TouchEventArgs e)
        {
            OnLeave();
        }
        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            OnLeave();
        }

        private void AssociatedObject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnUp();
        }

        private void AssociatedObject_TouchUp(object sender, TouchEventArgs e)
        {
            OnUp();
        }

        /// <summary>
        /// マウスの左ボタンが押されたときに発生します。
        /// </summary>
        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnDown();
        }

        /// <summary>
        /// タッチされたときに発生します。
        /// </summary>
        private void AssociatedObject_TouchDown(object sender, TouchEventArgs e)
        {
            OnDown();
        }

        private void OnDown()
        {
            // Read on every press, so a change to TimeSpan between presses takes effect on the
            // next hold.
            this.timer.Interval = this.TimeSpan;

            // Stopping first makes a repeated down (for example touch after mouse) restart the
            // full interval instead of keeping the earlier count.
            if (this.timer.IsEnabled)
            {
                this.timer.Stop();
            }

            this.timer.Start();
        }

        private void OnUp()
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }

            // Undo of the disable done in timer_Tick. With a backup, the original binding is
            // re-attached from its ParentBinding and the backup is cleared so it is applied only
            // once.
            if (this.bindingBackup != null)
            {
                this.AssociatedObject.SetBinding(ButtonBase.IsEnabledProperty, bindingBackup.ParentBinding);
                this.bindingBackup = null;
            }
            else
            {
                // With no backup and no binding, IsEnabled is forced to true. This also covers a
                // press released before detection. A button that still has a binding is left to
                // that binding.
                if (this.AssociatedObject.GetBindingExpression(ButtonBase.IsEnabledProperty) == null)
                {
                    this.AssociatedObject.IsEnabled = true;
                }
            }
        }

        private void OnLeave()
        {
            // Leaving the button cancels a hold in progress and re-enables the button the same way
            // a release does.
            if (this.timer.IsEnabled)
            {
                this.timer.Stop();
            }

            if (this.bindingBackup != null)
            {
                this.AssociatedObject.SetBinding(ButtonBase.IsEnabledProperty, bindingBackup.ParentBinding);
                this.bindingBackup = null;
            }
            else
            {
                if (this.AssociatedObject.GetBindingExpression(ButtonBase.IsEnabledProperty) == null)
                {
                    this.AssociatedObject.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// タイマーの間隔に経過したときに発生します。
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopped before raising the event so that one continuous hold produces exactly one
            // Detected.
            this.timer.Stop();
            this.OnButtonHoldDetected(e);

            if (this.DisableOnDetect)
            {
                // Captured before assigning false, because the assignment removes the binding; the
                // value is null when IsEnabled was not bound.
                this.bindingBackup = this.AssociatedObject.GetBindingExpression(ButtonBase.IsEnabledProperty);
                this.AssociatedObject.IsEnabled = false;
            }
        }

        #endregion
    }
}
