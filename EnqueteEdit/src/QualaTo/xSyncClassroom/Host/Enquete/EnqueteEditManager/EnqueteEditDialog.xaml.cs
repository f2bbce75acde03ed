/*
 * Edits an enquete in a modal dialog without touching the caller's object. The constructor copies
 * the caller's values into controls and local fields, and the buttons change only that local
 * state. OK builds a fresh EnqueteData from that state, writes it to the enquete folder and hands
 * it out through Result. Choice rows live in an observable collection bound to the list, and the
 * screen image is kept both as PNG bytes for saving and as a bitmap for display.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Host.Enquete.Data;

namespace QualaTo.xSyncClassroom.Host.Enquete.EnqueteEditManager
{
    /// <summary>
    /// EnqueteEditDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class EnqueteEditDialog : DialogWindowBase
    {
        /// <summary>
        /// 選択肢1行分（TextBoxのバインド用）
        /// </summary>
        public class ChoiceItem
        {
            /// <summary>
            /// Each row is an object with a settable Text, so the row's TextBox binding has
            /// somewhere to write the edited value.
            /// </summary>
            public string Text { get; set; }
        }

        /// <summary>
        /// Observable, so rows added or removed by the buttons appear in lstChoices at once; its
        /// order is the order saved on OK.
        /// </summary>
        private readonly ObservableCollection<ChoiceItem> choices = new ObservableCollection<ChoiceItem>();

        /// <summary>
        /// Supplied by the caller; a null return means the capture was cancelled.
        /// </summary>
        private readonly Func<BitmapSource> createScreenAreaImage;

        // 画面領域の画像（PNG）
        private byte[] screenImage;

        /// <summary>
        /// OKで登録したアンケート（OK以外はnull）
        /// </summary>
        public EnqueteData Result { get; private set; }

        public EnqueteEditDialog(EnqueteData data, Func<BitmapSource> createScreenAreaImage)
        {
            this.InitializeComponent();

            this.createScreenAreaImage = createScreenAreaImage;

            // 編集はダイアログ内の値で行い、OKまで元のデータは変更しない
            this.txtTitle.Text = data.Title;
            this.txtQuestion.Text = data.Question;
            foreach (string choice in data.Choices)
            {
                this.choices.Add(new ChoiceItem() { Text = choice });
            }
            this.lstChoices.ItemsSource = this.choices;

            // The caller's byte array is kept as it is and passed on unchanged on OK unless a new
            // capture replaces it.
            this.screenImage = data.ScreenImage;
            if (this.screenImage != null)
            {
                this.imgScreen.Source = DecodePng(this.screenImage);
            }

            this.txtTitle.Focus();
        }

        #region EVENT

        private void btnAddChoice_Click(object sender, RoutedEventArgs e)
        {
            this.choices.Add(new ChoiceItem() { Text = string.Empty });
        }

        private void btnRemoveChoice_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is its row, and ChoiceItem does not override
            // equality, so that exact row is removed even when several rows hold the same text.
            this.choices.Remove((sender as FrameworkElement).DataContext as ChoiceItem);
        }

        private void btnScreenImage_Click(object sender, RoutedEventArgs e)
        {
            // 取り込む画面に写らないように、取り込みの間はダイアログを透明にする
            // (Hide() would end ShowDialog of a modal window.)
            double opacity = this.Opacity;
            this.Opacity = 0;
            BitmapSource image;
            try
            {
                image = this.createScreenAreaImage();
            }
            finally
            {
                // Restored in finally, so the dialog becomes visible again even if the capture
                // throws.
                this.Opacity = opacity;
            }

            // キャンセル時は今の画像のまま
            if (image != null)
            {
                this.screenImage = EncodePng(image);
                this.imgScreen.Source = image;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string caption = Application.Current.Resources["str_Enquete_ErrorMsg_Title"] as string;

            if (string.IsNullOrWhiteSpace(this.txtTitle.Text))
            {
                string message = Application.Current.Resources["str_Enquete_ErrorMsg_TitleEmpty"] as string;
                CustomCommonDialog.ShowDialog(this, caption, message, CustomCommonDialog.DIALOG_BUTTON.Ok, CustomCommonDialog.DIALOG_ICON.Error);
                return;
            }

            // A new object is built instead of changing the one passed in, so cancelling leaves
            // the caller's data untouched; a null row text is saved as an empty string.
            EnqueteData data = new EnqueteData()
            {
                Title = this.txtTitle.Text,
                Question = this.txtQuestion.Text,
                Choices = this.choices.Select(c => c.Text ?? string.Empty).ToList(),
                ScreenImage = this.screenImage,
            };

            // Written before Result and DialogResult are set, so if writing throws, the dialog
            // stays open and Result stays null.
            data.Regist(CommonDefine.EnqueteFolderPath);

            this.Result = data;
            // モーダル表示中はDialogResultの設定で閉じる
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.HideProc();
        }

        #endregion

        private static byte[] EncodePng(BitmapSource image)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        private static BitmapSource DecodePng(byte[] png)
        {
            using (MemoryStream stream = new MemoryStream(png))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, which lets the MemoryStream be
                // disposed when the method returns; Freeze makes the image immutable and shareable
                // across threads.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
