using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// Cmが多言語対応に使用するクラス
    /// </summary>
    [Serializable]
    public class LanguageModel
    {
        /// <summary>
        /// バージョン情報
        /// </summary>
        [XmlElement]
        public string FileVersion { get; set; }

        /// <summary>
        /// 言語名
        /// 
        /// 言語名
        /// 通常時 - {言語_大文字}-{国名_小文字}[||Simple]
        /// </summary>
        [XmlElement]
        public string LanguageName { get; set; }

        /// <summary>
        /// 学習者プロファイル設定保存ファイル用
        /// ファイル読み込み時にパスを格納
        /// </summary>
        [XmlIgnore]
        public string TempFileName { get; set; }

        /// <summary>
        /// 言語キー
        /// (Key=Value)
        /// </summary>
        [XmlElement(Type = typeof(LanguageModelSet))]
        public List<LanguageModelSet> Resources { get; set; }

        private Dictionary<string, string> dic = new Dictionary<string, string>();

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LanguageModel()
        {
            Resources = new List<LanguageModelSet>(); 
        }

        /// <summary>
        /// 文字列表現の取得
        /// </summary>
        /// <returns>
        /// 言語名を返す
        /// </returns>
        public override string ToString()
        {
            return LanguageName;
        }


        /// <summary>
        /// Resourceを展開しDictionaryを作成
        /// </summary>
        public void InitializeDictionary()
        {
            dic.Clear();
            foreach (LanguageModelSet set in Resources)
            {
                foreach (LanguageModelItem item in set.Resource)
                {
                    dic[item.Key] = item.Value;
                }
            }
        }

        /// <summary>
        /// 指定されたキーから多言語化した文字列を取得する
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>
        /// 指定したキーで定義されている文字列
        /// 見つからなかった場合はnullを返す
        /// </returns>
        public string GetString(string key)
        {
            if (!dic.ContainsKey(key))
            {
                return null;
            }
            return dic[key];
        } 
    }

    /// <summary>
    /// 言語設定セット
    /// 同じ単位での言語をまとめておく
    /// </summary>
    [Serializable]
    public class LanguageModelSet
    {
        /// <summary>
        /// 単位の名称
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// 言語単位にまとめた言語キー
        /// </summary>
        [XmlElement(Type = typeof(LanguageModelItem))]
        public List<LanguageModelItem> Resource { get; set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LanguageModelSet()
        {
            Resource = new List<LanguageModelItem>();
        }

        /// <summary>
        /// 名前を指定するコンストラクタ
        /// </summary>
        /// <param name="name">名前</param>
        public LanguageModelSet(string name) : this()
        {
            Name = name;
        }
    }

    /// <summary>
    /// 言語設定を保持するクラス
    /// </summary>
    [Serializable]
    public class LanguageModelItem
    {
        /// <summary>
        /// 名前
        /// </summary>
        [XmlAttribute("Key")]
        public string Key { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        [XmlAttribute("Value")]
        public string Value { get; set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LanguageModelItem()
        {
        }

        /// <summary>
        /// 名前と値を指定するコンストラクタ
        /// </summary>
        /// <param name="key">名前</param>
        /// <param name="value">値</param>
        public LanguageModelItem(string key, string value) : this()
        {
            Key = key;
            Value = value;
        }
    }
}
