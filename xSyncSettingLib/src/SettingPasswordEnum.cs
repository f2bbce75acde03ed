using System;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// パスワード種別列挙体
    /// </summary>
    public enum SettingPasswordEnum
    {

        ///<summary>
        ///指定無し /// パスワード指定無し
        ///</summary>
        None = 0,

        ///<summary>
        ///ランダム /// パスワードのみランダム
        ///</summary>
        Random = 1,

        ///<summary>
        ///固定 /// パスワードのみ固定
        ///</summary>
        Fix = 2,

    }
}
