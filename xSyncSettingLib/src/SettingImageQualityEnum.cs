namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定項目 表示サイズのON,OFF指定用列挙体
    /// </summary>
    public enum SettingImageQualityEnum
    {
        ///<summary>
        ///表示サイズ（手動）
        ///</summary>
        ManualSize = 0,

        ///<summary>
        ///表示サイズ（表示端末）
        ///</summary>
        DisplaySize = 1,

        ///<summary>
        ///クライアント側に応じた設定
        ///</summary>
        ClientSetting = 2
    }

}
