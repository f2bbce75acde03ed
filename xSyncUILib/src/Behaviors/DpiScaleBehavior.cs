/*
 * Scales an element down by the inverse of the primary monitor's adjustment scale. The scale is
 * applied as a ScaleTransform around ScaleOrigin. On attach, the element's RenderTransformOrigin
 * and RenderTransform are recorded. The scale is then merged into whatever transform already
 * exists. On detach, that merge is undone the same way. The fields carry this state between the
 * two calls.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.Behaviors
{
    /// <summary>
    /// Windows のDPIを考慮して、UIElementの大きさを動的に調整する機能を提供します。
    /// </summary>
    [TypeConstraint(typeof(UIElement))]
    public class DpiScaleBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// <see cref="ScaleOrigin"/> 依存プロパティを識別します。
        /// </summary>
        public static readonly DependencyProperty ScaleOriginProperty =
            DependencyProperty.Register("ScaleOrigin",
            typeof(Point),
            typeof(DpiScaleBehavior),
            new PropertyMetadata(new Point(0.5, 0.5)));

        /// <summary>
        /// Element state captured in OnAttached so that OnDetaching can tell which of the three
        /// merge cases was taken.
        /// </summary>
        private Point backRenderTransformOrigin = new Point();
        private Transform backRenderTransform = null;
        private TransformGroup backRenderTransformGroup = null;

        /// <summary>
        /// Objects this behavior created. dpiTransformGroup is non-null only when the element had a
        /// single, non-group transform.
        /// </summary>
        private ScaleTransform dpiscaleTransform = null;
        private TransformGroup dpiTransformGroup = null;
        
        /// <summary>
        /// 倍率変更時の原点座標を取得、設定します
        /// </summary>
        public Point ScaleOrigin
        {
            get { return (Point)GetValue(ScaleOriginProperty); }
            set { SetValue(ScaleOriginProperty, value); }
        }

        /// <summary>
        /// アタッチ時に呼び出されます
        /// </summary>
        protected override void OnAttached()
        {
            // Inverse of the monitor scale; an adjustment scale of 1.25 gives 0.8, so content that
            // the system enlarges is shrunk back.
            double scale = 1.0 / Utility.MonitorHelper.Primary.GetAdjustmentScale();

            this.backRenderTransformOrigin = AssociatedObject.RenderTransformOrigin;
            this.backRenderTransform = AssociatedObject.RenderTransform;
            this.backRenderTransformGroup = AssociatedObject.RenderTransform as TransformGroup;

            dpiscaleTransform = new ScaleTransform(scale, scale);

            // Replaces the element's origin for all its transforms, not just the DPI scale; the
            // old origin is restored on detach.
            AssociatedObject.RenderTransformOrigin = this.ScaleOrigin;

            if (backRenderTransform == null)
            {
                AssociatedObject.RenderTransform = dpiscaleTransform;
            }
            else if (backRenderTransformGroup == null)
            {
                // A lone transform is wrapped in a new group. The original comes first so the DPI
                // scale is applied after it.
                dpiTransformGroup = new TransformGroup();
                dpiTransformGroup.Children.Add(backRenderTransform);
                dpiTransformGroup.Children.Add(dpiscaleTransform);
                AssociatedObject.RenderTransform = dpiTransformGroup;
            }
            else
            {
                // An existing group is modified in place, so anything else holding that group sees
                // the extra child until detach.
                backRenderTransformGroup.Children.Add(dpiscaleTransform);
            }

            base.OnAttached();
        }

        /// <summary>
        /// デタッチ時に呼び出されます
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.RenderTransformOrigin = this.backRenderTransformOrigin;

            if (backRenderTransform == null)
            {
                AssociatedObject.RenderTransform = null;
            }
            else if (backRenderTransformGroup == null)
            {
                // The wrapper is emptied so the original transform is no longer its child before
                // being set back on the element.
                this.dpiTransformGroup.Children.Clear();
                AssociatedObject.RenderTransform = this.backRenderTransform;
            }
            else if (backRenderTransformGroup.Children.Contains(dpiscaleTransform))
            {
                backRenderTransformGroup.Children.Remove(dpiscaleTransform);
            }


            this.backRenderTransformOrigin = this.ScaleOrigin;
            this.backRenderTransform = null;
            this.backRenderTransformGroup = null;

            dpiscaleTransform = null;
            dpiTransformGroup = null;
        }
    }
}
