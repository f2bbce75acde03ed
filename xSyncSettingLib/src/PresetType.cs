namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// プリセット種別列挙体
    /// </summary>
    public enum PresetType
    {
        ///<summary>
        ///既定
        ///</summary>
        Default = 0,

        ///<summary>
        ///カスタム
        ///</summary>
        Custom = 1,

        ///<summary>
        ///プリセット
        ///</summary>
        Preset = 2,
    }
}
