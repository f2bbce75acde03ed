using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// 共通設定列挙体
    /// </summary>
    public enum SettingGeneralEnum
    {
        ///<summary>
        ///基本設定
        ///</summary>
        Basic = 0,

        ///<summary>
        ///表示設定
        ///</summary>
        View = 1,

        ///<summary>
        ///通知設定
        ///</summary>
        Notify = 2,

        ///<summary>
        ///受信データ保存設定
        ///</summary>
        History = 3,

        ///<summary>
        ///監視フォルダ
        ///</summary>
        MonitoringFolder = 4
    }
}
