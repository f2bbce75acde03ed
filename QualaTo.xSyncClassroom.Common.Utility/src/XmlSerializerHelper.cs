/*
 * Keeps one XmlSerializer per type in a static dictionary shared by the whole process, building it
 * on the first request for that type and returning the same instance afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public class XmlSerializerHelper
    {
        /// <summary>
        /// Entries are never removed, so each serializer lives as long as the process.
        /// </summary>
        private static Dictionary<Type, XmlSerializer> XmlSerializerList = new Dictionary<Type, XmlSerializer>(); 

        /// <summary>
        /// シリアライザーを取得するメソッド
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static XmlSerializer GetXmlSerializer<T>()
        { 
            if (!XmlSerializerList.ContainsKey(typeof(T)))
            {
                // Only the first request for a given T pays the cost of building the serializer.
                XmlSerializerList[typeof(T)] = new XmlSerializer(typeof(T));
            }
            return XmlSerializerList[typeof(T)];
        }
    }
}
