using System;
using QualaTo.xSyncClassroom.Common.Utility.Native;
using Xunit;

namespace xSyncClassroom.Tests.UILib
{
    public class NativeMethodTests
    {
        [Theory]
        [InlineData(0xFF515780L, true)]   // touch: signature plus the touch bit
        [InlineData(0xFF515700L, true)]   // pen: signature alone
        [InlineData(0xFF5157FFL, true)]   // the low byte carries other data and is ignored
        [InlineData(0x00000000L, false)]  // a real mouse
        [InlineData(0xFF515600L, false)]  // a near miss of the signature
        [InlineData(0x7FFFFFFFFF515780L, true)] // only the lower 32 bits count in a 64-bit process
        public void Extra_info_with_the_pen_touch_signature_marks_a_promoted_mouse_message(long extraInfo, bool expected)
        {
            if (IntPtr.Size == 4 && (extraInfo > uint.MaxValue))
            {
                return; // a 32-bit process cannot hold the 64-bit value
            }
            var ptr = IntPtr.Size == 4 ? new IntPtr(unchecked((int)(uint)extraInfo)) : new IntPtr(extraInfo);
            Assert.Equal(expected, NativeMethod.IsPenOrTouchExtraInfo(ptr));
        }
    }
}
