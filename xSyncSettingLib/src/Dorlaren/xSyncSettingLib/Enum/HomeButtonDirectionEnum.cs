using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// リモトートレーナー保存有効ボタン押下方向
    /// </summary>
    public enum HomeButtonDirectionEnum
    {
        /// <summary>
        /// 両方
        /// </summary>
        Both = 0,

        /// <summary>
        /// 右側コントローラー
        /// </summary>
        Right = 1,

        /// <summary>
        /// 左側コントローラー
        /// </summary>
        Left = 2,
    }
}
