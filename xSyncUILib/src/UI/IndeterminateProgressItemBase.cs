/*
 * Declares the two progress values an item animates, each defaulting to 0.0. Storyboards target
 * them as dependency properties, and the derived item reads them on every frame to place its dot.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// <see cref="IndeterminateProgressBarItem"/>の拡張に利用
    /// </summary>
    public class IndeterminateProgressItemBase : UserControl
    {
        #region ConstantVelocityProperty

        /// <summary>
        /// Progress of the constant-speed part, animated linearly from 0 to 1 across one sweep.
        /// </summary>
        public static readonly DependencyProperty ConstantVelocityProperty =
            DependencyProperty.Register("ConstantVelocity", typeof(double), typeof(IndeterminateProgressItemBase), new PropertyMetadata(0.0));

        /// <summary>
        /// 定常速度
        /// </summary>
        public double ConstantVelocity
        {
            get { return (double)GetValue(ConstantVelocityProperty); }
            set { SetValue(ConstantVelocityProperty, value); }
        }
        #endregion
        #region VariableVelocityProperty

        /// <summary>
        /// Progress of the eased part, which slows down and holds at 0.5 in the middle of the
        /// sweep.
        /// </summary>
        public static readonly DependencyProperty VariableVelocityProperty =
            DependencyProperty.Register("VariableVelocity", typeof(double), typeof(IndeterminateProgressItemBase), new PropertyMetadata(0.0));

        /// <summary>
        /// 可変速度
        /// </summary>
        public double VariableVelocity
        {
            get { return (double)GetValue(VariableVelocityProperty); }
            set { SetValue(VariableVelocityProperty, value); }
        }
        #endregion
    }
}
