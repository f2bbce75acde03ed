/*
 * Plain 2D geometry for layout: distances, midpoints, slopes, line intersection, angle conversion
 * and normalization, clamping into a rectangle, and fitting and centering sizes while keeping
 * their aspect ratio. Every method is static and returns a new Point, Size, Rect or double without
 * touching shared state. The fitting path chains together: UniformRect calls UniformSize for the
 * largest same-aspect size inside the target, then CalculateCenteringPoint to centre it, then
 * offsets by the target's location. Scaling is the shared primitive that multiplies a point, size
 * or rect by one factor.
 */
using System;
using System.Linq;
using System.Windows;

namespace Dorlaren.xSyncUILib.Utility
{
    public class CalculateHelper
    {
        /// <summary>
        /// 傾きを計算する
        /// </summary>
        /// <param name="vec1">ベクトル１</param>
        /// <param name="vec2">ベクトル２</param>
        /// <returns>傾き</returns>
        public static double CalculateLean(Vector vec1, Vector vec2)
        {
            // Equal X values (a vertical pair or identical points) return 0 instead of dividing by
            // zero. Otherwise the result is (vec2.Y - vec1.Y) / (vec1.X - vec2.X), the negative of
            // dy/dx: (0,0) and (1,1) give -1.
            if (vec1.X == vec2.X) return 0;
            return (vec2.Y - vec1.Y) / (vec1.X - vec2.X);
        }

        /// <summary>
        /// 距離を計算する
        /// </summary>
        /// <param name="vec1">ベクトル１</param>
        /// <param name="vec2">ベクトル２</param>
        /// <returns>距離</returns>
        public static double CalculateDistance(Vector vec1, Vector vec2)
        {
            return Math.Sqrt(((vec1.X - vec2.X) * (vec1.X - vec2.X)) + ((vec1.Y - vec2.Y) * (vec1.Y - vec2.Y)));
        }

        /// <summary>
        /// 距離を計算する
        /// </summary>
        /// <param name="p1">点１</param>
        /// <param name="p2">点２</param>
        /// <returns>距離</returns>
        public static double CalculateDistance(Point p1, Point p2)
        {
            return Math.Sqrt(((p1.X - p2.X) * (p1.X - p2.X)) + ((p1.Y - p2.Y) * (p1.Y - p2.Y)));
        }

        /// <summary>
        /// 中心点を計算する
        /// </summary>
        /// <param name="point1">点１</param>
        /// <param name="point2">点２</param>
        /// <returns>中心点</returns>
        public static Point CalculateCenterPoint(Point point1, Point point2)
        {
            double x = (point1.X + point2.X) / 2;
            double y = (point1.Y + point2.Y) / 2;

            return new Point(x, y);
        }

        /// <summary>
        /// 中心点を計算する
        /// </summary>
        /// <param name="width">横幅</param>
        /// <param name="height">縦幅</param>
        /// <returns>中心点</returns>
        public static Point CalculateCenterPoint(double width, double height)
        {
            double x = width / 2;
            double y = height / 2;

            return new Point(x, y);
        }

        /// <summary>
        /// 交点を計算する
        /// </summary>
        /// <param name="p1a">線分１の始点</param>
        /// <param name="p1b">線分１の終点</param>
        /// <param name="p2a">線分２の始点</param>
        /// <param name="p2b">線分２の終点</param>
        public static Point CalculateIntersection(Point p1a, Point p1b, Point p2a, Point p2b)
        {
            double s, t;

            s = ((p2b.X - p2a.X) * (p1a.Y - p2a.Y) - (p2b.Y - p2a.Y) * (p1a.X - p2a.X)) / 2.0;
            t = ((p2b.X - p2a.X) * (p2a.Y - p1b.Y) - (p2b.Y - p2a.Y) * (p2a.X - p1b.X)) / 2.0;

            // The lines are treated as infinite, so the point can lie outside both segments;
            // parallel lines make s + t zero and the coordinates come out non-finite.
            double x = p1a.X + ((p1b.X - p1a.X) * s / (s + t));
            double y = p1a.Y + ((p1b.Y - p1a.Y) * s / (s + t));

            return new Point(x, y);
        }

