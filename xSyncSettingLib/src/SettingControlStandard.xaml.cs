/*
 * Opens and closes the collapsible panels of the standard settings page: a simple-mode class area
 * and the random and fixed password panels. SetViewModel binds the view model and sets each
 * panel's starting height directly, so the layout matches the stored values without any animation.
 * After that, the radio button handlers and the simple-mode switch handler animate the heights
 * through storyboards from RadioButtonAnimation. Both animation helpers return early until the
 * control is loaded, so state changes during setup only take effect through the heights set in
 * SetViewModel. Clicking a row panel checks its radio button, which raises the same handlers.
 */
using Dorlaren.xSyncUILib.Animation;
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingControlStandard.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingControlStandard : SettingControlBase
    {
        #region プロパティ

        //-- Constants -------------

        private const double SIMPLEMODE_CLASS_HEIGHT = 115;
        /// <summary>
        /// Open heights of the random and fixed password panels; each value is used both as the
        /// animation target and as the static height in SetViewModel, so changing one changes both.
        /// </summary>
        private const double PASSWORD_RANDOM_HEIGHT = 67;
        private const double PASSWORD_FIX_HEIGHT = 32;

        #endregion プロパティ

        //-- Properties ------------

        #region ViewModel

        /// <summary>
        /// ViewModel
        /// </summary>
        private SettingControlStandardViewModel ViewModel { get; set; }

        #endregion ViewModel

        //==========================================================================
        // セットアップ
        //==========================================================================

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlStandard()
        {
            InitializeComponent();

            // Decides once, at construction, whether the aspect-ratio area is shown; a later
            // change to the status flag does not affect a control that already exists.
            SetControlVisible();

        }

        /// <summary>
        /// オープン対象のコントロールを描画する。
        /// </summary>
        private void SetControlVisible()
        {
            if (SettingUIStatus.IsShowSettingContentAspectRate)
            {
                this.AspectArea.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed, so the area still takes up its space in the layout
                // while invisible.
                this.AspectArea.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// ViewModelを設定する
        /// </summary>
        /// <param name="viewModel"></param>
        public void SetViewModel(SettingControlStandardViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;

            // Heights are assigned directly instead of animated, so the first layout reflects the
            // view model; for example, PasswordType Random gives RandomPanel 67 and FixPanel 0,
            // while None gives 0 to both.
            if (viewModel.SimpleMode) {
                this.pnlSimpleModeClass.Height = SIMPLEMODE_CLASS_HEIGHT;
            } else {
                this.pnlSimpleModeClass.Height = 0;
            }

            // 選択中のパスワード種別のパネルだけを開く
            this.RandomPanel.Height = (viewModel.PasswordType == SettingPasswordEnum.Random) ? PASSWORD_RANDOM_HEIGHT : 0;
            this.FixPanel.Height = (viewModel.PasswordType == SettingPasswordEnum.Fix) ? PASSWORD_FIX_HEIGHT : 0;
        }

        #endregion コンストラクタ

        #region イベント

        /// <summary>
        /// /// [標準]　パスワードのランダム パネル表示処理
        /// </summary>
        private void rdoPasswordRandom_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked work as a pair: switching from Random to Fix collapses the
            // random panel through its Unchecked handler and opens the fixed panel through Fix's
            // Checked handler.
            RadioButtonCheckedAnimation(PASSWORD_RANDOM_HEIGHT, this.RandomPanel);
        }

        /// <summary>
        /// [標準]　パスワードのランダム パネル表示処理
        /// </summary>
        private void rdoPasswordRandom_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButtonUnCheckedAnimation(PASSWORD_RANDOM_HEIGHT, this.RandomPanel);
        }

        /// <summary>
        /// [標準]　パスワード(2→1)固定 パネル表示処理
        /// </summary>
        private void rdoPasswordFix_Checked(object sender, RoutedEventArgs e)
        {
            RadioButtonCheckedAnimation(PASSWORD_FIX_HEIGHT, this.FixPanel);
        }

        /// <summary>
        /// [標準]　パスワード(2→1)固定 パネル表示処理
        /// </summary>
        private void rdoPasswordFix_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButtonUnCheckedAnimation(PASSWORD_FIX_HEIGHT, this.FixPanel);
        }

        /// <summary>
        ///  簡易設定のチェック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sswSimpleMode_IsCheckedChanged(object sender, bool e) {
            // e carries the switch's new state: true grows the class panel to 115, and false
            // shrinks it to 0.
            if (e) {
                RadioButtonCheckedAnimation(SIMPLEMODE_CLASS_HEIGHT, this.pnlSimpleModeClass);
            } else {
                RadioButtonUnCheckedAnimation(SIMPLEMODE_CLASS_HEIGHT, this.pnlSimpleModeClass);
            }
        }

        /// <summary>
        /// ラジオボタン　チェック時のパネルアニメーション
        /// </summary>
        /// <param name="height">高さ</param>
        /// <param name="panel">パネル</param>
        private void RadioButtonCheckedAnimation(double height, Panel panel)
        {
            // Before the control is loaded, nothing is animated and the panel keeps the height it
            // was given in SetViewModel.
            if (!this.IsLoaded)
            {
                return;
            }
            // A null storyboard means no animation runs, and the panel's height is left unchanged.
            Storyboard sb = RadioButtonAnimation.GetCheckedHeightAnimation(height);
            if (sb == null)
            {
                return;
            }
            // Starting from 0 makes the storyboard grow the panel from closed to the given height.
            panel.Height = 0;

            //# 完了後にHeightを戻さないとネストの高さが親要素と一致しない為、Completedで高さを戻す処理とする。
            sb.FillBehavior = FillBehavior.Stop;
            // Because FillBehavior is Stop, the animated value is dropped when the storyboard
            // finishes; this handler then writes the final height as a local value so the panel
            // stays open.
            sb.Completed += delegate(object se, EventArgs ev)
            {
                panel.Height = height;
                panel.Visibility = Visibility.Visible;
            };
            // The panel is passed as the containing object, so the storyboard's targets resolve
            // against this panel.
            sb.Begin(panel);
        }

        /// <summary>
        /// ラジオボタン　チェックオフ時のパネルアニメーション
        /// </summary>
        /// <param name="height">高さ</param>
        /// <param name="panel">パネル</param>
        private void RadioButtonUnCheckedAnimation(double height, Panel panel)
        {
            if (!this.IsLoaded)
            {
                return;
            }
           
            // The collapse storyboard is requested with the target height 0, while the open
            // storyboard is given the panel's full height.
            Storyboard sb = RadioButtonAnimation.GetUnCheckedHeightAnimation(0);
            if (sb == null)
            {
                return;
            }
            // Setting the full height first makes the collapse start from the open size.
            panel.Height = height;
            //# 完了後にHeightを戻さないとネストの高さが親要素と一致しない為、Completedで高さを戻す処理とする。
            sb.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
            sb.Completed += delegate(object se, EventArgs ev) 
            {
                panel.Height = 0;
                // Collapsed, unlike Hidden, removes the closed panel from the layout entirely.
                panel.Visibility = Visibility.Collapsed;
            };
            sb.Begin(panel);
           
        }

        /// <summary>
        /// パスワード（なし）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlPasswordNone_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking anywhere on the row checks its radio button, which raises that button's
            // Checked handler if it was not already checked.
            this.rdoPasswordNone.IsChecked = true;
        }

        /// <summary>
        /// パスワード（ランダム）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlPasswordRandom_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.rdoPasswordRandom.IsChecked = true;
        }

        /// <summary>
        /// パスワード（固定）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlPasswordFix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.rdoPasswordFix.IsChecked = true;
        }

        #endregion イベント
    }
}
