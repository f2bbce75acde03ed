namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting設定項目における指定用列挙体
    /// </summary>
    public enum PatrolModeEnum
    {
        
        ///<summary>
        ///実施時刻を指定して実施する
        ///</summary>
        SpecifyTime = 0,
        
        ///<summary>
        ///可能な範囲で実施する
        ///</summary>
        BestEffort = 1
    }

}
