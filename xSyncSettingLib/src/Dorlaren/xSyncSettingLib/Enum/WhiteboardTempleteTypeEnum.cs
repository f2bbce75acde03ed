using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// ホワイトボードテンプレート表示種類列挙体
    /// </summary>
    public enum WhiteboardTempleteTypeEnum
    {
        ///<summary>
        ///選択
        ///</summary>
        Select = 0,

        ///<summary>
        ///全面
        ///</summary>
        Solid = 1,

        ///<summary>
        ///固定
        ///</summary>
        Fixed = 2
    }
}
