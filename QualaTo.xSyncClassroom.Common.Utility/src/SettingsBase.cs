/*
 * Base for settings stored as XML files of type T. Subclasses supply the default file name, the
 * default model, change checks and a hook that runs after each load. The base creates the data
 * directory, writes the default file, and saves and loads models through one XmlSerializer cached
 * per instance. InitializeDirectory needs GetDefautFilename overridden to return a name: the base
 * returns null, and Path.Combine then throws outside the method's try blocks.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// 設定クラスベース
    /// </summary>
    /// <typeparam name="T">設定クラス</typeparam>
    public class SettingsBase<T>
    {
        /// <summary>
        /// UTF-8のStringWriter
        /// </summary>
        public sealed class StringWriterUTF8 : StringWriter
        {
            /// <summary>
            /// An XmlWriter over a TextWriter takes its declaration encoding from the writer's
            /// Encoding rather than from XmlWriterSettings. Returning UTF8 here makes the
            /// declaration say utf-8 instead of the StringWriter default, UTF-16.
            /// </summary>
            public override Encoding Encoding
            {
                get
                {
                    return Encoding.UTF8;
                }
            }
        }

        /// <summary>
        /// Created on first use by GetSerializer and kept for this instance only.
        /// </summary>
        private XmlSerializer serializer;

        /// <summary>
        /// 現在の設定保存用デフォルトファイル名を返す
        /// </summary>
        /// <returns>現在の設定保存用デフォルトファイル名</returns>
        protected virtual string GetDefautFilename()
        {
            // Also used by LoadDirectory to pick which file goes first in its list.
            return null;
        }

        /// <summary>
        /// 指定した型のデフォルト値を返す。
        /// 特殊なスクリプトを埋め込める。
        /// </summary>
        /// <returns>デフォルト値</returns>
        public virtual T GetDefualt()
        {
            return default(T); 
        }

        /// <summary>
        /// 指定の物が更新されるかを判定する。
        /// 実装しないと更新無しで返す。
        /// </summary>
        /// <param name="model"></param>
        /// <returns>True なら変更無し、False なら変更あり</returns>
        public virtual bool CheckUpdate(T model)
        {
            // The sense is inverted: true means no change and false means a change.
            return true;
        }

        /// <summary>
        /// タブレット設定情報を更新する
        /// </summary>
        /// <param name="model"></param>
        public virtual void Update(T model)
        {
        }

        /// <summary>
        /// このオブジェクト用のデータディレクトリと既定のファイルを作る
        /// </summary>
        /// <param name="dirPath">データディレクトリのパス</param>
        /// <param name="initDefault">既定のファイルを初期化するかどうかのフラグ</param>
        /// <param name="isEveryone">Everyoneユーザーにフルコントロールの権限を与えるかどうか</param>
        /// <returns></returns>
        public virtual bool InitializeDirectory(string dirPath, bool initDefault, bool isEveryone)
        {
            // ディレクトリを作成する
            try
            {
                // An existing directory is left as it is, so isEveryone only affects a folder
                // created by this call.
                if (Directory.Exists(dirPath) == false)
                {
                    // Everyoneユーザーにフルコントロール権限を与える
                    if (isEveryone)
                    {
                        StorageHelper.CreateDirectory(dirPath);
                    }
                    else
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure creating the folder or setting its access returns false, and no
                // default file is written.
                return false;
            }

            // initDefaultがfalseの場合、既定ファイルが存在すれば処理は終わり
            string defaultFileName = Path.Combine(dirPath, GetDefautFilename());
            // With initDefault true, the default file is always rewritten. With false, it is
            // written only when missing.
            if (initDefault || (!File.Exists(defaultFileName)))
            {
                // 持っているデフォルトのモデルを取得する
                T model = GetDefualt();
                try
                {
                    // ファイルを保存する
                    Save(defaultFileName, model);
                }
                catch (Exception)
                {
                    // A failed save returns false. A directory created above stays in place.
                    return false;
                }
            }

            return true; 
        }

        /// <summary>
        /// オブジェクトのシリアライザを返す。
        /// </summary>
        /// <returns></returns>
        protected XmlSerializer GetSerializer()
        {
            // serializerはインスタンス毎
            if (serializer == null)
            {
                // Building an XmlSerializer generates serialization code for T, which is costly,
                // so it is done once and reused.
                serializer = new XmlSerializer(typeof(T));
            }
            return serializer;
        }

        /// <summary>
        /// モデルを指定ファイルに保存する
        /// </summary>
        /// <param name="filePath">保管先ファイルのへのパス</param>
        /// <param name="model">保存対象のモデル</param>
        public void Save(string filePath, T model)
        {
            //XML出力時にencoding属性に"utf-16"が出力されてしまうのを回避
            using (StringWriterUTF8 sw = new StringWriterUTF8())
            {
                // シリアライズしてstringに
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Encoding = System.Text.Encoding.UTF8;
                xws.Indent = true;       
                using (XmlWriter xw = XmlWriter.Create(sw, xws))
                {
                    // The model is serialized into memory before the file is opened, so a
                    // serialization error throws before FileMode.Create can truncate an existing
                    // file.
                    GetSerializer().Serialize(xw, model);
                }

                // stringをファイルに保存
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    using (StreamWriter writer = new StreamWriter(fs))
                    {
                        // A StreamWriter with no encoding writes UTF-8 without a byte order mark,
                        // which matches the utf-8 declaration.
                        writer.Write(sw.GetStringBuilder().ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 指定ファイルからモデルを読み込む。
        /// </summary>
        /// <param name="filePath">保管先ファイルのへのパス</param>
        /// <returns>モデル</returns>
        public T Load(string filePath)
        {
            T obj;
            // A missing file throws FileNotFoundException, and malformed XML makes Deserialize
            // throw. Both reach the caller.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                obj = (T)GetSerializer().Deserialize(fs);
            }
            // The hook runs after the stream is closed and receives the source path.
            LoadedProc(obj, filePath);
            return obj;
        }

        /// <summary>
        /// 指定ディレクトリから同様のファイルを全て読み込む。
        /// </summary>
        /// <param name="dirPath">データディレクトリ</param>
        /// <param name="searchPattern">ファイル名引数</param>
        /// <returns>モデルのリスト</returns>
        public List<T> LoadDirectory(string dirPath, string searchPattern)
        {
            List<T> list = new List<T>(); 
            if (!Directory.Exists(dirPath))
            {
                // A missing directory gives an empty list instead of an exception.
                return list;
            }
            foreach (string fileName in Directory.GetFiles(dirPath, searchPattern))
            {
                if (File.Exists(fileName))
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        // A file that fails to deserialize throws out of the loop, so no list is
                        // returned for the whole call.
                        T obj = (T)GetSerializer().Deserialize(fs);
                        if (obj != null)
                        {
                            //設定のデフォルトになっているプロファイルの場合は、先頭に持ってくる
                            if (string.Compare(System.IO.Path.GetFileName(fileName), GetDefautFilename(), true) == 0)
                            {
                                list.Insert(0, obj);
                            }
                            else 
                            {
                                list.Add(obj);
                            }
                        }
                        // The hook runs for every file read, including one that deserialized to
                        // null and was left out of the list.
                        LoadedProc(obj, fileName);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Called by Load and LoadDirectory with each deserialized model and its path. The base
        /// does nothing.
        /// </summary>
        protected virtual void LoadedProc(T obj, string filePath)
        { 
        }


    }
}
