/*
 * Draws one moving dot of the indeterminate bar. A storyboard timeline drives two progress values
 * from 0 to 1 along with the opacity, and a per-frame handler turns those values into a horizontal
 * offset. GetVelocityAnimation builds the timeline and stores the ratio that blends the two
 * values. CompositionTarget_Rendering reads that ratio, both values and the parent's width on
 * every frame while the item is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// IndeterminateProgressBarItem.xaml の相互作用ロジック
    /// </summary>
    public partial class IndeterminateProgressBarItem : IndeterminateProgressItemBase
    {
        private System.Windows.Media.TranslateTransform TranslateTransform;

        /// <summary>
        /// アニメーションする可変速度の割合を指定します。
        /// </summary>
        private double _variableVelocityRatio = 0.5;

        public IndeterminateProgressBarItem()
        {
            InitializeComponent();

            TransformGroup t = ellipse.RenderTransform as TransformGroup;
            // Relies on the ellipse's RenderTransform being a TransformGroup whose third child is
            // a TranslateTransform; this is the transform moved on each frame.
            this.TranslateTransform = t.Children[2] as System.Windows.Media.TranslateTransform;

            // The dot stays hidden until the timeline's opacity keyframe shows it.
            this.Opacity = 0;

            Loaded += IndeterminateProgressBarItem_Loaded;
            Unloaded += IndeterminateProgressBarItem_Unloaded;
        }

        private void IndeterminateProgressBarItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Rendering is a static event, so subscribing only while loaded keeps unloaded items
            // from being updated and kept alive by it.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void IndeterminateProgressBarItem_Unloaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            FrameworkElement parent = this.Parent as FrameworkElement;

            // The sweep distance keeps the dot inside the parent: with a 200-wide panel and a
            // 7-wide dot it is 193.
            double translateRangeX = parent.ActualWidth - this.ActualWidth;

            double xVariableRatio = this._variableVelocityRatio;
            double xConstantRatio = 1.0 - xVariableRatio;

            double constant = translateRangeX * xConstantRatio * this.ConstantVelocity;
            double variable = translateRangeX * xVariableRatio * this.VariableVelocity;

            // Weighted blend: with ratio 0.45 and both values at 0.5, X = 193 × 0.55 × 0.5 + 193 ×
            // 0.45 × 0.5 = 96.5, the middle. Both values at 0 give the left edge and both at 1
            // give the right edge.
            this.TranslateTransform.X = constant + variable;
        }

        public Timeline GetVelocityAnimation(double variableVelocityRatio, TimeSpan duringTime, TimeSpan constantTime, TimeSpan delayTime)
        {
            this.Opacity = 0;

            // Stored for the Rendering handler, which reads it on every frame.
            this._variableVelocityRatio = variableVelocityRatio;

            TimeSpan startValue = TimeSpan.FromMilliseconds(0);
            TimeSpan halfDuringTime = TimeSpan.FromMilliseconds(duringTime.TotalMilliseconds / 2);
            TimeSpan halfConstantTime = TimeSpan.FromMilliseconds(constantTime.TotalMilliseconds / 2);
            TimeSpan currentTime = startValue;

            ParallelTimeline t = new ParallelTimeline();

            //横方向への移動のアニメーション開始
            DoubleAnimationUsingKeyFrames canimation = new DoubleAnimationUsingKeyFrames();
            DoubleAnimationUsingKeyFrames vanimation = new DoubleAnimationUsingKeyFrames();

            Storyboard.SetTarget(canimation, this);
            Storyboard.SetTarget(vanimation, this);

            // 定数速度か変数速度へのアニメーション指定
            Storyboard.SetTargetProperty(canimation, new PropertyPath(ConstantVelocityProperty));
            Storyboard.SetTargetProperty(vanimation, new PropertyPath(VariableVelocityProperty));

            canimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(startValue)));
            // Before the delay the variable value sits at 1.0 while the opacity is 0, so that
            // offset is never seen.
            vanimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(startValue)));

            //Opacityのアニメーション
            DoubleAnimationUsingKeyFrames opacityAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(opacityAnimation, this);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));

            opacityAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(startValue)));

            currentTime += delayTime;
            opacityAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(currentTime)));

            canimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(currentTime)));
            vanimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(currentTime)));

            currentTime += halfDuringTime;

            canimation.KeyFrames.Add(new LinearDoubleKeyFrame(0.5, KeyTime.FromTimeSpan(currentTime)));

            // The variable part eases out to 0.5 by half of ConstantDuring before mid-sweep, holds
            // there until half of ConstantDuring after it, then eases in to 1.0. With a 200 ms
            // delay, During 1700 and ConstantDuring 1200, its keyframes fall at 200, 450, 1650 and
            // 1900 ms, while the constant part runs linearly from 0 to 1 between 200 and 1900 ms.
            vanimation.KeyFrames.Add(new EasingDoubleKeyFrame(0.5, KeyTime.FromTimeSpan(currentTime - halfConstantTime), 
                new PowerEase() { EasingMode = EasingMode.EaseOut }));
            vanimation.KeyFrames.Add(new LinearDoubleKeyFrame(0.5, KeyTime.FromTimeSpan(currentTime + halfConstantTime)));

            currentTime += halfDuringTime;
            canimation.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(currentTime)));
            vanimation.KeyFrames.Add(new EasingDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(currentTime),
                new PowerEase() { EasingMode = EasingMode.EaseIn }));

            // The dot disappears when both values reach 1.0, at the delay plus During.
            opacityAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(currentTime)));

            t.Children.Add(canimation);
            t.Children.Add(vanimation);
            t.Children.Add(opacityAnimation);
            return t;
        }
    }
}
