using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// 外部デバイス設定列挙体
    /// </summary>
    public enum SettingExternalDeviceEnum
    {
        ///<summary>
        ///PCサーバアプリ
        ///</summary>
        EasyController = 0,

        ///<summary>
        ///外部ディスプレイ
        ///</summary>
        ExternalDisplay = 1,
    }
}
