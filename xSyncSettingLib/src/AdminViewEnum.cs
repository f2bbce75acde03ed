namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting画面列挙体
    /// </summary>
    public enum AdminViewEnum
    {
        ///<summary>
        ///ライセンス
        ///</summary>
        License = 0,

        ///<summary>
        ///ネットワーク設定
        ///</summary>
        Network = 1,

        ///<summary>
        ///バージョンアップ
        ///</summary>
        Update = 2,

        ///<summary>
        ///データ保存
        ///</summary>
        DataSave = 3,
    }
}
