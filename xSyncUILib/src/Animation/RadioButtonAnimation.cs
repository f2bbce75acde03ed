/*
 * Returns copies of the checked and unchecked resource storyboards with the named height key frame
 * set to end on the given height, so the target height is chosen at run time; each returns null
 * when its resource is missing or not a Storyboard.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.Animation
{
    public class RadioButtonAnimation : AnimationBase
    {
        public static Storyboard GetCheckedHeightAnimation(double height)
        {
            var storyboard = GetStoryboard("anime_radiobutton_checked") as Storyboard;
            if (storyboard == null)
                return null;

            SetDoubleKeyFrame(storyboard, "anime_radiobutton_checked_HeightAnimation", height);
            return storyboard;
        }
        public static Storyboard GetUnCheckedHeightAnimation(double height)
        {
            var storyboard = GetStoryboard("anime_radiobutton_unchecked") as Storyboard;
            if (storyboard == null)
                return null;

            SetDoubleKeyFrame(storyboard, "anime_radiobutton_unchecked_HeightAnimation", height);
            return storyboard;
        }
    }
}
