/*
 * Static helpers for WPF code. They cover window handles with a per-window cache, the active
 * window and the application dispatcher, recursive searches up and down the visual and logical
 * trees, trace output of parent chains, application resource lookup, and element geometry. Handles
 * is the only shared state: GetHWND creates it on first use, and each window's Closed handler
 * removes that window's entry. The downward searches are depth first, so a match in an earlier
 * branch wins over a shallower match in a later sibling. WPF objects may only be touched from the
 * thread that owns them, and these methods read them directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class WPFHelper
    {
        /// <summary>
        /// Windowキャッシュ
        /// </summary>
        private static Dictionary<Window, IntPtr> Handles { get; set; }

        /// <summary> Windowハンドルの取得 </summary>
        public static IntPtr GetHWND(this Window window)
        {
            // A null window yields IntPtr.Zero rather than an exception, so callers must test for
            // zero.
            if (window == null)
            {
                return IntPtr.Zero;
            }

            // キャッシュ用のリスト
            // 一度取得したWindowハンドルは、閉じられるまで再計算しない
            if (Handles == null)
            {
                Handles = new Dictionary<Window, IntPtr>();
            }

            // キャッシュに未登録の場合
            if (!Handles.ContainsKey(window))
            {
                // EnsureHandle creates the native window if it does not exist yet, so a handle is
                // returned even before the window is shown. The Closed subscription below is added
                // once per cached window because it sits inside this branch.
                var helper = new WindowInteropHelper(window);
                Handles[window] = helper.EnsureHandle();

                // キャッシュからの破棄用
                window.Closed += (s, e) =>
                                 {
                                     // The check keeps the removal harmless if the entry is
                                     // already gone.
                                     if (Handles.ContainsKey(window))
                                     {
                                         Handles.Remove(window);
                                     }
                                 };
            }

            return Handles[window];
        }


        /// <summary> アクティブ状態のWindowを取得する </summary>
        public static Window GetActivWindow()
        {
            // Scans the current application's windows for the one whose IsActive is true, giving
            // null when none is active, for example while another application has focus.
            return Application.Current.Windows.OfType<Window>().SingleOrDefault(w => w.IsActive);
        }


        /// <summary> UIスレッドのディスパッチャを取得する </summary>
        public static Dispatcher GetUIDispatcher()
        {
            // Null is returned both when there is no Application and when its dispatcher is
            // shutting down or has shut down, so callers can skip posting work that would never
            // run.
            if (Application.Current == null)
            {
                return null;
            }

            var app = Application.Current;
            if (app.Dispatcher.HasShutdownStarted || app.Dispatcher.HasShutdownFinished)
            {
                return null;
            }

            return app.Dispatcher;
        }


        //
        // Visual
        //

        /// <summary> 指定された基点以下のコントロールから、指定された型のVisualを探す </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            // Each child is tested before its own subtree, and all of child 0's subtree is
            // searched before child 1, so the result is the first match in preorder, not the
            // shallowest one.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }

                // 再帰呼び出し
                T childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            // Visualが見つからなかった場合
            return null;
        }

        /// <summary> 指定された基点以下のコントロールから、指定された型のVisualを探す(depth down) </summary>
        public static T FindLastVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            // Mirrors FindVisualChild with children walked last to first, so for sibling children
            // A and B both of type T this returns B.
            for (int i = VisualTreeHelper.GetChildrenCount(obj) - 1; i >= 0; --i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }

                // 再帰呼び出し
                T childOfChild = FindLastVisualChild<T>(child);
                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            // Visualが見つからなかった場合
            return null;
        }

        /// <summary> 指定された基点以上の論理ツリーから、指定された型の親を探す(depth up) </summary>
        public static T FindLogicalParent<T>(DependencyObject obj) where T : DependencyObject
        {
            // Moves up one logical parent per call until a parent of type T is found; the start
            // object itself is never tested.
            if (obj == null)
            {
                return null;
            }

            DependencyObject parent = LogicalTreeHelper.GetParent(obj);
            if (parent != null)
            {
                if (parent is T)
                {
                    return (T)parent;
                }

                // 再帰呼び出し
                T ancestor = FindLogicalParent<T>(parent);
                if (ancestor != null)
                {
                    return ancestor;
                }
            }

            // 親が見つからなかった場合
            return null;
        }

        /// <summary> 指定された基点以下の論理ツリーから、指定された型の要素コレクションを返す </summary>
        public static List<T> GetLogicalChildCollection<T>(object parent) where T : DependencyObject
        {
            // The cast requires parent to be a DependencyObject. The list comes out in preorder,
            // each match before its own descendants.
            var logicalCollection = new List<T>();
            GetLogicalChildCollection<T>((DependencyObject)parent, ref logicalCollection);
            return logicalCollection;
        }

        /// <summary> 指定された基点以下の論理ツリーから、指定された型の要素コレクションを返す </summary>
        public static void GetLogicalChildCollection<T>(DependencyObject parent, ref List<T> logicalCollection) where T : DependencyObject
        {
            var children = LogicalTreeHelper.GetChildren(parent);
            foreach (var child in children)
            {
                // Logical children can be plain objects such as string content; those are skipped
                // and not descended into.
                if (child is DependencyObject)
                {
                    var depChild = child as DependencyObject;
                    if (child is T)
                    {
                        logicalCollection.Add((T)child);
                    }

                    // 再帰呼び出し
                    GetLogicalChildCollection<T>(depChild, ref logicalCollection);
                }
            }
        }

        /// <summary> 指定された基点以上のコントロールから、指定された型のVisualを探す(depth up) </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Same walk as FindLogicalParent but over the visual tree: the start object is not
            // tested, and null comes back once the root is passed.
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
            {
                return null;
            }

            var ancestor = parent as T;

            return ancestor ?? FindVisualParent<T>(parent);
        }

        /// <summary> 指定された基点以上のコントロールから、指定された型のVisualを探す(depth up) </summary>
        public static T FindVisualParent<T>(DependencyObject child, string searchTag) where T : FrameworkElement
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
            {
                return null;
            }

            var ancestor = parent as T;
            // Only ancestors of type T whose Tag is a non-empty string are tested, and the test is
            // a substring match, so searchTag "Row" matches a Tag of "HeaderRow". Anything else is
            // passed over and the search continues upward.
            if (!string.IsNullOrEmpty(ancestor?.Tag as string))
            {
                if ((ancestor.Tag as string).Contains(searchTag))
                {
                    return ancestor;
                }
            }

            return FindVisualParent<T>(parent, searchTag);
        }

        /// <summary> 指定したコントロールから、指定された型のVisualをすべて探す </summary>
        public static IEnumerable FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // The iterator is lazy and walks the tree only as the result is enumerated, in
            // preorder; a null start yields an empty sequence. The result is a non-generic
            // IEnumerable, so callers cast its items back to T.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); ++i)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }


        //
        // Logical Traverse
        //

        /// <summary> 指定したオブジェクトから指定されたタイプが含まれているかを確認 </summary>
        public static Boolean IsAncestorType(DependencyObject obj, List<Type> types)
        {
            // The object itself is tested first, then each logical ancestor. IsInstanceOfType lets
            // a base type in the list match derived elements, so typeof(FrameworkElement) matches
            // a Button.
            if (obj != null)
            {
                // 指定されたタイプとオブジェクトのタイプが一致したら Boolean を返却
                if (types.Exists(tp => tp.IsInstanceOfType(obj)))
                {
                    return true;
                }

                // 再帰呼び出し
                return IsAncestorType(LogicalTreeHelper.GetParent(obj), types);
            }

            return false;
        }

        public static void TraceVisualParent(DependencyObject obj)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(obj);

            // Each object is written before moving up, and the walk stops at the first object
            // without a visual parent, so the root is never printed, only the END marker.
            if (parent == null)
            {
                Trace.WriteLine("TraceVisualParent : END");
                return;
            }

            Trace.WriteLine("TraceVisualParent : " + obj);

            TraceVisualParent(parent);
        }

        public static void TraceLogicalParent(DependencyObject obj)
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(obj);

            // As in TraceVisualParent, the logical root is not printed; only the END line marks
            // it.
            if (parent == null)
            {
                Trace.WriteLine("TraceLogicalParent : END");
                return;
            }

            Trace.WriteLine("TraceLogicalParent : " + obj);

            TraceLogicalParent(parent);
        }

        public static string FindStringResource(string key, params object[] formatParams)
        {
            // A missing key or a non-string resource both give null here, and formatting is then
            // skipped.
            var value = Application.Current?.Resources[key] as string;
            if (value != null)
            {
                // Formatting runs only when arguments are passed, so a resource containing literal
                // braces can be read raw by passing none. For example, "{0} files" with 3 becomes
                // "3 files".
                if (formatParams != null && formatParams.Length > 0)
                {
                    value = string.Format(value, formatParams);
                }
            }

            return value;
        }

        public static T FindResource<T>(string key) where T : DependencyObject
        {
            // Null comes back when there is no application, the key is missing, or the resource is
            // not a T.
            return Application.Current?.Resources[key] as T;
        }

        public static Rect RectToScreen(this UIElement uiElement)
        {
            // Maps the element's top-left and bottom-right corners to screen coordinates.
            // PointToScreen needs the element to be connected to a presentation source.
            var rect = new Rect(new Point(0, 0), uiElement.RenderSize);
            return new Rect(uiElement.PointToScreen(rect.TopLeft), uiElement.PointToScreen(rect.BottomRight));
        }

        /// <summary>
        /// Tells an Unloaded that really takes the control away from one that only passes, e.g.
        /// when the control is moved to another parent and is already connected again when the
        /// event arrives. True when the sender is no longer connected to any presentation source.
        /// </summary>
        public static bool CheckControlUnloaded(object sender)
        {
            var visual = sender as Visual;
            if (visual == null)
            {
                // Only visuals take part in loading; anything else has nothing left on screen.
                return true;
            }

            return PresentationSource.FromVisual(visual) == null;
        }

        public static Rect GetRect(UIElement uiElement)
        {
            // The rect sits at 0,0 in the element's own coordinates and is sized by RenderSize,
            // which is zero before the first layout pass.
            return new Rect(uiElement.RenderSize);
        }

        public static Size GetSizeWithMargin(FrameworkElement uiElement)
        {
            // Both horizontal and both vertical margins are added to the rendered size. For
            // example, width 100 with left margin 5 and right margin 10 gives 115.
            var width = uiElement.RenderSize.Width + uiElement.Margin.Left + uiElement.Margin.Right;
            var height = uiElement.RenderSize.Height + uiElement.Margin.Top + uiElement.Margin.Bottom;

            return new Size(width, height);
        }
    }
}
