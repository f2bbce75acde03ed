/*
 * Holds one enquete (title, question, choice list and optional PNG screen image) as an
 * XML-serializable object, and writes itself to a folder under a file name made from its title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.DataIO;

namespace QualaTo.xSyncClassroom.Host.Enquete.Data
{
    /// <summary>
    /// アンケート情報
    /// </summary>
    [Serializable]
    public class EnqueteData
    {
        /// <summary>
        /// ファイル拡張子
        /// </summary>
        public const string EXT_ENQUETE = ".xml";

        /// <summary>
        /// タイトル（登録ファイル名にもなる）
        /// </summary>
        [XmlElement]
        public string Title { get; set; }

        /// <summary>
        /// 質問文
        /// </summary>
        [XmlElement]
        public string Question { get; set; }

        /// <summary>
        /// 回答の選択肢
        /// </summary>
        [XmlArray("Choices")]
        [XmlArrayItem("Choice")]
        public List<string> Choices { get; set; }

        /// <summary>
        /// 画面領域の画像（PNG）。無い場合はnull
        /// </summary>
        [XmlElement]
        public byte[] ScreenImage { get; set; }

        /// <summary>
        /// Choices starts as an empty list, so a new enquete can be looped over without a null
        /// check, as the edit dialog's constructor does.
        /// </summary>
        public EnqueteData()
        {
            Choices = new List<string>();
        }

        /// <summary>
        /// アンケートを登録する：タイトルから作ったファイル名で指定フォルダーに書き出す
        /// </summary>
        /// <param name="folderPath">登録先フォルダー（CommonDefine.EnqueteFolderPath）</param>
        /// <returns>書き出したファイルのパス</returns>
        public string Regist(string folderPath)
        {
            // The path depends only on the folder and Title, so two enquetes whose titles give the
            // same file name share one path.
            string filePath = Path.Combine(folderPath, StorageHelper.ValidFileName(Title) + EXT_ENQUETE);
            new DataIOXmlFileStream<EnqueteData>(filePath).Write(this);
            return filePath;
        }
    }
}
