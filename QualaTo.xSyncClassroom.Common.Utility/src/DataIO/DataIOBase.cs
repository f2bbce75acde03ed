/*
 * Base class for typed data readers and writers. Write does nothing and Read returns null, so
 * subclasses override both to supply real storage.
 */
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility.DataIO
{
    // DataIOBase
    public class DataIOBase<T>
        where T : class
    {

        // XML データ保存
        public virtual void Write(T data)
        {
        }

        // XML データ取得
        public virtual T Read()
        {
            return default(T);
        }

    }

}
