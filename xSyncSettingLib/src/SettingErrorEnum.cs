namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting入力チェックエラー列挙体
    /// </summary>
    public enum SettingErrorEnum
    {
        ///<summary>
        ///エラー無し
        ///</summary>
        E0000 = 0,

        ///<summary>
        ///パスワード未入力
        ///</summary>
        E0001 = 1,


        ///<summary>
        ///パスワード桁数不足
        ///</summary>
        E0002 = 2,

        ///<summary>
        ///表示サイズ未入力
        ///</summary>
        E0003 = 3,

        ///<summary>
        ///表示サイズ範囲外
        ///</summary>
        E0004 = 4,

        ///<summary>
        ///利用可能デバイス0台
        ///</summary>
        E0005 = 5,

        ///<summary>
        ///IP アドレス未入力
        ///</summary>
        E0006 = 6,

        ///<summary>
        ///IP アドレスの範囲外
        ///</summary>
        E0007 = 7,

        ///<summary>
        ///コントローラー認証設定でランダムが未選択
        ///</summary>
        E0008 = 8,

    }
}
