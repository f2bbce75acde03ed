/*
 * Returns notification storyboards with one keyframe value filled in. Each method fetches a
 * storyboard by key through the base class, returns null if it is absent or not a Storyboard, and
 * sets the named double keyframe to the caller's value before handing it back.
 */
using System.Windows.Media.Animation;

using Dorlaren.xSyncUILib.Animation;


namespace Dorlaren.xSyncUILib.UI.Animation
{
    /// <summary>
    /// NotificationView のアニメーションを提供します
    /// </summary>
    public class NotificationAnimation : AnimationBase
    {
        /// <summary>
        /// Slide用のアニメーションを取得する
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static Storyboard GetSlideAnimation(double x)
        {
            // The as cast yields null both for a missing key and for a resource of another type;
            // callers must handle null.
            Storyboard sb = GetStoryboard("anime_notification_slide") as Storyboard;
            if (sb == null) return null;
            SetDoubleKeyFrame(sb, "anime_notification_slide_X", x);
            return sb;
        }


        /// <summary>
        /// Fade用のアニメーションを取得する
        /// </summary>
        /// <param name="opacity"></param>
        /// <returns></returns>
        public static Storyboard GetFadeAnimation(double opacity)
        {
            Storyboard sb = GetStoryboard("anime_notification_fade") as Storyboard;
            if (sb == null) return null;
            SetDoubleKeyFrame(sb, "anime_notification_fade_Animation", opacity);
            return sb;
        }
    }
}
