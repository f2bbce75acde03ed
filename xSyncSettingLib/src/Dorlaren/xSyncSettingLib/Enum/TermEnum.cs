using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// TermEnumの表示文字列
    /// </summary>
    public enum TermEnum
    {
        ///<summary>
        ///なし
        ///</summary>
        None = 0,

        ///<summary>
        ///1日
        ///</summary>
        OneDay = 1,

        ///<summary>
        ///1週間
        ///</summary>
        OneWeek = 2,

        ///<summary>
        ///1ヶ月
        ///</summary>
        OneMonth = 3,

        ///<summary>
        ///3ヶ月
        ///</summary>
        ThreeMonth = 4,

        ///<summary>
        ///6ヶ月
        ///</summary>
        SixMonth = 5,

        ///<summary>
        ///1年
        ///</summary>
        OneYear = 6,

        ///<summary>
        ///2年
        ///</summary>
        TwoYear = 7,
    }
}
