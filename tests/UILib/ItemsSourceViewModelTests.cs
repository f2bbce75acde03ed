/*
 * Checks that an ItemsSourceViewModel whose Value holds the int 5 survives an XmlSerializer round
 * trip through a string, keeping both its Name and its Value.
 */
using System.IO;
using System.Xml.Serialization;
using Dorlaren.xSyncUILib.UI;
using Xunit;

namespace xSyncClassroom.Tests.UILib
{
    public class ItemsSourceViewModelTests
    {
        [Fact]
        public void Object_valued_item_round_trips_through_xml()
        {
            var serializer = new XmlSerializer(typeof(ItemsSourceViewModel));
            var writer = new StringWriter();
            serializer.Serialize(writer, new ItemsSourceViewModel { Name = "a", Value = 5 });
            // The XML text written above is read back, so the asserts compare a freshly built
            // object.
            var item = (ItemsSourceViewModel)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("a", item.Name);
            Assert.Equal(5, item.Value);
        }
    }
}
