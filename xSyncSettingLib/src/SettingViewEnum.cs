namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting画面列挙体
    /// </summary>
    public enum SettingViewEnum
    {
        ///<summary>
        ///標準
        ///</summary>
        Standard = 0,

        ///<summary>
        ///アクセス制御
        ///</summary>
        AccessControl = 1,

        ///<summary>
        ///画質・画像サイズ
        ///</summary>
        ImageQuality = 2,

        ///<summary>
        ///ニックネームリスト
        ///</summary>
        NicknameList = 3,

        ///<summary>
        ///データ保存
        ///</summary>
        DataSave = 4,

        ///<summary>
        ///起動
        ///</summary>
        Startup = 5,

        ///<summary>
        ///監視フォルダ
        ///</summary>
        DirectoryWatch = 6,

        ///<summary>
        ///異常検知
        ///</summary>
        Patrol = 7,

        ///<summary>
        ///ネットワーク設定
        ///</summary>
        Network = 8,

        ///<summary>
        ///保守・運用
        ///</summary>
        Maintenance = 9,

        ///<summary>
        ///ライセンス情報
        ///</summary>
        License = 10
    }
}
