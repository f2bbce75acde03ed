using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility.Native;
using Xunit;

namespace xSyncClassroom.Tests.UILib
{
    public class NativeStructTests
    {
        [Fact]
        public void RECT_ToRect_uses_right_and_bottom_as_edges()
        {
            var rect = new RECT { Left = -100, Top = 20, Right = 300, Bottom = 220 };
            Assert.Equal(new Rect(-100, 20, 400, 200), rect.ToRect());
        }
    }
}