        public static Point TrancelatePoint(Point srcPoint, Size srcAreaSize, Size dstAreaSize)
        {
            // Each axis uses its own ratio: (100,200) mapped from 1920x1080 into 960x540 becomes
            // (50,100).
            double width = dstAreaSize.Width / srcAreaSize.Width;
            double height = dstAreaSize.Height / srcAreaSize.Height;

            return new Point(srcPoint.X * width, srcPoint.Y * height);
        }

        public static Point CalculateCenteringPoint(double srcw, double srch, double dstw, double dsth)
        {
            // This is the top-left offset that centres src inside dst, and it is negative when src
            // is larger: 100x50 in 300x150 gives (100,50).
            double width = (dstw - srcw) / 2.0;
            double height = (dsth - srch) / 2.0;
            return new Point(width, height);
        }

        public static Point CalculateCenteringPoint(Size src, Size dst)
        {
            return CalculateCenteringPoint(src.Width, src.Height, dst.Width, dst.Height);
        }

        public static Point CalculateMoveInRect(Rect rect, Point point)
        {
            // Point is a struct, so this is a copy; each axis is pulled to the nearest edge, e.g.
            // (-5,300) in (0,0,100,200) becomes (0,200).
            Point returnPoint = point;
            // [20150304] 表示領域に収まるようにする
            if (returnPoint.X < rect.Left)
            {
                returnPoint.X = rect.Left;
            }
            if (returnPoint.X > rect.Right)
            {
                returnPoint.X = rect.Right;
            }
            if (returnPoint.Y < rect.Top)
            {
                returnPoint.Y = rect.Top;
            }
            if (returnPoint.Y > rect.Bottom)
            {
                returnPoint.Y = rect.Bottom;
            }
            return returnPoint;
        }

        public static double CalculateCosin(Point pointA1, Point pointA2, Point pointB1, Point pointB2)
        {
            double aX = pointA1.X - pointA2.X;
            double aY = pointA1.Y - pointA2.Y;
            double bX = pointB1.X - pointB2.X;
            double bY = pointB1.Y - pointB2.Y;
            // The result is the dot product of A1−A2 and B1−B2 and grows with both lengths: (2,0)
            // and (3,4) give 6.
            return (aX * bX) + (aY * bY);
        }

        public static double CalculateInnerProduct(double vecX1, double vecY1, double vecX2, double vecY2)
        {
            return vecX1 * vecX2 + vecY1 * vecY2;
        }

        public static double CalculateOuterProduct(double vecX1, double vecY1, double vecX2, double vecY2)
        {
            return vecX1 * vecY2 - vecY1 * vecX2;
        }

        public static double ToRadian(double degree)
        {
            return degree * (Math.PI / 180.0);
        }

        public static double ToDegree(double radian)
        {
            return radian * (180.0 / Math.PI);
        }

        public static double ToDegree(Vector vector)
        {
            // Atan2 gets X first, so the angle runs from the +Y axis toward +X: (0,1) gives 0,
            // (1,0) gives 90, (-1,0) gives -90 and is normalized to 270.
            return NormalizeAngle(ToDegree(Math.Atan2(vector.X, vector.Y)));
        }

        public static double CalculateDegree(Point origin, Point p1, Point p2)
        {
            // Both vectors point from the given points toward origin. The dot and cross products
            // act as cosine and sine, so Atan2 yields the signed angle from vec1 to vec2 in
            // (-180,180]. For example, origin (0,0), p1 (1,0) and p2 (0,1) give 90.
            Vector vec1 = new Vector(origin.X - p1.X, origin.Y - p1.Y);
            Vector vec2 = new Vector(origin.X - p2.X, origin.Y - p2.Y);

            double cos = CalculateInnerProduct(vec1.X, vec1.Y, vec2.X, vec2.Y);
            double sin = CalculateOuterProduct(vec1.X, vec1.Y, vec2.X, vec2.Y);

            double radian = Math.Atan2(sin, cos);
            return ToDegree(radian);
        }

        public static double NormalizeAngle(double angle)
        {
            // Values in [0,360] pass unchanged, 360 included. Above 360 the remainder is kept (370
            // → 10, 720 → 0). Negatives get 360 added after values below -360 are reduced, so -30
            // → 330 and -720 → 360.
            if (angle > 360)
            {
                angle %= 360;
            }
            else if (angle < 0)
            {
                if (angle < -360)
                {
                    angle %= 360;
                }
                angle += 360;
            }

            return angle;
        }

