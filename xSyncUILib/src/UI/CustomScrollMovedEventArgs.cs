/*
 * Carries the scroll rate, read-only after construction; the constructor stores the value as
 * given, without clamping it to a range.
 */
namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomScrollMovedイベントの引数
    /// </summary>
    public class CustomScrollMovedEventArgs
    {
        /// <summary>
        /// スクロール移動量
        /// 0～1
        /// 0：SCROLLBART下端
        /// 1：SCROLLBART上端
        /// </summary>
        public double MovedRate { get; private set; }

        public CustomScrollMovedEventArgs(double rate)
        {
            this.MovedRate = rate;
        }
    }
}
