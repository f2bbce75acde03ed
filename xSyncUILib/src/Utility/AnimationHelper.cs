/*
 * Sets the end value of named keyframe animations inside a timeline group, and builds empty
 * keyframe animations already aimed at an element's property. The three Set methods share one
 * search. It walks the direct children in order and skips any whose Name differs. On the first
 * child of the matching keyframe type that has at least one keyframe, it overwrites the last
 * keyframe's value and stops.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.Utility
{
    public class AnimationHelper
    {
        public static void SetDoubleKeyFrame(ParallelTimeline storyboard, string name, double val)
        {
            // Only direct children are searched; nested timelines are not entered.
            for (int index = 0; index < storyboard.Children.Count; ++index)
            {
                var child = storyboard.Children[index];

                if (child.Name != name)
                    continue;

                // A child with the right name but another animation type gives null here and is
                // passed over, not treated as an error.
                var timeline = child as DoubleAnimationUsingKeyFrames;

                if (timeline != null)
                {
                    // A matching child with no keyframes is skipped, so the search goes on to
                    // later children with the same name; if none qualifies, nothing changes.
                    if (timeline.KeyFrames.Count == 0) continue;

                    timeline.KeyFrames[timeline.KeyFrames.Count - 1].Value = val;
                    break;
                }
            }
        }

        public static void SetThicknessKeyFrame(ParallelTimeline storyboard, string name, Thickness val)
        {
            for (int index = 0; index < storyboard.Children.Count; ++index)
            {
                var child = storyboard.Children[index];

                if (child.Name != name)
                    continue;

                var timeline = child as ThicknessAnimationUsingKeyFrames;

                if (timeline != null)
                {
                    if (timeline.KeyFrames.Count == 0) continue;

                    timeline.KeyFrames[timeline.KeyFrames.Count - 1].Value = val;
                    break;
                }
            }
        }

        public static void SetColorKeyFrame(ParallelTimeline storyboard, string name, Color val)
        {
            for (int index = 0; index < storyboard.Children.Count; ++index)
            {
                var child = storyboard.Children[index];

                if (child.Name != name)
                    continue;

                var timeline = child as ColorAnimationUsingKeyFrames;

                if (timeline != null)
                {
                    if (timeline.KeyFrames.Count == 0) continue;

                    timeline.KeyFrames[timeline.KeyFrames.Count - 1].Value = val;
                    break;
                }
            }
        }

        public static DoubleAnimationUsingKeyFrames GetAnimationKeyFrames(DependencyProperty property, DependencyObject target)
        {
            // The returned animation has no keyframes yet, so the caller adds them; the target and
            // property are set as Storyboard attached values, which a Storyboard reads when it
            // runs the animation.
            DoubleAnimationUsingKeyFrames returnValue = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(returnValue, target);
            Storyboard.SetTargetProperty(returnValue, new PropertyPath(property));

            return returnValue;
        }
    }
}