        public static bool IsContainsSize(Size originalSize, Size targetSize)
        {
            // This is true only when the original is strictly smaller on both axes; an equal width
            // or height gives false.
            return originalSize.Width < targetSize.Width && originalSize.Height < targetSize.Height;
        }

        public static Size Resize(Size originalSize, Size targetSize)
        {
            double org = originalSize.Width / originalSize.Height;
            double target = targetSize.Width / targetSize.Height;
            var returnSize = new Size();

            // Comparing aspect ratios picks which side of the target is filled: 400x200 into
            // 300x300 fills the width with factor 0.75, giving 300x150. Equal ratios return the
            // target size itself.
            if (org > target)
            {
                double conv = targetSize.Width / originalSize.Width;
                returnSize.Width = targetSize.Width;
                returnSize.Height = originalSize.Height * conv;
            }
            else if (org < target)
            {
                double conv = targetSize.Height / originalSize.Height;
                returnSize.Width = originalSize.Width * conv;
                returnSize.Height = targetSize.Height;
            }
            else
            {
                returnSize.Width = targetSize.Width;
                returnSize.Height = targetSize.Height;
            }

            return returnSize;
        }

        public static double UniformScale(Size orgSize, Size targetSize)
        {
            // Empty or zero-sized inputs return 0 instead of dividing by zero.
            if (targetSize.IsEmpty ||
            targetSize.Width == .0 || targetSize.Height == .0 ||
            orgSize.IsEmpty ||
            orgSize.Width == .0 || orgSize.Height == .0
            )
            {
                return .0;
            }

            double xrate = targetSize.Width / orgSize.Width;
            double yrate = targetSize.Height / orgSize.Height;

            // The smaller ratio keeps the whole original inside the target: 200x100 into 100x100
            // gives min(0.5, 1) = 0.5.
            return Math.Min(xrate, yrate);
        }

        public static Size UniformSize(Size orgSize, Size targetSize)
        {
            if (targetSize.IsEmpty ||
            targetSize.Width == .0 || targetSize.Height == .0 ||
            orgSize.IsEmpty ||
            orgSize.Width == .0 || orgSize.Height == .0
            )
            {
                // Degenerate input gives a 0x0 size here, not Size.Empty as Scaling does.
                return new Size();
            }

            double xrate = targetSize.Width / orgSize.Width;
            double yrate = targetSize.Height / orgSize.Height;
            double itemscale = Math.Min(xrate, yrate);
            return new Size(orgSize.Width * itemscale, orgSize.Height * itemscale);
        }
        public static Rect UniformRect(Size orgSize, Rect targetRect)
        {
            // For example, 200x100 into rect (10,20,100,100) fits to 100x50, gets centering offset
            // (0,25), and after the rect's location is added lands at (10,45,100,50).
            var uniformSize = UniformSize(orgSize, targetRect.Size);

            var pt = CalculateCenteringPoint(uniformSize, targetRect.Size);
            var containerPoint = targetRect.Location;
            pt.Offset(containerPoint.X, containerPoint.Y);

            return new Rect(pt, uniformSize);
        }

        public static Rect GetContainsRect(Point[] points)
        {
            // Null or empty input gives Rect.Empty; otherwise the result is the axis-aligned
            // bounding box, with zero width or height when all points share that coordinate.
            if (points == null || points.Length == 0)
            {
                return Rect.Empty;
            }

            var minx = points.Min(p => p.X);
            var miny = points.Min(p => p.Y);
            var maxx = points.Max(p => p.X);
            var maxy = points.Max(p => p.Y);

            return new Rect(new Point(minx, miny), new Point(maxx, maxy));
        }

        public static Rect Scaling(Rect rect, double scale)
        {
            // An empty rect size or a zero scale becomes Size.Empty, and a Rect built from
            // Size.Empty is Rect.Empty.
            return new Rect(Scaling(rect.TopLeft, scale), Scaling(rect.Size, scale));
        }

        public static Point Scaling(Point point, double scale)
        {
            return new Point(point.X * scale, point.Y * scale);
        }

        public static Size Scaling(Size size, double scale)
        {
            // A negative scale reaches the Size constructor, which throws on negative dimensions.
            if (size.IsEmpty || scale == 0) return Size.Empty;

            return new Size(size.Width * scale, size.Height * scale);
        }
    }
}
