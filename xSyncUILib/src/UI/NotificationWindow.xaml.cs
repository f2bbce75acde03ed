/*
 * Toast window that slides in at the bottom right of the primary screen and closes on a click, a
 * tap, its close button or a timer. On load it positions itself, then slides its content to offset
 * zero from a start one window width to the right. When that slide ends and the timer is enabled,
 * the timer starts, and its tick fades the window out and closes it. A press scales the content
 * down, and a release while still pressed raises Clicked and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Dorlaren.xSyncUILib.UI.Animation;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// NotificationWindow Design définie comment être montrée comme le window normal.
    /// </summary>
    public partial class NotificationWindow : TouchWindow
    {
        // TIMER DEFAULT INTERVAL
        public const double DEFAULT_TIMER_INTERVAL = 3000;
        // Window Y compensational quantity
        private const double LOCATION_MARGIN_Y = 50;
        // Timer for automatically close
        private DispatcherTimer closeTimer = null;

        /// <summary>
        /// True between a press and its release; leaving the window clears it, so a release outside
        /// does not count as a click.
        /// </summary>
        private bool isClick = false;

        public event EventHandler Clicked;

        /// <summary>
        /// Read only in Base_Loaded, so it must be set before the window is shown.
        /// </summary>
        public bool IsEnableClick { get; set; }
        public bool IsEnableTimer { get; set; }

        public NotificationWindow(string title, string message, BitmapSource icon)
        {
            this.InitializeComponent();
            // Starts the content shifted right by the full window width, outside the window's
            // area, so the slide-in begins off to the side.
            this.TranslateTransform.X = this.Width;

            this.CheckString(title, message);
            this.SetIcon(icon);
        }

        // main display method
        private void Base_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsEnableClick)
            {
                this.Base.MouseLeftButtonDown += this.Base_MouseLeftButtonDown;
                this.Base.MouseLeftButtonUp += this.Base_MouseLeftButtonUp;
                this.Base.MouseLeave += this.Base_MouseLeave;

                this.Base.TouchDown += new EventHandler<TouchEventArgs>(this.Base_TouchDown);
                this.Base.TouchUp += new EventHandler<TouchEventArgs>(this.Base_TouchUp);
                this.Base.TouchLeave += new EventHandler<TouchEventArgs>(this.Base_TouchLeave);
            }
            Action slideXCompleted = delegate
            {
                if (this.IsEnableTimer)
                {
                    this.SetTimer();
                }
            };

            this.SetLocation();

            // Deferred through the dispatcher so the slide starts after the current loaded
            // processing has finished.
            this.Dispatcher.BeginInvoke(
                (Action)(() =>
                {
                    this.SlideXAnimation(0, slideXCompleted);
                }),
                new object[0]);
        }

        /// <summary>
        /// Stopping and nulling the timer also makes an already queued tick return early. Removing
        /// handlers that were never added does nothing, so this runs the same whether or not clicks
        /// were enabled.
        /// </summary>
        private void Base_Unloaded(object sender, RoutedEventArgs e)
        {
            if (closeTimer != null)
            {
                closeTimer.Stop();
                closeTimer = null;
            }

            this.Base.MouseLeftButtonDown -= this.Base_MouseLeftButtonDown;
            this.Base.MouseLeftButtonUp -= this.Base_MouseLeftButtonUp;
            this.Base.MouseLeave -= this.Base_MouseLeave;

            this.Base.TouchDown -= new EventHandler<TouchEventArgs>(this.Base_TouchDown);
            this.Base.TouchUp -= new EventHandler<TouchEventArgs>(this.Base_TouchUp);
            this.Base.TouchLeave -= new EventHandler<TouchEventArgs>(this.Base_TouchLeave);
        }

        #region  DEFINE ANIMATION METHODS
        /// <summary>
        /// The storyboard comes from NotificationAnimation, and its Completed handler queues the
        /// callback on the dispatcher instead of running it inline.
        /// </summary>
        private void SlideXAnimation(double x, Action completed)
        {
            Storyboard storyboard = NotificationAnimation.GetSlideAnimation(x);
            storyboard.Completed +=
                delegate
                {
                    if (completed != null)
                    {
                        this.Dispatcher.BeginInvoke(completed, null);
                    }
                };
            this.Base.BeginStoryboard(storyboard);
        }

        private void FadeAnimation(double opacity, Action completed)
        {
            Storyboard storyboard = NotificationAnimation.GetFadeAnimation(opacity);
            storyboard.Completed +=
                delegate
                {
                    if (completed != null)
                    {
                        this.Dispatcher.BeginInvoke(completed, null);
                    }
                };
            this.Base.BeginStoryboard(storyboard);
        }
        #endregion

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region  EVENT HANDLERS
        private void Base_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.isClick = true;

            // Shrinks to 90 percent about the centre as press feedback, since the outer grid's
            // render origin is 0.5,0.5.
            this.ScaleTransform.ScaleX = 0.9;
            this.ScaleTransform.ScaleY = 0.9;
        }

        private void Base_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isClick)
            {
                this.isClick = false;

                this.ScaleTransform.ScaleX = 1;
                this.ScaleTransform.ScaleY = 1;

                // Clicked is raised with a null sender and null args before the window closes.
                this.Clicked?.Invoke(null, null);
                this.Close();
            }
        }

        private void Base_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isClick)
            {
                this.ScaleTransform.ScaleX = 1;
                this.ScaleTransform.ScaleY = 1;

                this.isClick = false;
            }
        }

        /// <summary>
        /// Touch mirrors the mouse handlers, so a tap behaves like a click.
        /// </summary>
        private void Base_TouchDown(object sender, TouchEventArgs e)
        {
            this.isClick = true;

            this.ScaleTransform.ScaleX = 0.9;
            this.ScaleTransform.ScaleY = 0.9;
        }

        private void Base_TouchUp(object sender, TouchEventArgs e)
        {
            if (isClick)
            {

                this.isClick = false;

                this.ScaleTransform.ScaleX = 1;
                this.ScaleTransform.ScaleY = 1;

                this.Clicked?.Invoke(null, null);
                this.Close();
            }
        }

        private void Base_TouchLeave(object sender, TouchEventArgs e)
        {
            if (isClick)
            {
                this.ScaleTransform.ScaleX = 1;
                this.ScaleTransform.ScaleY = 1;

                this.isClick = false;
            }
        }
        #endregion
        private void SetLocation()
        {
            // Puts the right edge flush with the primary screen and the bottom 50 above the
            // screen's bottom, e.g. on 1920 by 1080 with a 120 high window, Left is 1560 and Top
            // is 910.
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width;
            this.Top = SystemParameters.PrimaryScreenHeight - this.ActualHeight - LOCATION_MARGIN_Y;
        }

        private void CheckString(string title, string message)
        {
            if (string.IsNullOrEmpty(title))
            {
                this.txtTitle.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.txtTitle.Text = title;
            }

            if (string.IsNullOrEmpty(message))
            {
                this.txtMessage.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.txtMessage.Text = message;
            }
        }

        private void SetIcon(BitmapSource icon)
        {
            if (icon == null)
            {
                return;
            }

            // Freezing makes the bitmap read-only and free of its thread. Only the thread that made
            // it can freeze it, so a bitmap made on another thread must come in frozen.
            icon.Freeze();
            this.imgIcon.Source = icon;
        }

        /// <summary>
        /// Creates the timer but does not start it; SetTimer starts it only after the slide-in
        /// finishes, so this must be called before then.
        /// </summary>
        public void EnableTimer(double interval)
        {
            this.IsEnableTimer = true;
            this.closeTimer = new DispatcherTimer();
            this.closeTimer.Interval = TimeSpan.FromMilliseconds(interval);
        }

        private void SetTimer()
        {
            // Returns when EnableTimer was never called, so setting IsEnableTimer alone starts no
            // timer.
            if (closeTimer == null)
            {
                return;
            }

            closeTimer.Tick += (s, e) =>
            {
                if (closeTimer == null)
                {
                    return;
                }

                // Stopped first so that a second tick does not start the fade again while it is
                // still running.
                closeTimer.Stop();

                Action complete = (() =>
                 {
                     this.Close();
                 });

                this.FadeAnimation(0, complete);
            };
            closeTimer.Start();
        }
    }
}
