/*
 * Unit tests for the CalculateHelper geometry functions on WPF Point, Rect, Size and Vector
 * values: distance and midpoint, line intersection, clamping a point into a rectangle, angle
 * normalisation, aspect-preserving resize and scale, lean, bounding rectangle and size scaling.
 * Each test feeds fixed inputs and checks the result. Comparisons that pass 10 as the third
 * argument allow rounding beyond ten decimal places.
 */
using System.Windows;
using Dorlaren.xSyncUILib.Utility;
using Xunit;

namespace xSyncClassroom.Tests.UILib
{
    public class CalculateHelperTests
    {
        [Fact]
        public void Distance_and_center_of_two_points()
        {
            // A 3-4-5 right triangle, so the distance is exactly 5, and the centre is the mean of
            // each coordinate, (0+3)/2 and (0+4)/2.
            Assert.Equal(5.0, CalculateHelper.CalculateDistance(new Point(0, 0), new Point(3, 4)), 10);
            Assert.Equal(new Point(1.5, 2), CalculateHelper.CalculateCenterPoint(new Point(0, 0), new Point(3, 4)));
        }

        [Fact]
        public void Intersection_of_the_diagonals_of_a_square_is_its_center()
        {
            // The two diagonals of the 10 by 10 square cross halfway along both, at (5, 5).
            var p = CalculateHelper.CalculateIntersection(new Point(0, 0), new Point(10, 10), new Point(0, 10), new Point(10, 0));
            Assert.Equal(5.0, p.X, 10);
            Assert.Equal(5.0, p.Y, 10);
        }

        /// <summary>
        /// Each axis is clamped on its own, x into 0..100 and y into 0..80, so (120, 90) is clamped
        /// on both axes and lands on the corner (100, 80).
        /// </summary>
        [Theory]
        [InlineData(-20, 50, 0, 50)]    // left of the rect
        [InlineData(150, 50, 100, 50)]  // right of the rect
        [InlineData(50, -5, 50, 0)]     // above
        [InlineData(120, 90, 100, 80)]  // outside a corner lands on the corner
        [InlineData(40, 40, 40, 40)]    // inside stays
        public void MoveInRect_clamps_each_axis(double x, double y, double ex, double ey)
        {
            var r = CalculateHelper.CalculateMoveInRect(new Rect(0, 0, 100, 80), new Point(x, y));
            Assert.Equal(new Point(ex, ey), r);
        }

        /// <summary>
        /// The rows pin the edge cases: exactly 360 stays 360, while 720 and -360 give 0, and -450
        /// + 2 × 360 = 270.
        /// </summary>
        [Theory]
        [InlineData(370, 10)]
        [InlineData(360, 360)]
        [InlineData(720, 0)]
        [InlineData(-90, 270)]
        [InlineData(-360, 0)]
        [InlineData(-450, 270)]
        public void NormalizeAngle_brings_angles_into_0_to_360(double angle, double expected)
        {
            Assert.Equal(expected, CalculateHelper.NormalizeAngle(angle), 10);
        }

        /// <summary>
        /// For 400x200 into 100x100 the width ratio 0.25 is smaller than the height ratio 0.5, so
        /// 400x200 × 0.25 gives 100x50.
        /// </summary>
        [Theory]
        [InlineData(400, 200, 100, 100, 100, 50)]  // wider than target: fit width
        [InlineData(100, 400, 100, 100, 25, 100)]  // taller than target: fit height
        [InlineData(50, 50, 100, 100, 100, 100)]   // same aspect: target size
        public void Resize_keeps_the_aspect_ratio(double w, double h, double tw, double th, double ew, double eh)
        {
            var s = CalculateHelper.Resize(new Size(w, h), new Size(tw, th));
            Assert.Equal(ew, s.Width, 10);
            Assert.Equal(eh, s.Height, 10);
        }

        [Fact]
        public void UniformScale_takes_the_smaller_ratio_and_0_for_zero_sizes()
        {
            // min(100/200, 100/100) = 0.5; a source with zero width is expected to give 0.
            Assert.Equal(0.5, CalculateHelper.UniformScale(new Size(200, 100), new Size(100, 100)), 10);
            Assert.Equal(0.0, CalculateHelper.UniformScale(new Size(0, 100), new Size(100, 100)));
        }

        [Fact]
        public void UniformRect_centres_the_fitted_size_in_the_target()
        {
            // The fitted size is 100x50, centred vertically in the 100 high target: 20 + (100 -
            // 50) / 2 = 45.
            var r = CalculateHelper.UniformRect(new Size(200, 100), new Rect(10, 20, 100, 100));
            Assert.Equal(new Rect(10, 45, 100, 50), r);
        }

        [Fact]
        public void Lean_is_0_for_a_vertical_pair_and_sign_flipped_otherwise()
        {
            // Equal X values give 0; the second pair rises 2 over 2, a slope of 1, and the
            // expected result is -1.
            Assert.Equal(0.0, CalculateHelper.CalculateLean(new Vector(1, 0), new Vector(1, 5)));
            Assert.Equal(-1.0, CalculateHelper.CalculateLean(new Vector(0, 0), new Vector(2, 2)), 10);
        }

        [Fact]
        public void GetContainsRect_spans_all_points_and_is_empty_without_points()
        {
            // The expected rectangle runs from the smallest x and y (-2, 1) to the largest (5, 7),
            // even though no single point has both.
            var r = CalculateHelper.GetContainsRect(new[] { new Point(5, 1), new Point(-2, 7), new Point(3, 3) });
            Assert.Equal(new Rect(new Point(-2, 1), new Point(5, 7)), r);
            Assert.True(CalculateHelper.GetContainsRect(new Point[0]).IsEmpty);
        }

        [Fact]
        public void Scaling_a_size_by_zero_gives_Empty()
        {
            // Both sides are multiplied by the factor; a factor of 0 is expected to give
            // Size.Empty rather than a 0x0 size.
            Assert.Equal(new Size(20, 10), CalculateHelper.Scaling(new Size(10, 5), 2));
            Assert.True(CalculateHelper.Scaling(new Size(10, 5), 0).IsEmpty);
        }
    }
}
