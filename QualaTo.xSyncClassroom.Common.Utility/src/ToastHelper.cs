using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// Toast表示をトーストするクラス
    /// </summary>
    public static class ToastHelper
    {
        public static void ShowToast(string appName, string title, string message, string iconPath)
        {
            // テンプレートを取得
            XmlDocument templateContnet = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);
            // テキストノードの取得
            var textNodes = templateContnet.GetElementsByTagName("text");
            // タイトル表示をセット
            textNodes[0].AppendChild(templateContnet.CreateTextNode(title));
            // メッセージをセット
            textNodes[1].AppendChild(templateContnet.CreateTextNode(message));
            // アイコン情報をセット
            templateContnet.GetElementsByTagName("image")[0].Attributes[1].NodeValue = iconPath;
            try
            {
                // トーストを表示オブジェクトに指定したテンプレートをセットする
                var toast = new ToastNotification(templateContnet);
                // トーストを表示
                ToastNotificationManager.CreateToastNotifier(appName).Show(toast);
            }
            catch { }
        }
    }
}
