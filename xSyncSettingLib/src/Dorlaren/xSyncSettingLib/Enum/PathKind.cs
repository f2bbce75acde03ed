using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// パス情報列挙体
    /// </summary>
    public enum PathKind
    {
        ///<summary>
        ///絶対パス
        ///</summary>
        Absolute = 0,

        ///<summary>
        ///マイドキュメント
        ///</summary>
        UserProfile = 1,

        ///<summary>
        ///マイドキュメント/xSync
        ///</summary>
        MyDocuments = 2,

        ///<summary>
        ///マイ ピクチャ/xSync
        ///</summary>
        MyPictures = 3,

        ///<summary>
        ///AppData/xSync
        ///</summary>
        AppData = 4,
    }
}
