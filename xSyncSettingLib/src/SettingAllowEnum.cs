namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// Setting設定項目における指定用列挙体
    /// </summary>
    public enum SettingAllowEnum
    {
        
        ///<summary>
        ///許可する /// 全機能の有効化
        ///</summary>
        Allow = 0,
        
        ///<summary>
        ///許可しない /// 機能の無効化
        ///</summary>
        Deny = 1,
        
        ///<summary>
        ///クライアント設定 /// クライアントに応じた有効無効の切り替え
        ///</summary>
        ClientSetting = 2
    }

}
