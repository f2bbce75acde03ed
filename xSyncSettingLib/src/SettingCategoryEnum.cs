namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting画面列挙体
    /// </summary>
    public enum SettingCategoryEnum
    {
        ///<summary>
        ///共通 /// 共通設定
        ///</summary>
        Common = 0,

        ///<summary>
        ///タブレットラーニング /// タブレットラーニング設定
        ///</summary>
        TabletLearning = 1,

        ///<summary>
        ///外部デバイス /// 外部デバイス設定
        ///</summary>
        ExternalDevice = 2,

        ///<summary>
        ///管理者設定 /// 管理者設定
        ///</summary>
        AdminSetting = 3,

        ///<summary>
        ///ライセンス /// ライセンス
        ///</summary>
        License = 4,

    }

}
