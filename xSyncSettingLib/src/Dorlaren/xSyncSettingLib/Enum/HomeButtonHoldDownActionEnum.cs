using System;

namespace Dorlaren.xSyncSettingLib.Enum
{
    /// <summary>
    /// ホームボタン長押し時動作列挙体
    /// </summary>
    public enum HomeButtonHoldDownActionEnum
    {
        ///<summary>
        ///カメラ /// カメラOFF
        ///</summary>
        Camera = 0,

        ///<summary>
        ///リモートトレーナー保存
        ///</summary>
        TabletLerning = 1
    }
}
