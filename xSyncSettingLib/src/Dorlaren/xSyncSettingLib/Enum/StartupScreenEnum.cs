using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// 起動設定の起動時画面列挙体
    /// </summary>
    public enum StartupScreenEnum
    {
        ///<summary>
        ///Home
        ///</summary>
        Home = 0,

        ///<summary>
        ///Desktop
        ///</summary>
        Desktop = 1,

        ///<summary>
        ///Whiteboard
        ///</summary>
        Whiteboard = 2,
    }
}
