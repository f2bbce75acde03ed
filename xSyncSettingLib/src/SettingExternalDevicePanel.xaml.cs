/*
 * Hosts the external-device settings page: a left selector switches the scrollable right area
 * between the external display and controller settings controls. A custom scroll bar plus drag and
 * wheel input move that content through one shared TranslateTransform. ShowMenu builds a fresh
 * content control for each selection and hands it a view model kept by this panel. It then sizes
 * the scroll area once the control loads or, for the display control, whenever its size changes.
 * Both child view models report edits through SettingChanged, which this panel re-raises as its
 * own event, while panel-wide mouse handlers track a press and raise Leave when it ends or moves
 * too far.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
	/// <summary>
	/// 外部機器設定画面
	/// </summary>
	public partial class SettingExternalDevicePanel : SettingPanelBase
	{
		/// <summary>外部ディスプレイのUI</summary>
		private ExternalDeviceSettingControlExternalDisplay controlExternalDisplay;

		/// <summary>
		/// 外部機器設定画面ViewModel
		/// </summary>
		public SettingExternalDevicePanelViewModel SettingExternalDevicePanelViewModel { get; set; }

		/// <summary>
		/// EasyController設定画面ViewModel
		/// </summary>
		public ExternalDeviceSettingControlECViewModel ExternalDeviceSettingControlECViewModel { get; set; }

		/// <summary>
		/// 外部ディスプレイ設定画面ViewModel
		/// </summary>
		public ExternalDeviceSettingControlExternalDisplayViewModel ExternalDeviceSettingControlExternalDisplayViewModel { get; set; }

		/// <summary>
		/// 設定変更通知イベント
		/// </summary>
		public event EventHandler SettingChanged;

		/// <summary>
		/// 設定変更通知イベント
		/// </summary>
		protected void OnSettingChange()
		{
			// Raising only when there are subscribers avoids a NullReferenceException; listeners
			// always get this panel as sender, not the child view model that changed.
			if (this.SettingChanged != null)
			{
				this.SettingChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// EasyController設定変更イベント
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ExternalDeviceSettingControlECViewModel_SettingChanged(object sender, EventArgs e)
		{
			// Forwards controller edits so a parent only has to subscribe to this panel, whichever
			// sub-page is shown.
			this.OnSettingChange();
		}

		/// <summary>
		/// 外部ディスプレイ設定変更イベント
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ExternalDeviceSettingControlExternalDisplayViewModel_SettingChanged(object sender, EventArgs e)
		{
			// Same forwarding for display edits, giving both sub-pages one outgoing event.
			this.OnSettingChange();
		}

		/// <summary>
		/// 設定画面のスクロールバー表示位置Y
		/// </summary>
		private TranslateTransform scrollBarTranslateTransform = new TranslateTransform();

		/// <summary>
		/// 設定画面のスクロールコンテンツ表示位置Y
		/// </summary>
		private TranslateTransform scrollContentTranslateTransform = new TranslateTransform();

		/// <summary>慣性マネージャー</summary>
		private InertialManager inertialManager = new InertialManager(0d, 3d);

		/// <summary>
		/// ダウンポイント
		/// </summary>
		private Point downPoint = new Point();

		/// <summary>
		/// タッチしているかどうか
		/// </summary>
		private bool isTouchDown = false;

		/// <summary>
		/// 座標クリック範囲の移動判定用距離(Pixcel)
		/// </summary>
		private const double tappedRange = 20.0;

		/// <summary>スクロール中の直前のマウス座標</summary>
		private Point lastMousePoint;

		/// <summary>ドラッグによるスクロール中はtrue</summary>
		private bool isScrollDrag = false;

		/// <summary>表示中の設定コンテンツ</summary>
		private SettingControlBase settingControlBase;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SettingExternalDevicePanel()
		{
			// InitializeComponent must run first, because Initialize and InitializeScroll use
			// pnlSettingContent and scrollBar, which it creates.
			this.InitializeComponent();
			this.Initialize();

			// The panel's own view model becomes the DataContext; the two child view models are
			// not bound here but passed to each content control in ShowMenu.
			this.SettingExternalDevicePanelViewModel = new SettingExternalDevicePanelViewModel();
			this.DataContext = this.SettingExternalDevicePanelViewModel;

			// EasyController設定画面のViewModel
			this.ExternalDeviceSettingControlECViewModel = new ExternalDeviceSettingControlECViewModel();
			// Each child view model is created once, and the same instance is handed to every
			// control ShowMenu builds, so one subscription here covers all rebuilt controls.
			this.ExternalDeviceSettingControlECViewModel.SettingChanged += this.ExternalDeviceSettingControlECViewModel_SettingChanged;

			// 外部ディスプレイ設定画面のViewModel
			this.ExternalDeviceSettingControlExternalDisplayViewModel = new ExternalDeviceSettingControlExternalDisplayViewModel();
			this.ExternalDeviceSettingControlExternalDisplayViewModel.SettingChanged += this.ExternalDeviceSettingControlExternalDisplayViewModel_SettingChanged;

			// 初期表示メニュー選択(外部ディスプレイ)
			this.ShowMenu(Enum.SettingExternalDeviceEnum.ExternalDisplay);

			// ShowMenu has already run above, so the view models must be assigned before it;
			// Loaded and Unloaded are wired after the first content is in place.
			this.Loaded += this.SettingExternalDevicePanel_Loaded;
			this.Unloaded += this.SettingExternalDevicePanel_Unloaded;

			// These panel-wide handlers run alongside the scroll-area handlers wired in XAML; they
			// track a press for the Leave notification, not for scrolling.
			this.MouseLeftButtonDown += this.SettingExternalDevicePanel_MouseLeftButtonDown;
			this.MouseLeftButtonUp += this.SettingExternalDevicePanel_MouseLeftButtonUp;
			this.MouseMove += this.SettingExternalDevicePanel_MouseMove;
			this.MouseLeave += this.SettingExternalDevicePanel_MouseLeave;
		}

		/// <summary>
		/// 画面が表示された場合に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_Loaded(object sender, RoutedEventArgs e)
		{
			// Do Nothing
		}

		/// <summary>
		/// 画面が非表示になった場合に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_Unloaded(object sender, RoutedEventArgs e)
		{
			// Delegates to WPFHelper with the panel as sender; no subscriptions are removed here.
			WPFHelper.CheckControlUnloaded(sender);
		}

		/// <summary>
		/// 【親ウィンドウからの呼出用イベント】画面外への移動を検知した場合に呼ばれる。
		///   ※本イベントの本来の主旨からだと逸脱した使い方にはなるのだが、
		///     フォーカスが外された場合や、このコントロール内のコントリールに
		///     フォーカスが渡らず移動してしまった場合などを判定するのはかなり
		///     大変なため、子クラスからこのクラスのイベントを呼び出してしまうような
		///     使用方法としている。
		/// </summary>
		public event EventHandler Leave;

		/// <summary>
		/// 【親ウィンドウからの呼出用メソッド】画面外への移動を検知した場合に呼ぶメソッド
		/// </summary>
		protected void OnLeave()
		{
			if (this.Leave != null)
			{
				// Raised with this panel as sender and empty arguments; callers only learn that a
				// leave happened, not why.
				this.Leave(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// マウスが範囲外に移動した場合に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_MouseLeave(object sender, MouseEventArgs e)
		{
			// クリックで画面内にあった場合にのみ処理を行う。
			if (this.isTouchDown == true)
			{
				// Clearing the flag before raising Leave means a release or leave after a tracked
				// press raises Leave once from here.
				this.isTouchDown = false;
				this.OnLeave();
			}

			e.Handled = true;
			return;
		}

		/// <summary>
		/// マウスの動きが終了した場合に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// クリックで画面内にあった場合にのみ処理を行う。
			if (this.isTouchDown == true)
			{
				this.isTouchDown = false;
				this.OnLeave();
			}

			// Marking the release handled stops the button-up event from bubbling past this panel.
			e.Handled = true;
			return;
		}

		/// <summary>
		/// マウスを動かした際に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_MouseMove(object sender, MouseEventArgs e)
		{
			// クリックで画面内にあった場合にのみ処理を行う。
			if (this.isTouchDown == true)
			{
				// Position is taken relative to this panel, the same frame downPoint was recorded
				// in, so the two can be compared.
				Point tapPoint = e.GetPosition(this);

                // Example: press at (100,100), move to (100,125); if CalculateDistance returns 25,
                // that exceeds tappedRange 20 and Leave is raised.
                if (this.IsTappedRange(this.downPoint, tapPoint) == false)
                {
                    // The flag is cleared, so Leave is raised once; further moves and the release
                    // raise nothing until the next press.
                    this.isTouchDown = false;
                    this.OnLeave();
                }
            }

			e.Handled = true;
			return;
		}

		/// <summary>
		/// マウスの動きが開始された際に呼ばれる。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void SettingExternalDevicePanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A second press while one is still tracked keeps the first downPoint, so the range is
			// measured from the original press.
			if (this.isTouchDown == false)
			{
				this.downPoint = e.GetPosition(this);
				this.isTouchDown = true;
			}

			e.Handled = true;
			return;
		}

		/// <summary>
		/// 指定されたポイントの差異が一定の範囲内かどうかを判定する。(移動判定はしない)
		/// </summary>
		/// <param name="touchDownPoint">１つ目のポイント（遷移元）</param>
		/// <param name="nowPoint">２つ目のポイント（遷移先）</param>
		/// <returns>指定したポイント間の移動範囲内ならTrue, 指定したポイント間が移動範囲を超えていたらFalse</returns>
		private bool IsTappedRange(Point touchDownPoint, Point nowPoint)
		{
			// Uses the class-wide 20 pixel limit.
			return this.IsTappedRange(touchDownPoint, nowPoint, tappedRange);
		}

		/// <summary>
		/// 指定されたポイントの差異が一定の範囲内かどうかを判定する。(移動判定はしない)
		/// </summary>
		/// <param name="touchDownPoint">遷移元のポイント</param>
		/// <param name="nowPoint">遷移先のポイント</param>
		/// <param name="tappedRange">タッチを検出する判定サイズ(Pixcel値)</param>
		/// <returns>指定したポイント間の移動範囲内ならTrue, 指定したポイント間が移動範囲を超えていたらFalse</returns>
		private bool IsTappedRange(Point touchDownPoint, Point nowPoint, double tappedRange)
		{
            // Only a distance strictly greater than the limit counts as movement; a distance of
            // exactly 20 still returns true.
            if (CalculateHelper.CalculateDistance(touchDownPoint, nowPoint) > tappedRange)
            {
                return false;
            }

			return true;
		}

		/// <summary>
		/// スクロールの初期化処理を行う
		/// </summary>
		protected void InitializeScroll()
		{
			// Fresh transforms are made so the content transform assigned next is the one ScrollY,
			// ScrollTop, the size handler and the bar handler all write to.
			this.scrollBarTranslateTransform = new TranslateTransform();
			this.scrollContentTranslateTransform = new TranslateTransform();

			this.pnlSettingContent.RenderTransform = this.scrollContentTranslateTransform;
			// Initialize calls this once from the constructor; from then on the bar's value drives
			// the content offset.
			this.scrollBar.ScrollChanged += this.ScrollBar_ScrollChanged;
		}

		/// <summary>
		/// スクロールバーのスクロール値が変化した際に呼ばれる
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void ScrollBar_ScrollChanged(object sender, double e)
		{
			// The content moves opposite to the scroll value: a bar value of 150 shifts the
			// content up by setting Y to -150.
			this.scrollContentTranslateTransform.Y = -e;
		}

		/// <summary>
		/// スクロールを最上端に移動する
		/// </summary>
		protected void ScrollTop()
		{
			// Resets the content offset directly and then the bar, so both agree at zero after
			// every page switch.
			this.scrollContentTranslateTransform.Y = 0;
			this.scrollBar.SetScroll(0);
		}

		/// <summary>
		/// 指定位置までスクロールを移動する
		/// </summary>
		/// <param name="moveY">相対スクロール移動量</param>
		protected void ScrollY(double moveY)
		{
			// Turns a relative move into an absolute position clamped to the range 0 to content
			// height minus visible height.
			double areaHeight = this.pnlScroll.ActualHeight;
			double areaContentHeight = this.pnlSettingContent.ActualHeight;
			double minY = 0;
			double maxY = areaContentHeight - areaHeight;
			// When the content fits, maxY is zero or negative and the position is left unchanged.
			if (maxY <= 0)
			{
				return;
			}

			// 相対値を絶対値に変換
			moveY += this.scrollBar.GetScroll();

			// Example: visible 400, content 1000 gives maxY 600; at scroll 590 a move of +30 gives
			// 620, clamped to 600, and the content offset becomes -600.
			if (moveY < minY)
			{
				moveY = minY;
			}
			else if (moveY > maxY)
			{
				moveY = maxY;
			}

            // スクロールバー制御用に絶対位置を公開する
            this.scrollBar.SetScroll(moveY);

            // スクロールバーの値に合わせて、表示エリアを移動させる
            this.scrollContentTranslateTransform.Y = -moveY;
        }

        /// <summary>
        /// スクロール位置に合わせて、スクロール可能領域のサイズを変更する
        /// </summary>
        protected void DrawScroll()
        {
            double areaHeight = this.pnlScroll.ActualHeight;
            double areaContentHeight = this.pnlSettingContent.ActualHeight;

            if (areaHeight > areaContentHeight)
            {
                // スクロールする必要がない場合は何もしない
                return;
            }

            // Example: visible 400, content 1000 gives maxScrollY 600 and a thumb of 400/1000*400
            // = 160; a content offset of -300 gives 300/600*(400-160) = 120.
            double maxScrollY = areaContentHeight - areaHeight;
            double thumbMinHeight = (areaHeight / areaContentHeight) * areaHeight;

            // スクロール位置からスクロールバー表示位置を導き出す
            double scrollBarY = -(this.scrollContentTranslateTransform.Y / maxScrollY * (areaHeight - thumbMinHeight));

            this.scrollBarTranslateTransform.Y = scrollBarY;
        }

        /// <summary>
        /// スクロールエリアでのマウスボタンダウン
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void pnlScroll_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this.Base.Focus();											// フォーカスを移動させないと最終セルの編集状態が残ったままになる為、先にフォーカスを移動する
			// Capture keeps move and up events coming to pnlScroll even when the pointer leaves it
			// mid-drag, so the drag still ends in pnlScroll_MouseUp.
			this.pnlScroll.CaptureMouse();							// このコントロールがキャプチャをする
			this.lastMousePoint = e.GetPosition(this.pnlScroll);	// マウス座標を保持
			this.isScrollDrag = true;								// ドラッグ中にする
			
			// Handling the press stops it bubbling to Base_MouseDown, which is why focus is moved
			// explicitly above.
			e.Handled = true;
		}

		/// <summary>
		/// Leaveイベントでの処理
		/// Handle処理をしていない場合にControlDirectoryWatchがマウス移動を受け取ってしまう。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void controlDirectoryWatch_Leave(object sender, MouseEventArgs e)
		{
			// Re-enters drag mode and takes the current pointer position as the new reference, so
			// the next move does not jump.
			this.pnlScroll.CaptureMouse();							// このコントロールがキャプチャをする
			this.lastMousePoint = e.GetPosition(this.pnlScroll);	// マウス座標を保持
			this.isScrollDrag = true;
		}

		/// <summary>
		/// スクロールエリアでのマウス移動
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void pnlScroll_MouseMove(object sender, MouseEventArgs e)
		{
			// スクロール中
			if (this.isScrollDrag == true)
			{
				// Example: last Y 200, now 150, the pointer moved up 50, so moveY is +50 and the
				// content scrolls 50 further, following the pointer.
				Point mousePoint = e.GetPosition(this.pnlScroll);
				double moveY = this.lastMousePoint.Y - mousePoint.Y;
				
				this.ScrollY(moveY);
				// Storing the new point makes each move relative to the previous one, not to the
				// start of the drag.
				this.lastMousePoint = mousePoint;
				e.Handled = true;
			}
		}

		/// <summary>
		/// スクロールエリアでのマウスボタンアップ
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void pnlScroll_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// スクロール中
			if (this.isScrollDrag == true)
			{
				// Releasing capture raises LostMouseCapture, whose handler clears isScrollDrag, so
				// drag mode ends in one place that also covers capture lost for other reasons.
				this.pnlScroll.ReleaseMouseCapture();
				e.Handled = true;
			}
		}

		/// <summary>
		/// マウスキャプチャを失ったタイミングで処理する
		/// Leave以外のイベントはhandledしない為、Windwosで通知される
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void pnlScroll_LostMouseCapture(object sender, MouseEventArgs e)
		{
			// Any loss of capture ends dragging, so later moves without a new press do not scroll.
			this.isScrollDrag = false;
		}

		/// <summary>
		/// マウスホイールが動いた時
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void pnlScroll_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Example: one notch forward gives Delta 120, so ScrollY(-120) moves toward the top,
			// stopping at 0 through the clamp in ScrollY.
			this.ScrollY(-e.Delta);     // scroll値と方向が逆になる。dtと同じにする。
		}

		/// <summary>
		/// 外部機器設定Baseエリアをクリックした場合にフォーカスを切り替える。
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void Base_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Base is Focusable in XAML, so a click on empty space takes focus away from the child
			// controls.
			this.Base.Focus();
		}

		#region Methods

		/// <summary>
		/// 表示を初期化する。
		/// </summary>
		public void Initialize()
		{
			// Called from the constructor after InitializeComponent; InitializeScroll needs the
			// named XAML elements.
			this.InitializeInertialManager();
			this.InitializeScroll();
		}

		/// <summary>
		/// 慣性マネージャーの初期化処理を行う。
		/// </summary>
		protected void InitializeInertialManager()
		{
			this.inertialManager.Completed += this.inertialManager_Completed;
		}

		/// <summary>
		/// 慣性処理完了シグナル通知コールバック
		/// </summary>
		private void inertialManager_Completed(object sender, EventArgs e)
		{
			// 現在処理なし
		}

		/// <summary>
		/// メニューを表示する
		/// </summary>
		/// <param name="viewEnum">Category</param>
		public void ShowMenu(Enum.SettingExternalDeviceEnum viewEnum)
		{
			// --- 処理中断1 ---
			if (this.settingControlBase != null)
			{
				// 現在表示している場合のコンテンツの削除
				this.pnlSettingContent.Children.Clear();
				// Clearing the children removes the old control from view; nulling the field lets
				// the switch below decide what, if anything, is shown next.
				this.settingControlBase = null;
			}

			// A value matching no case leaves settingControlBase null, so the content area stays
			// empty while the category is still recorded below.
			switch (viewEnum)
			{
				case Enum.SettingExternalDeviceEnum.EasyController:
					// --- EasyController ---
					// 画面成生
					ExternalDeviceSettingControlEC controlEC = new ExternalDeviceSettingControlEC();
					// A new control is built on every selection and given the shared view model.
					controlEC.SetViewModel(this.ExternalDeviceSettingControlECViewModel);
					
					// コンテンツ表示
					this.settingControlBase = controlEC;
					break;
				case Enum.SettingExternalDeviceEnum.ExternalDisplay:
					// --- 外部ディスプレイ ---
					// 画面成生
					if (this.controlExternalDisplay != null)
					{
						// Unhooking the old display control first keeps its size changes from
						// rewriting the scroll area after it has been replaced.
						this.controlExternalDisplay.SizeChanged -= this.ControlExternalDisplay_SizeChanged;
						this.controlExternalDisplay = null;
					}
					this.controlExternalDisplay = new ExternalDeviceSettingControlExternalDisplay();
					this.controlExternalDisplay.SetViewModel(this.ExternalDeviceSettingControlExternalDisplayViewModel);
					// Only the display control is watched for size changes, so its scroll range
					// keeps up when its height changes after loading.
					this.controlExternalDisplay.SizeChanged += this.ControlExternalDisplay_SizeChanged;

					// コンテンツ表示
					this.settingControlBase = this.controlExternalDisplay;
					break;
				default:
					break;
			}

			// --- 処理中断2 ---
			if (this.settingControlBase != null)
			{
				// Sizes are read on Loaded because ActualHeight is zero until layout has run; each
				// newly built control gets its own handler.
				this.settingControlBase.Loaded += (s, e) =>
				{
					double areaHeight = this.pnlScroll.ActualHeight;
					double areaContentHeight = this.pnlSettingContent.ActualHeight;
					this.scrollBar.SetScrollAreaSize(areaContentHeight, areaHeight);
				};

				// 新コンテンツ容量追加
				this.pnlSettingContent.Children.Add(this.settingControlBase);
				// The grid takes the control's declared Height, which sets the total height
				// ScrollY and the bar scroll through.
				this.pnlSettingContent.Height = this.settingControlBase.Height;
			}

			// スクロールを最上端位置にする
			this.ScrollTop();

			// 表示Categoryを変更する
			this.SettingExternalDevicePanelViewModel.CategoryType = viewEnum;
		}

		/// <summary>
		/// 外部ディスプレイ設定画面におけるボタン表示が追加された際のイベント
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void ControlExternalDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// 各種高さ情報を更新
			double areaHeight = this.pnlScroll.ActualHeight;
			// Example: content grows from 800 to 1000 in a 400 high area, so the bar is given a
			// 600 pixel range instead of 400.
			double areaContentHeight = e.NewSize.Height;
			this.scrollBar.SetScrollAreaSize(areaContentHeight, areaHeight);
			// The grid follows the display control's declared Height rather than the measured size
			// from the event.
			this.pnlSettingContent.Height = this.controlExternalDisplay.Height;

			// 最大スクロール時の高さ変更の場合の補正が行われないので補正する
			this.scrollContentTranslateTransform.Y = -this.scrollBar.GetScroll();
		}

		#endregion

		#region Event

		/// <summary>
		/// 各メニューのclickイベントを呼び出す折り返し関数
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void sleEasyController_Click(object sender, RoutedEventArgs e)
		{
			// EasyController設定画面を表示する
			this.ShowMenu(Enum.SettingExternalDeviceEnum.EasyController);
		}

		/// <summary>
		/// 外部ディスプレイ設定画面を表示する
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="e">イベント引数</param>
		private void sleExternalDisplay_Click(object sender, RoutedEventArgs e)
		{
			// 外部ディスプレイ設定画面を表示する
			this.ShowMenu(Enum.SettingExternalDeviceEnum.ExternalDisplay);
		}

		#endregion
	}
}
