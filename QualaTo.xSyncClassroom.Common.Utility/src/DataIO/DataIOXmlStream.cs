/*
 * Converts T to and from XML through the serializer returned by XmlSerializerHelper, using a
 * stream that derived classes supply through IOStream. The public Read and Write first call the
 * empty base members and then delegate to the protected XmlRead and XmlWrite. Subclasses such as
 * the file variant reuse XmlRead and XmlWrite with their own streams or writers. Output is always
 * indented and declared as UTF-8.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility.DataIO
{
    // XmlString
    public class DataIOXmlStream<T> : DataIOBase<T>
        where T : class
    {

        // 入出力ストリーム
        protected Stream IOStream { get; set; }


        // XML データ取得
        public override T Read()
        {
            base.Read();

            // IOStream must be assigned by a derived class before this call, and reading starts at
            // the stream's current position.
            return XmlRead(IOStream);
        }

        // XML データ保存
        public override void Write(T data)
        {
            // データの書き込み
            base.Write(data);

            XmlWrite(IOStream, data);
        }


        // XML データ取得
        protected virtual T XmlRead(Stream stream)
        {
            return (T)XmlSerializerHelper.GetXmlSerializer<T>().Deserialize(stream);
        }

        // XML ファイル出力
        protected virtual bool XmlWrite(Stream stream, T data)
        {
            var settings = new System.Xml.XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            // Disposing the XmlWriter flushes the XML into the stream, and with default settings
            // it leaves the stream itself open.
            using (XmlWriter xw = XmlWriter.Create(stream, settings))
            {
                XmlSerializerHelper.GetXmlSerializer<T>().Serialize(xw, data);
            }
            // Always returns true; any failure surfaces as an exception instead.
            return true;
        }


        // UTF-8使用時

        // XML ファイル出力
        protected virtual bool XmlWrite(StringWriter writer, T data)
        {
            var settings = new System.Xml.XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            // The Encoding setting has no effect on a TextWriter target, because the declaration
            // takes the writer's own Encoding; that is why the file class passes a
            // StringWriterUTF8.
            using (XmlWriter xw = XmlWriter.Create(writer, settings))
            {
                XmlSerializerHelper.GetXmlSerializer<T>().Serialize(xw, data);
            }
            return true;
        }

    }

}
