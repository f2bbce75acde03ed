namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定項目のON,OFF指定用列挙体
    /// </summary>
    public enum SettingSwitchEnum
    {
        ///<summary>
        ///OFF
        ///</summary>
        Off = 0,

        ///<summary>
        ///ON
        ///</summary>
        On = 1
    }

}
