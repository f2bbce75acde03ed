using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// PDF画質設定列挙体（コンテンツ保存時のPDF画質設定）
    /// </summary>
    public enum PDFImageQualityEnum
    {
        ///<summary>
        ///標準
        ///</summary>
        Normal = 0,

        ///<summary>
        ///低画質
        ///</summary>
        Low = 1,

        ///<summary>
        ///高画質
        ///</summary>
        High = 2,
    }
}
