/*
 * Animates one dot of the ring by turning it from two animated values. GetVelocityAnimation builds
 * a ParallelTimeline of three key-frame animations on this item: ConstantVelocity rising linearly
 * from 0 to 1, VariableVelocity rising to the same points with easing and pausing around each
 * quarter, and Opacity, which keeps the dot hidden during its start delay. While the item is
 * loaded, a per-frame handler blends the two values by the stored ratio into a rotation angle.
 * GetVelocityAnimation also stores that ratio, so the handler uses whatever ratio the most recent
 * build passed in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// ProgressRingItem.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressRingItem : IndeterminateProgressItemBase
    {
        /// <summary>
        /// Used by the frame handler; it stays at 0.5 until GetVelocityAnimation supplies the
        /// ring's ratio.
        /// </summary>
        private double _variableVelocityRatio = 0.5;

        TranslateTransform TranslateTransform;
        RotateTransform RotateTransform;

        public ProgressRingItem()
        {
            InitializeComponent();

            // The content's RenderTransform must be a TransformGroup with a TranslateTransform at
            // index 2 and a RotateTransform at index 3; otherwise these fields end up null and
            // SetTransform and the frame handler throw.
            var rt = (this.Content as FrameworkElement).RenderTransform as TransformGroup;

            TranslateTransform = rt.Children[2] as TranslateTransform;
            RotateTransform = rt.Children[3] as RotateTransform;

            //べつに初めから見えてなくてもいいけど
            //受信Timeがくるとこ架設で、ひとまず
            //不透明度は修正しとこ
            this.Opacity = 0;

            this.Loaded += ProgressRingItem_Loaded;
            this.Unloaded += ProgressRingItem_Unloaded;
        }

        private void ProgressRingItem_Loaded(object sender, RoutedEventArgs e)
        {
            // CompositionTarget.Rendering is a static event, so subscribing only while loaded
            // stops per-frame work for dots removed from the ring.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void ProgressRingItem_Unloaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            // 720 degrees matches the two laps that GetVelocityAnimation builds.
            const double rotMax = 360 * 2;

            var variableRatio = _variableVelocityRatio;//可変速度
            var constantRatio = 1 - variableRatio;

            //角度計算
            var constantAngle = rotMax * constantRatio * ConstantVelocity;
            var variableAngle = rotMax * variableRatio * VariableVelocity;
            // Example: ratio 0.5, ConstantVelocity 0.5 and VariableVelocity 0.25 give 720 × 0.5 ×
            // 0.5 + 720 × 0.5 × 0.25 + 180 = 180 + 90 + 180 = 450 degrees.
            RotateTransform.Angle = constantAngle + variableAngle + 180;
        }

        public Timeline GetVelocityAnimation(double variableVelocityRatio, TimeSpan duringTime, TimeSpan constantTime, TimeSpan delayTime)
        {
            // Two laps, so both velocity values climb from 0 to 1 over the whole During time.
            var lapCount = 2;
            this.Opacity = 0;
            _variableVelocityRatio = variableVelocityRatio;
            ParallelTimeline pl = new ParallelTimeline();

            var stime = TimeSpan.FromMilliseconds(0);
            // With the defaults, a quarter of 2900 ms is 725 ms, and half of 1000 ms is 500 ms.
            var quarterTime = TimeSpan.FromMilliseconds(duringTime.TotalMilliseconds / 4);
            var halfConstantTime = TimeSpan.FromMilliseconds(constantTime.TotalMilliseconds / 2);
            var nowtime = stime;

            DoubleAnimationUsingKeyFrames constant = new DoubleAnimationUsingKeyFrames();
            DoubleAnimationUsingKeyFrames variable = new DoubleAnimationUsingKeyFrames();

            //アニメ適用先指定
            Storyboard.SetTarget(constant, this);
            Storyboard.SetTarget(variable, this);

            //アニメの進行先指定
            Storyboard.SetTargetProperty(constant, new PropertyPath(ConstantVelocityProperty));
            Storyboard.SetTargetProperty(variable, new PropertyPath(VariableVelocityProperty));

            // At time 0 the values are 0 and 1; they are reset to 0 and 0 once the delay ends, and
            // the dot is transparent in between.
            constant.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(stime)));
            variable.KeyFrames.Add(new DiscreteDoubleKeyFrame(1, KeyTime.FromTimeSpan(stime)));

            //透明度
            DoubleAnimationUsingKeyFrames clearAnime = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(clearAnime, this);
            Storyboard.SetTargetProperty(clearAnime, new PropertyPath(OpacityProperty));

            //透明
            clearAnime.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(stime)));
            //透明に維持しながら一定時間待つ
            nowtime += delayTime;
            // The dot becomes visible at the moment its motion starts.
            clearAnime.KeyFrames.Add(new DiscreteDoubleKeyFrame(1, KeyTime.FromTimeSpan(nowtime)));

            //立ち上がりココカラ
            constant.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(nowtime)));
            variable.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(nowtime)));

            for (int i = 0; i < lapCount; i++)
            {
                // Targets per lap: i = 0 gives 0.25 then 0.5, and i = 1 gives 0.75 then 1.0, each
                // reached one quarter time after the previous one.
                var firstRatio = (double)i / lapCount + 0.25;
                var endRatio = (double)i / lapCount + 0.5;

                nowtime += quarterTime;//再生速度
                //一定速度
                constant.KeyFrames.Add(new LinearDoubleKeyFrame(firstRatio, KeyTime.FromTimeSpan(nowtime)));

                // The eased value arrives half the linger time early, holds until half after (the
                // Linear frame to the same value), then eases in to the next point. With defaults
                // and no delay the key times are 225, 1225, 1450, 1675, 2675 and 2900 ms.
                variable.KeyFrames.Add(
                    new EasingDoubleKeyFrame(firstRatio,
                    KeyTime.FromTimeSpan(nowtime - halfConstantTime),
                    new PowerEase() { EasingMode = EasingMode.EaseOut }));

                //ずれ防止
                variable.KeyFrames.Add(
                    new LinearDoubleKeyFrame(firstRatio,
                    KeyTime.FromTimeSpan(nowtime + halfConstantTime)));

                nowtime += quarterTime;

                //一定速度
                constant.KeyFrames.Add(new LinearDoubleKeyFrame(endRatio, KeyTime.FromTimeSpan(nowtime)));

                variable.KeyFrames.Add(
                    new EasingDoubleKeyFrame(endRatio,
                        KeyTime.FromTimeSpan(nowtime),
                        new PowerEase() { EasingMode = EasingMode.EaseIn }));
            }

            //透明
            clearAnime.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(nowtime)));

            // The last key frames sit at delay + During, which sets this timeline's length and so
            // when the ring's storyboard completes.
            pl.Children.Add(constant);
            pl.Children.Add(variable);
            pl.Children.Add(clearAnime);
            return pl;
        }

        internal void SetTransform(double x, double y)
        {
            // Only the translation is set here; the rotation is left to the frame handler.
            TranslateTransform.X = x;
            TranslateTransform.Y = y;
        }
    }
}
