namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting設定項目における指定用列挙体
    /// </summary>
    public enum SendDataTypeEnum
    {
        
        ///<summary>
        ///ラスタデータ
        ///</summary>
        Raster = 0,
        
        ///<summary>
        ///ベクトルデータ
        ///</summary>
        Vector = 1
    }

}
