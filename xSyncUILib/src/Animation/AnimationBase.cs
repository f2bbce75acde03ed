/*
 * Provides static helpers that copy an animation from the application resources and rewrite its
 * final key frame before it plays. GetStoryboard and GetKeyFrames look a key up in
 * Application.Current.Resources and return a clone, so edits never change the shared resource.
 * Both return null when there is no running Application, or when the key is missing or holds
 * another type. The Set methods then patch a named child of that copy, and AddDoubleKeyFrame
 * appends a separately loaded key-frame animation to it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.Animation
{
    public class AnimationBase
    {
        protected static void SetDoubleKeyFrame(ParallelTimeline storyboard, string name, double val)
        {
            // Only direct children are searched. The first one whose Name matches, has the
            // expected key-frame type and holds at least one frame gets its last frame changed; if
            // none qualifies, the storyboard is left as it was.
            foreach(Timeline timeLine in storyboard.Children)
            {
                if (timeLine.Name != name)
                    continue;

                var kFrameAnimation = timeLine as DoubleAnimationUsingKeyFrames;
                if (kFrameAnimation == null || kFrameAnimation.KeyFrames.Count == 0)
                    continue;

                kFrameAnimation.KeyFrames[kFrameAnimation.KeyFrames.Count - 1].Value = val;
                break;
            }
        }
        protected static void SetDoubleKeyFrame(ParallelTimeline storyboard, string name, double val, TimeSpan duration)
        {
            foreach (Timeline timeLine in storyboard.Children)
            {
                if (timeLine.Name != name)
                    continue;

                var kFrameAnimation = timeLine as DoubleAnimationUsingKeyFrames;
                if (kFrameAnimation == null || kFrameAnimation.KeyFrames.Count == 0)
                    continue;

                var anime = kFrameAnimation.KeyFrames[kFrameAnimation.KeyFrames.Count - 1];
                anime.Value = val;
                // Assigning a TimeSpan converts it to a KeyTime, so the last frame is reached at
                // that offset; e.g. 200 ms makes the value arrive at val 200 ms after the timeline
                // starts.
                anime.KeyTime = duration;
                break;
            }
        }
        protected static void SetThicknessKeyFrame(ParallelTimeline storyboard, string name, Thickness val)
        {
            foreach (Timeline timeLine in storyboard.Children)
            {
                if (timeLine.Name != name)
                    continue;

                var kFrameAnimation = timeLine as ThicknessAnimationUsingKeyFrames;
                if (kFrameAnimation == null || kFrameAnimation.KeyFrames.Count == 0)
                    continue;

                kFrameAnimation.KeyFrames[kFrameAnimation.KeyFrames.Count - 1].Value = val;
                break;
            }
        }
        protected static void SetColorKeyFrame(ParallelTimeline storyboard, string name, Color val)
        {
            foreach (Timeline timeLine in storyboard.Children)
            {
                if (timeLine.Name != name)
                    continue;

                var kFrameAnimation = timeLine as ColorAnimationUsingKeyFrames;
                if (kFrameAnimation == null || kFrameAnimation.KeyFrames.Count == 0)
                    continue;

                kFrameAnimation.KeyFrames[kFrameAnimation.KeyFrames.Count - 1].Value = val;
                break;
            }
        }
        protected static ParallelTimeline GetStoryboard(string key)
        {
            if (Application.Current == null)
                return null;
            
            var resource = Application.Current.Resources[key] as ParallelTimeline;
            
            return resource != null 
                ? resource.Clone() 
                : null;
        }
        protected static void AddDoubleKeyFrame(ParallelTimeline storyboard, string name, double val, TimeSpan? beginTime)
        {
            // Here name is a resource key, not a child's Name: a standalone
            // DoubleAnimationUsingKeyFrames is cloned, its BeginTime delays it within the
            // storyboard, and it is appended as a new child.
            var keyFrames = GetKeyFrames<DoubleAnimationUsingKeyFrames>(name);
            if (keyFrames == null)
                return;

            if (keyFrames.KeyFrames.Count == 0)
                return;

            keyFrames.BeginTime = beginTime;
            keyFrames.KeyFrames[keyFrames.KeyFrames.Count-1].Value = val;

            storyboard.Children.Add(keyFrames);
        }
        protected static T GetKeyFrames<T>(string key) where T : AnimationTimeline, IKeyFrameAnimation
        {
            if (Application.Current == null)
                return null;

            var resource = Application.Current.Resources[key] as T;
            return resource != null
                ? resource.Clone() as T
                : null;
        }
    }
}
