/*
 * Runs an indeterminate progress animation in which a row of EllipseCount dots each sweep from
 * left to right in turn, repeating while the control is visible. SetEllipses rebuilds the dots in
 * the panel and SetItemSize sizes them. OnStartAnimation asks each dot for its timeline, offset by
 * its index times EllipseMargin, and plays them all in one storyboard. When that storyboard
 * completes it is removed, and a new one starts after BlankDuring; the loop continues until
 * OnStopAnimation clears it on hide or unload. The currentStoryboard field is the shared flag that
 * keeps at most one storyboard running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// IndeterminateProgressBar.xaml の相互作用ロジック
    /// </summary>
    public partial class IndeterminateProgressBar : UserControl
    {
        /// <summary>
        /// Non-null while a cycle is playing or waiting to begin; it gates OnStartAnimation and is
        /// the storyboard Remove is called on.
        /// </summary>
        private Storyboard currentStoryboard;

        /// <summary>
        /// The dots in creation order; each dot's index sets its start delay.
        /// </summary>
        private List<IndeterminateProgressBarItem> items = new List<IndeterminateProgressBarItem>(); 

        #region EllipseCountProperty

        public static readonly DependencyProperty EllipseCountProperty =
            DependencyProperty.Register("EllipseCount", typeof(int), typeof(IndeterminateProgressBar), new PropertyMetadata(5, OnEllipseCountChanged));

        /// <summary>
        /// Rebuilds every dot so the panel matches the new count.
        /// </summary>
        private static void OnEllipseCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            IndeterminateProgressBar owner = obj as IndeterminateProgressBar;
            if (owner != null)
            {
                owner.SetEllipses();
            }
        }

        /// <summary>
        /// 表示されるプログレスバーの数
        /// </summary>
        public int EllipseCount
        {
            get { return (int)GetValue(EllipseCountProperty); }
            set { SetValue(EllipseCountProperty, value); }
        }
        #endregion
        #region EllipseSizeProperty

        public static readonly DependencyProperty EllipseSizeProperty =
            DependencyProperty.Register("EllipseSize", typeof(double), typeof(IndeterminateProgressBar), new PropertyMetadata(7.0, OnEllipseSizeChanged));

        private static void OnEllipseSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            IndeterminateProgressBar owner = obj as IndeterminateProgressBar;
            if (owner != null)
            {
                owner.SetItemSize();
            }
        }

        /// <summary>
        /// 表示サイズ
        /// </summary>
        public double EllipseSize
        {
            get { return (double)GetValue(EllipseSizeProperty); }
            set { SetValue(EllipseSizeProperty, value); }
        }
        #endregion
        #region EllipseMarginProperty

        public static readonly DependencyProperty EllipseMarginProperty =
            DependencyProperty.Register("EllipseMargin", typeof(TimeSpan), typeof(IndeterminateProgressBar), new PropertyMetadata(TimeSpan.FromMilliseconds(200)));


        /// <summary>
        /// プログレスバーの要素が動く間隔
        /// </summary>
        public TimeSpan EllipseMargin
        {
            get { return (TimeSpan)GetValue(EllipseMarginProperty); }
            set { SetValue(EllipseMarginProperty, value); }
        }
        #endregion

        #region DuringProperty

        /// <summary>
        /// Time for one dot to cross from the left edge to the right edge, and also how long it
        /// stays visible after its delay.
        /// </summary>
        public static readonly DependencyProperty DuringProperty =
            DependencyProperty.Register("During", typeof(TimeSpan), typeof(IndeterminateProgressBar), new PropertyMetadata(TimeSpan.FromMilliseconds(1700)));

        public TimeSpan During
        {
            get { return (TimeSpan)GetValue(DuringProperty); }
            set { SetValue(DuringProperty, value); }
        }
        #endregion

        #region ConstantDuringProperty

        /// <summary>
        /// Length of the middle stretch in which the variable-velocity part holds at the halfway
        /// point, centred on the middle of During.
        /// </summary>
        public static readonly DependencyProperty ConstantDuringProperty =
            DependencyProperty.Register("ConstantDuring", typeof(TimeSpan), typeof(IndeterminateProgressBar), new PropertyMetadata(TimeSpan.FromMilliseconds(1200)));

        public TimeSpan ConstantDuring
        {
            get { return (TimeSpan)GetValue(ConstantDuringProperty); }
            set { SetValue(ConstantDuringProperty, value); }
        }
        #endregion
        #region BlankDuringProperty

        public static readonly DependencyProperty BlankDuringProperty =
            DependencyProperty.Register("BlankDuring", typeof(TimeSpan), typeof(IndeterminateProgressBar), new PropertyMetadata(TimeSpan.FromMilliseconds(1000)));


        /// <summary>
        /// 次のアニメーションが始まるまでの待ち時間を設定します
        /// </summary>
        public TimeSpan BlankDuring
        {
            get { return (TimeSpan)GetValue(BlankDuringProperty); }
            set { SetValue(BlankDuringProperty, value); }
        }
        #endregion

        #region VariableVelocityRatioProperty

        public static readonly DependencyProperty VariableVelocityRatioProperty =
            DependencyProperty.Register("VariableVelocityRatio", typeof(double), typeof(IndeterminateProgressBar), new PropertyMetadata(0.45));

        /// <summary>
        /// 左から右にスピードが変化する要素。0.0は不変速度のみ使用される。1.0はVariableVelocityのみ使用する。<br />
        /// 0から1.0の値で割合を設定すれば両方使用できる
        /// </summary>
        public double VariableVelocityRatio
        {
            get { return (double)GetValue(VariableVelocityRatioProperty); }
            set { SetValue(VariableVelocityRatioProperty, value); }
        }
        #endregion

        public IndeterminateProgressBar()
        {
            InitializeComponent();
            // Needs itemPanel, so it must come after InitializeComponent; the default of five dots
            // is built here.
            SetEllipses();
            this.Loaded += IndeterminateProgressBar_Loaded;
            this.Unloaded += IndeterminateProgressBar_Unloaded;
            this.SizeChanged += IndeterminateProgressBar_SizeChanged;

            this.IsVisibleChanged += IndeterminateProgressBar_IsVisibleChanged;
        }

        /// <summary>
        /// Hiding stops and removes the storyboard, so a hidden control runs no storyboard.
        /// </summary>
        private void IndeterminateProgressBar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // Starts without delay; a second call while a cycle exists returns early, so
                // Loaded and this handler firing together start only one storyboard.
                OnStartAnimation(TimeSpan.FromMilliseconds(0));
            }
            else
            {
                OnStopAnimation();
            }
        }

        private void IndeterminateProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsVisible)
            { 
                OnStartAnimation(TimeSpan.FromMilliseconds(0));
            }
        }

        private void IndeterminateProgressBar_Unloaded(object sender, RoutedEventArgs e)
        {
            OnStopAnimation();
        }

        private void IndeterminateProgressBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reapplies EllipseSize only; the sweep distance follows the new size on each frame
            // inside the item itself.
            SetItemSize();
        }

        private Panel GetAnimationPanel()
        {
            return itemPanel;
        }

        /// <summary>
        /// 表示するエレメントの生成
        /// </summary>
        private void SetEllipses()
        {
            Panel animationPanel = this.GetAnimationPanel();

            // Both lists are cleared so that repeated calls replace the dots rather than add to
            // them.
            this.items.Clear();
            animationPanel.Children.Clear();
            for (int i = 0; i < EllipseCount; i++)
            {
                IndeterminateProgressBarItem item = new IndeterminateProgressBarItem();
                // Left alignment puts each dot's zero translation at the panel's left edge, which
                // the per-frame offset in the item builds on.
                item.HorizontalAlignment = HorizontalAlignment.Left;
                item.VerticalAlignment = VerticalAlignment.Center;

                this.items.Add(item);

                animationPanel.Children.Add(item);
            }

            this.SetItemSize();
        }
        /// <summary>
        /// サイズの設定
        /// </summary>
        private void SetItemSize()
        {
            foreach (IndeterminateProgressBarItem item in items)
            {
                item.Width = EllipseSize;
                item.Height = EllipseSize;
            }
        }

        private void OnStartAnimation(TimeSpan blankTime)
        {
            if (currentStoryboard != null)
            {
                return;
            }

            Storyboard storyboard = new Storyboard();
            this.currentStoryboard = storyboard;

            for (int i = 0; i < items.Count; i++)
            {
                // The delay is i × EllipseMargin, which with the defaults gives 0, 200, 400, 600
                // and 800 ms, so the storyboard lasts 800 + 1700 = 2500 ms, the length of its
                // longest child.
                Timeline timeline = items[i].GetVelocityAnimation(
                    this.VariableVelocityRatio, this.During, this.ConstantDuring, TimeSpan.FromMilliseconds(i * this.EllipseMargin.TotalMilliseconds));
                storyboard.Children.Add(timeline);
            }

            // Zero on the first start and BlankDuring (1000 ms by default) on restarts, which
            // gives the pause between cycles.
            storyboard.BeginTime = blankTime;
            storyboard.Completed += ProgressAnime_Completed;
            // Begins as controllable so that Remove can later stop it and release the animated
            // values.
            storyboard.Begin(this, true);
        }

        private void ProgressAnime_Completed(object sender, EventArgs e)
        {
            if (currentStoryboard != null)
            {
                // Removing the finished storyboard and nulling the field first lets the next
                // OnStartAnimation get past its guard.
                currentStoryboard.Remove(this);
                currentStoryboard = null;

                this.OnStartAnimation(this.BlankDuring);
            }
        }

        private void OnStopAnimation()
        {
            if (currentStoryboard != null)
            {
                currentStoryboard.Remove(this);
                // Nulling the field lets the next visible or loaded event start a fresh cycle.
                currentStoryboard = null;
            }
        }
    }
}
