/*
 * Draws an indeterminate progress ring: it fills its content panel with EllipseCount
 * ProgressRingItem dots and loops one storyboard over all of them. SetEllipses rebuilds the dots
 * and SetItemSize places them, both on construction and again whenever the count, dot size or
 * control size changes. On Loaded a storyboard is built from each dot's own timeline, with dot i
 * delayed by i × EllipseMargin. When the storyboard completes it is removed and a new one is built
 * to start after BlankDuring, until Unloaded stops it. The timing and ratio properties are read
 * only when a storyboard is built, so changes to them take effect on the next cycle.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ProgressRing.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressRing : UserControl
    {
        /// <summary>
        /// Number of dots, default 5; each change rebuilds the children through SetEllipses, but
        /// the dots only animate once the next storyboard is built for them.
        /// </summary>
        public static readonly DependencyProperty EllipseCountProperty =
            DependencyProperty.Register(
            "EllipseCount", typeof(int), typeof(ProgressRing),
                new PropertyMetadata(5, new PropertyChangedCallback(OnEllipseCountChanged)));

        /// <summary>
        /// The sender is cast and null-checked before rebuilding, so the callback does nothing
        /// unless the sender is a ProgressRing.
        /// </summary>
        private static void OnEllipseCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var d = obj as ProgressRing;

            if (d != null)
                d.SetEllipses();
        }

        public int EllipseCount
        {
            get
            {
                return (int)base.GetValue(ProgressRing.EllipseCountProperty);
            }
            set
            {
                base.SetValue(ProgressRing.EllipseCountProperty, value);
            }
        }


        // 丸の大きさ
        public static readonly DependencyProperty EllipseSizeProperty =
            DependencyProperty.Register(
            "EllipseSize", typeof(double), typeof(ProgressRing),
                new PropertyMetadata(7.0, new PropertyChangedCallback(OnEllipseSizeChanged)));

        /// <summary>
        /// Unlike a count change, a size change only resizes and repositions the existing dots and
        /// does not rebuild them.
        /// </summary>
        private static void OnEllipseSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var d = obj as ProgressRing;

            if (d != null)
                d.SetItemSize();
        }

        public double EllipseSize
        {
            get
            {
                return (double)base.GetValue(ProgressRing.EllipseSizeProperty);
            }
            set
            {
                base.SetValue(ProgressRing.EllipseSizeProperty, value);
            }
        }

        //丸の間隔
        public static readonly DependencyProperty EllipseMarginProperty =
            DependencyProperty.Register(
            "EllipseMargin", typeof(TimeSpan), typeof(ProgressRing),
            new PropertyMetadata(TimeSpan.FromMilliseconds(220)));

        /// <summary>
        /// Per-dot start delay rather than a distance: dot i begins i × this value later, so with
        /// the default 220 ms the fifth dot (i = 4) starts 880 ms after the first.
        /// </summary>
        public TimeSpan EllipseMargin
        {
            get
            {
                return (TimeSpan)base.GetValue(ProgressRing.EllipseMarginProperty);
            }
            set
            {
                base.SetValue(ProgressRing.EllipseMarginProperty, value);
            }
        }

        //一周する速度
        public static readonly DependencyProperty DuringProperty =
            DependencyProperty.Register(
            "During", typeof(TimeSpan), typeof(ProgressRing),
            new PropertyMetadata(TimeSpan.FromMilliseconds(2900)));

        /// <summary>
        /// Time one dot takes for its two laps; the dot splits it into four steps, so the default
        /// 2900 ms gives 725 ms per quarter lap.
        /// </summary>
        public TimeSpan During
        {
            get
            {
                return (TimeSpan)base.GetValue(ProgressRing.DuringProperty);
            }
            set
            {
                base.SetValue(ProgressRing.DuringProperty, value);
            }
        }

        //一周後の再生速度
        public static readonly DependencyProperty ConstantDuringProperty =
            DependencyProperty.Register(
            "ConstantDuring", typeof(TimeSpan), typeof(ProgressRing),
            new PropertyMetadata(TimeSpan.FromMilliseconds(1000)));

        /// <summary>
        /// The dot halves this value and uses the half on each side of every quarter point as the
        /// time the eased motion lingers; the default 1000 ms gives 500 ms.
        /// </summary>
        public TimeSpan ConstantDuring
        {
            get
            {
                return (TimeSpan)base.GetValue(ProgressRing.ConstantDuringProperty);
            }
            set
            {
                base.SetValue(ProgressRing.ConstantDuringProperty, value);
            }
        }

        //前の処理が終わって次がスタートするまでの空白
        public static readonly DependencyProperty BlankDuringProperty =
            DependencyProperty.Register(
            "BlankDuring", typeof(TimeSpan), typeof(ProgressRing),
            new PropertyMetadata(TimeSpan.FromMilliseconds(500)));

        /// <summary>
        /// Used as BeginTime for every storyboard after the first, which starts with no delay.
        /// </summary>
        public TimeSpan BlankDuring
        {
            get
            {
                return (TimeSpan)base.GetValue(ProgressRing.BlankDuringProperty);
            }
            set
            {
                base.SetValue(ProgressRing.BlankDuringProperty, value);
            }
        }

        //蛇行
        public static readonly DependencyProperty VariableVelocityRatioProperty =
            DependencyProperty.Register(
            "VariableVelocityRatio", typeof(double), typeof(ProgressRing),
            new PropertyMetadata(0.5));//0.5くらいがよさそうだよ

        /// <summary>
        /// Share of the 720-degree sweep driven by the eased curve, with the rest driven by the
        /// linear curve; at 0.5 each contributes up to 360 degrees.
        /// </summary>
        public double VariableVelocityRatio
        {
            get
            {
                return (double)GetValue(VariableVelocityRatioProperty);
            }
            set
            {
                SetValue(VariableVelocityRatioProperty, value);
            }
        }

        /// <summary>
        /// Non-null only while a cycle is running; OnStartAnimation uses it to refuse a second
        /// concurrent storyboard, and OnStopAnimation and the completion handler clear it.
        /// </summary>
        Storyboard currentStoryboard;

        public ProgressRing()
        {
            InitializeComponent();

            // Runs before layout, when ActualWidth and ActualHeight are still 0; the SizeChanged
            // handler later places the dots correctly.
            SetEllipses();

            this.Loaded += ProgressRing_Loaded;
            this.Unloaded += ProgressRing_Unloaded;
            this.SizeChanged += ProgressRing_SizeChanged;
        }

        private void ProgressRing_Loaded(object sender, RoutedEventArgs e)
        {
            OnStartAnimation(TimeSpan.FromMilliseconds(0));
        }

        private void ProgressRing_Unloaded(object sender, RoutedEventArgs e)
        {
            OnStopAnimation();
        }

        private void ProgressRing_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetItemSize();
        }

        private Panel GetAnimationPanel()
        {
            // SetEllipses dereferences this result without a check, so the control's content must
            // be a Panel.
            return this.Content as Panel;
        }

        List<ProgressRingItem> items = new List<ProgressRingItem>();

        void SetEllipses()
        {
            var animationPanel = GetAnimationPanel();
            // Both collections are cleared and refilled together, so index i in items is the same
            // dot that the storyboard later delays by i × EllipseMargin.
            items.Clear();
            animationPanel.Children.Clear();
            for (int i = 0; i < EllipseCount; i++)
            {
                var item = new ProgressRingItem();
                items.Add(item);

                animationPanel.Children.Add(item);
            }

            SetItemSize();
        }

        void SetItemSize()
        {
            // Every dot gets the same offset, straight up by half the free space in the smaller
            // dimension; for a 50 × 40 control with size 7, y = -(40 - 7) / 2 = -16.5. The dots
            // differ only in the angle their animations drive.
            var minsize = Math.Min(this.ActualHeight, this.ActualWidth);
            var x = 0;
            var y = -(minsize - EllipseSize) / 2;

            foreach (var it in items)
            {
                it.Width = EllipseSize;
                it.Height = EllipseSize;
                it.SetTransform(x, y);
            }
        }

        void OnStartAnimation(TimeSpan blankTime)
        {
            if (currentStoryboard != null)
                return;

            var storyboard = new Storyboard();
            currentStoryboard = storyboard;
            // The storyboard ends when the last dot finishes: with defaults that is 4 × 220 + 2900
            // = 3780 ms after it starts.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];

                var anime = item.GetVelocityAnimation(VariableVelocityRatio, During, ConstantDuring, TimeSpan.FromMilliseconds(i * EllipseMargin.TotalMilliseconds));
                storyboard.Children.Add(anime);
            }

            storyboard.BeginTime = blankTime;
            storyboard.Completed += ProgressAnime_Completed;
            // Begun as controllable on this control, which lets Remove(this) later stop it and
            // drop the animated values.
            storyboard.Begin(this, true);
        }

        /// <summary>
        /// A new cycle starts only while a storyboard is still recorded as current, so after
        /// OnStopAnimation has cleared the field no cycle is begun.
        /// </summary>
        private void ProgressAnime_Completed(object sender, EventArgs e)
        {
            if (currentStoryboard != null)
            {
                // The field is cleared before OnStartAnimation is called, because that method
                // returns at once while currentStoryboard is set.
                currentStoryboard.Remove(this);
                currentStoryboard = null;
                //アニメ先頭に戻りながら
                //次が開始する
                OnStartAnimation(BlankDuring);
            }
        }

        void OnStopAnimation()
        {
            if (currentStoryboard != null)
            {
                currentStoryboard.Remove(this);
                currentStoryboard = null;
            }
        }
    }
}
