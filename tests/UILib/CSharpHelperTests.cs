using System;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace xSyncClassroom.Tests.UILib
{
    public class CSharpHelperTests
    {
        private class Item
        {
            public string Text { get; set; }
            public int Count;
        }

        [Fact]
        public void GetName_returns_the_member_name_without_evaluating()
        {
            Item item = null;
            // item is null: reading item.Text would throw, so the name must come from the expression alone.
            Assert.Equal("Text", CSharpHelper.GetName(() => item.Text));
        }

        [Fact]
        public void GetName_sees_through_a_boxing_conversion()
        {
            var item = new Item();
            Assert.Equal("Count", CSharpHelper.GetName<object>(() => item.Count));
        }

        [Fact]
        public void GetName_refuses_an_expression_that_names_no_member()
        {
            Assert.Throws<ArgumentException>(() => CSharpHelper.GetName(() => "literal"));
        }
    }
}
