/*
 * Stores one object of type T as an indented UTF-8 XML file at a fixed path and reads it back,
 * reusing the serializing helpers inherited from DataIOXmlStream. Read deserializes straight from
 * a read-only file stream. Write creates the folder if needed, serializes into a UTF-8 string
 * writer and rejects an empty result. Only after that does it overwrite the file, so a
 * serialization failure leaves any existing file untouched.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace QualaTo.xSyncClassroom.Common.Utility.DataIO
{
    // XmlFileStream
    public class DataIOXmlFileStream<T> : DataIOXmlStream<T>
        where T : class
    {

        // ファイルパス
        protected string FilePath { get; set; }


        /// <summary>
        /// Leaves FilePath null, so a derived class must set it before Read or Write.
        /// </summary>
        protected DataIOXmlFileStream()
        {
        }

        public DataIOXmlFileStream(string filepath)
            : this()
        {
            this.FilePath = filepath;
        }


        // XML データ取得
        public override T Read()
        {
            //Streamを開く：
            using (var fs = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read))
            {
                //XML復元：
                return XmlRead(fs);
            }
        }

        // XML データ保存
        public override void Write(T data)
        {
            // フォルダがない場合作る
            // A bare file name has no folder part (Path.GetDirectoryName returns an empty string).
            var directory = Path.GetDirectoryName(FilePath);
            // The empty-string check skips folder creation for a bare file name, which then
            // resolves against the current directory.
            if(directory != string.Empty && !Directory.Exists(directory)){
                Directory.CreateDirectory(directory);
            }
            // Serializing to a string first means the target file is not opened, and so not
            // truncated, until the XML is complete.
            using (var stringWriter = new StringWriterUTF8())
            {
                //XML保存：
                this.XmlWrite(stringWriter, data);
                // テキストを切り出し
                var text = stringWriter.GetStringBuilder().ToString();
                if (string.IsNullOrEmpty(text))
                {
                    throw new Exception("XML serialize data is null");
                }
                // ファイルに書き込み
                using (FileStream fileStream = new FileStream(this.FilePath, FileMode.Create))
                {
                    // FileMode.Create above truncates any existing file, and StreamWriter's
                    // default encoding writes the text as UTF-8.
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        streamWriter.Write(text); 
                    }
                }
            }
        }

        // UTF8のStringWriterの作成
        protected sealed class StringWriterUTF8 : StringWriter
        {
            /// <summary>
            /// XmlWriter over a TextWriter takes the declared encoding from the writer's Encoding,
            /// which is UTF-16 for a plain StringWriter; this override makes the declaration say
            /// UTF-8.
            /// </summary>
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }

            public StringWriterUTF8()
                : base()
            { }
        }

    }






}
