/*
 * Code-behind for a general settings page that binds to a GeneralSettingControlBasicViewModel
 * given through SetViewModel and handles two buttons. One button opens the software keyboard aimed
 * at the home address text box; the other asks the view model for a whiteboard background guide
 * type and stores the result.
 */
using System.Windows;
using PVC.Ink.Core;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// GeneralSetting基本期設定ページのUserControlです。
    /// </summary>
    public partial class GeneralSettingControlBasic : SettingControlBase
    {
        /// <summary>
        /// GeneralSettingControlBasicViewModel
        /// </summary>
        private GeneralSettingControlBasicViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GeneralSettingControlBasic()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModelの設定
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(GeneralSettingControlBasicViewModel viewModel)
        {
            // Both the field and DataContext are set; wbTemplateChangeButton_Click reads the
            // field, so SetViewModel must run before that button is clicked.
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// ソフトウェアキーボード（ボタンのイベント）ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // キーボード表示
            KeyboardHelper.ShowSoftwareKeyboard();
            // Focus is moved only when the keyboard actually became visible after the show
            // request.
            if (KeyboardHelper.IsVisibleSoftwareKeyboard())
            {
                // マウスが他のウィンドウに移らない場合にキーボードの文字をフォーカスされたコントロールに入力できるように
                // フォーカスを設定
                KeyboardHelper.SetDefaultKeyboardFocus(this.txtboxHomeAddr);
            }
        }

        private void wbTemplateChangeButton_Click(object sender, RoutedEventArgs e)
        {
            BackgroundGuideType resultType = ViewModel.OnWhiteboardTemplateChangeButtonClicked(ViewModel.WhiteboardBackgroundGuideType);
            
            // The result is written back only when it differs, so a returned value equal to the
            // current type leaves the property untouched.
            if (ViewModel.WhiteboardBackgroundGuideType != resultType)
            {
                ViewModel.WhiteboardBackgroundGuideType = resultType;
            }
            return;
        }
    }
}
