using System;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// エクスポート実行通知で利用されるEventArgsクラス
    /// </summary>
    public class SettingExportEventArgs : EventArgs
    {
        /// <summary>
        /// 任意パス
        /// </summary>
        public string FilePath
        {
            get; private set;
        }
        /// <summary>
        /// プリセット項目
        /// </summary>
        public PresetItemViewModel Preset
        {
            get; private set;
        }

        /// <summary>コンストラクタ
        /// </summary>
        /// <param name="filePath">パス</param>
        /// <param name="preset">プリセット</param>
        public SettingExportEventArgs(string filePath, PresetItemViewModel preset)
        {
            this.FilePath = filePath;
            this.Preset = preset;
        }
    }
}
