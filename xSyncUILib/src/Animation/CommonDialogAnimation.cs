/*
 * Builds the dialog-opening height storyboard from the application resource, setting the height
 * its named key frame ends on and, in the second overload, when that frame is reached; a missing
 * or non-Storyboard resource yields null.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.Animation
{
    public class CommonDialogAnimation : AnimationBase
    {
        public static Storyboard GetShowDialogHeightAnimation(double height)
        {
            var storyboard = GetStoryboard("anime_show_common_dialog_HAnimation") as Storyboard;
            if (storyboard == null)
                return null;

            SetDoubleKeyFrame(storyboard, "anime_show_common_dialog_height_frame", height);
            return storyboard;
        }

        public static Storyboard GetShowDialogHeightAnimation(double height, TimeSpan duration)
        {
            var storyboard = GetStoryboard("anime_show_common_dialog_HAnimation") as Storyboard;
            if (storyboard == null)
                return null;

            SetDoubleKeyFrame(storyboard, "anime_show_common_dialog_height_frame", height, duration);
            return storyboard;
        }
    }
}
