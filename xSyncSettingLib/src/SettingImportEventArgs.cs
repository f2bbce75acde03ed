using System;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// インポート実行イベントで使用されるイベント引数クラス
    /// </summary>
    public class SettingImportEventArgs : EventArgs
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string ImportFilePath
        {
            get; private set;
        }

        /// <summary>
        /// 設定用ファイルの格納先
        /// </summary>
        public string PresetFilePath
        {
            get; private set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="presetPath">設定用ファイルの格納先</param>
        public SettingImportEventArgs(string filePath, string presetPath)
        {
            this.ImportFilePath = filePath;
            this.PresetFilePath = presetPath;
        }
    }
}
