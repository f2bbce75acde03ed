using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// ツールバー表示位置列挙体
    /// </summary>
    public enum ToolbarLocationEnum
    {
        ///<summary>
        ///右
        ///</summary>
        Right = 0,

        ///<summary>
        ///左
        ///</summary>
        Left = 1
    }
}
