/*
 * Shows a Windows toast notification built from the ToastImageAndText02 template. The title goes
 * into the first text element, the message into the second, and the icon path into the second
 * attribute of the image element. The toast is then shown through a notifier created for appName.
 * Errors while filling the template reach the caller, but any failure creating or showing the
 * toast is swallowed.
 */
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
            XmlDocument templateContent = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);
            // テキストノードの取得
            var textNodes = templateContent.GetElementsByTagName("text");
            // タイトル表示をセット
            textNodes[0].AppendChild(templateContent.CreateTextNode(title));
            // メッセージをセット
            textNodes[1].AppendChild(templateContent.CreateTextNode(message));
            // アイコン情報をセット
            templateContent.GetElementsByTagName("image")[0].Attributes[1].NodeValue = iconPath;
            // Any exception here is ignored, so the caller gets no sign that the toast did not
            // appear.
            try
            {
                // トーストを表示オブジェクトに指定したテンプレートをセットする
                var toast = new ToastNotification(templateContent);
                // トーストを表示
                ToastNotificationManager.CreateToastNotifier(appName).Show(toast);
            }
            catch { }
        }
    }
}
