/*
 * Wraps a WPF ScrollBar named scrollBar in a UserControl and reports its position to listeners as
 * a plain double through ScrollChanged. The owner first calls SetScrollAreaSize with the content
 * and view heights. That call shows or hides the control and sets the bar's range, page size and
 * arrow step. SetScroll and GetScroll then write and read the position directly. Scroll input
 * reaching scrollBar_Scroll, and wheel input caught by ScrollBar_PreviewMouseWheel, both raise
 * ScrollChanged, but SetScroll raises nothing, so a caller that moves the bar must move its own
 * content. The Brush dependency properties hold colours for each part of the bar in each pointer
 * state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomScrollBar.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomScrollBar : UserControl
    {
        #region Dependency Properties

        #region BaseBackColor
        /// <summary>
        /// Background brush for the control as a whole, separate from the per-part brushes below.
        /// Like every property registered in this file, it has no metadata, so it has no default
        /// value and no change callback. It reads null until markup, a style or code sets it, and
        /// setting it runs nothing in this class.
        /// </summary>
        public static readonly DependencyProperty BaseBackColorProperty =
            DependencyProperty.Register("BaseBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        /// <summary>
        /// The CLR wrapper only forwards to GetValue and SetValue. Bindings, styles and animations
        /// write the dependency property directly without passing through this setter, so logic
        /// added here would be skipped on those paths. The same holds for every wrapper in this
        /// file.
        /// </summary>
        public System.Windows.Media.Brush BaseBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(BaseBackColorProperty); }
            set { SetValue(BaseBackColorProperty, value); }
        }
        #endregion

        #region スクロールボタンエリアの設定項目

        #region 通常時
        #region ButtonBackColor
        /// <summary>
        /// First of nine brushes for the arrow-button area: background, stroke and foreground for
        /// each of four states (normal, mouse-over, pressed and disabled). Each one is independent,
        /// and any left unset reads null.
        /// </summary>
        public static readonly DependencyProperty ButtonBackColorProperty =
            DependencyProperty.Register("ButtonBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonBackColorProperty); }
            set { SetValue(ButtonBackColorProperty, value); }
        }
        #endregion

        #region ButtonStrokeColor
        public static readonly DependencyProperty ButtonStrokeColorProperty =
            DependencyProperty.Register("ButtonStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonStrokeColorProperty); }
            set { SetValue(ButtonStrokeColorProperty, value); }
        }
        #endregion

        #region ButtonForeColor
        public static readonly DependencyProperty ButtonForeColorProperty =
            DependencyProperty.Register("ButtonForeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonForeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonForeColorProperty); }
            set { SetValue(ButtonForeColorProperty, value); }
        }
        #endregion
        #endregion //通常時

        #region MouseOver時
        #region ButtonMouseOverBackColor
        /// <summary>
        /// The mouse-over brushes mirror the normal trio one for one. A new state needs its own
        /// three properties registered the same way, each with a name string that is unique for
        /// this owner type, because Register throws if a name is already registered on
        /// CustomScrollBar.
        /// </summary>
        public static readonly DependencyProperty ButtonMouseOverBackColorProperty =
            DependencyProperty.Register("ButtonMouseOverBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonMouseOverBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonMouseOverBackColorProperty); }
            set { SetValue(ButtonMouseOverBackColorProperty, value); }
        }
        #endregion

        #region ButtonMouseOverStrokeColor
        public static readonly DependencyProperty ButtonMouseOverStrokeColorProperty =
            DependencyProperty.Register("ButtonMouseOverStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonMouseOverStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonMouseOverStrokeColorProperty); }
            set { SetValue(ButtonMouseOverStrokeColorProperty, value); }
        }
        #endregion

        #region ButtonMouseOverForeColor
        public static readonly DependencyProperty ButtonMouseOverForeColorProperty =
            DependencyProperty.Register("ButtonMouseOverForeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonMouseOverForeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonMouseOverForeColorProperty); }
            set { SetValue(ButtonMouseOverForeColorProperty, value); }
        }
        #endregion
        #endregion //MouseOver時

        #region Clicked時
        #region ButtonPressedBackColor
        /// <summary>
        /// The string passed to Register should equal the wrapper property's name, because binding
        /// paths resolve the dependency property by that registered name while XAML attributes go
        /// by the CLR name.
        /// </summary>
        public static readonly DependencyProperty ButtonPressedBackColorProperty =
            DependencyProperty.Register("ButtonPressedBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonPressedBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonPressedBackColorProperty); }
            set { SetValue(ButtonPressedBackColorProperty, value); }
        }
        #endregion

        #region ButtonPressedStrokeColor
        public static readonly DependencyProperty ButtonPressedStrokeColorProperty =
            DependencyProperty.Register("ButtonPressedStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonPressedStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonPressedStrokeColorProperty); }
            set { SetValue(ButtonPressedStrokeColorProperty, value); }
        }
        #endregion

        #region ButtonPressedForeColor
        public static readonly DependencyProperty ButtonPressedForeColorProperty =
            DependencyProperty.Register("ButtonPressedForeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonPressedForeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonPressedForeColorProperty); }
            set { SetValue(ButtonPressedForeColorProperty, value); }
        }
        #endregion
        #endregion //Clicked時

        #region Disabled時
        #region ButtonDisabledBackColor
        public static readonly DependencyProperty ButtonDisabledBackColorProperty =
            DependencyProperty.Register("ButtonDisabledBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonDisabledBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonDisabledBackColorProperty); }
            set { SetValue(ButtonDisabledBackColorProperty, value); }
        }
        #endregion

        #region ButtonDisabledStrokeColor
        public static readonly DependencyProperty ButtonDisabledStrokeColorProperty =
            DependencyProperty.Register("ButtonDisabledStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonDisabledStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonDisabledStrokeColorProperty); }
            set { SetValue(ButtonDisabledStrokeColorProperty, value); }
        }
        #endregion

        #region ButtonDisabledForeColor
        public static readonly DependencyProperty ButtonDisabledForeColorProperty =
            DependencyProperty.Register("ButtonDisabledForeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ButtonDisabledForeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ButtonDisabledForeColorProperty); }
            set { SetValue(ButtonDisabledForeColorProperty, value); }
        }
        #endregion
        #endregion //Disabled時

        #endregion //スクロールボタンエリアの設定項目

        #region PageButtonエリアの設定項目

        #region 通常時
        #region PageButtonBackColor
        /// <summary>
        /// The page-button area has only a background brush for each of the four states, four
        /// properties in all, with no stroke or foreground counterpart.
        /// </summary>
        public static readonly DependencyProperty PageButtonBackColorProperty =
            DependencyProperty.Register("PageButtonBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush PageButtonBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(PageButtonBackColorProperty); }
            set { SetValue(PageButtonBackColorProperty, value); }
        }
        #endregion
        #endregion //通常時

        #region MouseOver時
        #region PageButtonMouseOverBackColor
        public static readonly DependencyProperty PageButtonMouseOverBackColorProperty =
            DependencyProperty.Register("PageButtonMouseOverBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush PageButtonMouseOverBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(PageButtonMouseOverBackColorProperty); }
            set { SetValue(PageButtonMouseOverBackColorProperty, value); }
        }
        #endregion
        #endregion //MouseOver時

        #region Clicked 時
        #region PageButtonPressedBackColor
        public static readonly DependencyProperty PageButtonPressedBackColorProperty =
            DependencyProperty.Register("PageButtonPressedBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush PageButtonPressedBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(PageButtonPressedBackColorProperty); }
            set { SetValue(PageButtonPressedBackColorProperty, value); }
        }
        #endregion
        #endregion //Clicked 時

        #region Disabled 時
        #region PageButtonDisabledBackColor
        public static readonly DependencyProperty PageButtonDisabledBackColorProperty =
            DependencyProperty.Register("PageButtonDisabledBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush PageButtonDisabledBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(PageButtonDisabledBackColorProperty); }
            set { SetValue(PageButtonDisabledBackColorProperty, value); }
        }
        #endregion
        #endregion //Disabled 時

        #endregion //PageButtonエリアの設定項目

        #region Thumbエリアの設定項目

        #region 通常時
        #region ThumbBackColor
        /// <summary>
        /// Thumb brushes come as background and stroke pairs for the four states, eight properties
        /// in all, with no foreground brush.
        /// </summary>
        public static readonly DependencyProperty ThumbBackColorProperty =
            DependencyProperty.Register("ThumbBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbBackColorProperty); }
            set { SetValue(ThumbBackColorProperty, value); }
        }
        #endregion

        #region ThumbStrokeColor
        public static readonly DependencyProperty ThumbStrokeColorProperty =
            DependencyProperty.Register("ThumbStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbStrokeColorProperty); }
            set { SetValue(ThumbStrokeColorProperty, value); }
        }
        #endregion
        #endregion //通常時

        #region MouseOver時
        #region ThumbMouseOverBackColor
        public static readonly DependencyProperty ThumbMouseOverBackColorProperty =
            DependencyProperty.Register("ThumbMouseOverBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbMouseOverBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbMouseOverBackColorProperty); }
            set { SetValue(ThumbMouseOverBackColorProperty, value); }
        }
        #endregion

        #region ThumbMouseOverStrokeColor
        public static readonly DependencyProperty ThumbMouseOverStrokeColorProperty =
            DependencyProperty.Register("ThumbMouseOverStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbMouseOverStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbMouseOverStrokeColorProperty); }
            set { SetValue(ThumbMouseOverStrokeColorProperty, value); }
        }
        #endregion
        #endregion //MouseOver時

        #region Clicked時
        #region ThumbPressedBackColor
        public static readonly DependencyProperty ThumbPressedBackColorProperty =
            DependencyProperty.Register("ThumbPressedBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbPressedBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbPressedBackColorProperty); }
            set { SetValue(ThumbPressedBackColorProperty, value); }
        }
        #endregion

        #region ThumbPressedStrokeColor
        public static readonly DependencyProperty ThumbPressedStrokeColorProperty =
            DependencyProperty.Register("ThumbPressedStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbPressedStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbPressedStrokeColorProperty); }
            set { SetValue(ThumbPressedStrokeColorProperty, value); }
        }
        #endregion
        #endregion //Clicked時

        #region Disabled時
        #region ThumbDisabledBackColor
        public static readonly DependencyProperty ThumbDisabledBackColorProperty =
            DependencyProperty.Register("ThumbDisabledBackColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbDisabledBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbDisabledBackColorProperty); }
            set { SetValue(ThumbDisabledBackColorProperty, value); }
        }
        #endregion

        #region ThumbDisabledStrokeColor
        public static readonly DependencyProperty ThumbDisabledStrokeColorProperty =
            DependencyProperty.Register("ThumbDisabledStrokeColor", typeof(System.Windows.Media.Brush), typeof(CustomScrollBar));

        public System.Windows.Media.Brush ThumbDisabledStrokeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ThumbDisabledStrokeColorProperty); }
            set { SetValue(ThumbDisabledStrokeColorProperty, value); }
        }
        #endregion
        #endregion //Disabled時

        #endregion //Thumbエリアの設定項目

        #endregion //Dependency Properties

        /// <summary>
        /// スクロールが変わった際のイベント
        /// </summary>
        public event EventHandler<double> ScrollChanged;

        /// <summary>
        /// casa style scroller
        /// </summary>
        public CustomScrollBar()
        {
            // InitializeComponent must run first. It builds the XAML tree and assigns the
            // scrollBar field that the wheel subscription below uses, so that subscription would
            // throw a NullReferenceException if it ran before this call.
            InitializeComponent();

            // スクロールバーの幅が指定されていない時にデフォルトの値を設定
            if (double.IsNaN(this.Width))
            {
                // Width is NaN on an element when nothing has set it. Attributes written on the
                // consumer's own tag are applied after this constructor returns, so a width given
                // there still replaces the 22 set here. The default only survives when no width is
                // given anywhere.
                this.Width = DEFAULT_WIDTH;
            }

            // The tunnelling preview event is used so that this control sees the wheel before the
            // inner ScrollBar or any child does. See ScrollBar_PreviewMouseWheel for how the
            // position is changed and reported.
            scrollBar.PreviewMouseWheel += ScrollBar_PreviewMouseWheel;
        }

        /// <summary>
        /// This is the arrow-button step, in the same units as the sizes passed to
        /// SetScrollAreaSize, so one arrow click moves the content 16 of those units. It is an int,
        /// converted implicitly when assigned to the double SmallChange.
        /// </summary>
        private const int SMALL_CHANGE = 16;
        private const double DEFAULT_WIDTH = 22d;

        #region 公開用メンバ

        /// <summary>
        /// スクロールエリアの大きさを設定する
        /// </summary>
        /// <param name="contentSize"></param>
        /// <param name="viewSize"></param>
        public void SetScrollAreaSize(double contentSize, double viewSize)
        {
            // リストの高さの方が短ければスクロールバーを非表示にする
            if (contentSize < viewSize)
            {
                // Hidden rather than Collapsed keeps the control's space in layout, so
                // neighbouring elements do not shift when the bar appears or disappears. Equal
                // sizes fall to the else branch, so content exactly as tall as the view still
                // shows the bar, with Maximum 0.
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }

            if (this.Visibility == Visibility.Visible)
            {
                //スクロールバーの設定
                scrollBar.ViewportSize = viewSize;              //ThumbHeight
                // For content 1000 and view 400, Maximum is 600, so with Minimum at 0 Value runs
                // from 0 to 600 and equals the content offset. ViewportSize 400 makes the thumb
                // 400/(600+400) of the track, which is two fifths, and LargeChange 400 pages by
                // one full view.
                scrollBar.Maximum = contentSize - viewSize;     //スクロールできる大きさ
                scrollBar.LargeChange = viewSize;               //Paging
                scrollBar.SmallChange = SMALL_CHANGE;           //矢印ボタンを押したときにスクロールする量
            }
            else
            {
                // 要らないので全部0にしてしまう
                scrollBar.ViewportSize = 0;
                // Lowering Maximum makes RangeBase coerce Value down into the new range. That
                // change is not user input, so no Scroll event follows it and ScrollChanged is not
                // raised for it.
                scrollBar.Maximum = 0;
                scrollBar.LargeChange = 0;
                scrollBar.SmallChange = 0;
            }
        }
        /// <summary>
        /// スクロールバー位置を設定する 値はマージンを考えていない
        /// </summary>
        public void SetScroll(double scroll)
        {
            // RangeBase coerces the value into Minimum..Maximum, so 900 with Maximum 600 stores
            // 600. ScrollBar raises Scroll only for user input, so this call raises no
            // ScrollChanged. That is why ScrollY and ScrollTop in CustomScrollHelper set their
            // transform themselves after calling it.
            scrollBar.Value = scroll;
        }
        /// <summary>
        /// スクロールバーの現在値を得る
        /// </summary>
        /// <returns>スクロールバーの位置</returns>
        public double GetScroll()
        {
            // Returns the value after coercion, which can differ from the last number passed to
            // SetScroll.
            return scrollBar.Value;
        }
        #endregion


        #region イベントハンドラ
        #region スクロールされたとき */
        /// <summary>
        /// Forwards e.NewValue, the position produced by the thumb, arrow or page interaction, as
        /// the event argument. With no subscriber, the change only moves the bar and nothing else
        /// is notified.
        /// </summary>
        private void scrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            if (ScrollChanged != null)
            {
                ScrollChanged(this, e.NewValue);
            }
        }
        #endregion

        #region ポインタでスクロールされたとき
        /// <summary>
        /// ポインタでのスクロールを受け取る
        /// </summary>
        private void ScrollBar_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // はける -- Valueをいじってもイベントが飛んでこないので直にScrollChangedイベントを送る
            e.Handled = true;
            // Delta is positive when the wheel turns away from the user, and a standard notch is
            // 120. One notch toward the user from Value 0 gives 120. One notch away from 50 asks
            // for -70, which is coerced to 0. The step is Delta itself, independent of
            // SmallChange. Because the preview event was marked handled, the bubbling MouseWheel
            // that follows is also handled, so ancestors listening for the wheel do not scroll a
            // second time.
            scrollBar.Value -= e.Delta;
            if (ScrollChanged != null)
            {
                // Sends the value after coercion, not Value minus Delta, so listeners only receive
                // positions inside the bar's range.
                ScrollChanged(this, scrollBar.Value);
            }
        }
        #endregion
        #endregion //イベントハンドラ
    }
}
