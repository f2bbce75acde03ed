/*
 * Provides a borderless, topmost window over the primary screen in which one element follows the
 * pointer until a button is released. The caller passes the element, a payload and a start point
 * to SetContent. Each move re-centres the element and raises ContentDragMove. The release raises
 * ContentDragEnd and closes the window, so each instance serves a single drag.
 */
namespace Dorlaren.xSyncUILib.UI
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using Dorlaren.xSyncUILib.Utility;
	using QualaTo.xSyncClassroom.Common.Utility;

	public class DragLayerWindow : MessageHookWindow
	{
		public event EventHandler<DragContentInfo> ContentDragMove;

		public event EventHandler<DragContentInfo> ContentDragEnd;

		private bool isHide;

		private Canvas baseCanvas;

		private FrameworkElement dragControl;

		private object dragInfo;

		private TranslateTransform contentTranslate = new TranslateTransform();

		protected ScaleTransform contentRootScale = new ScaleTransform();

		public DragLayerWindow()
			: base()
		{
			this.AllowsTransparency = true;
			// Alpha 1 rather than 0: on a window with AllowsTransparency, fully transparent pixels
			// let input fall through, so this keeps the whole layer receiving the pointer while
			// looking empty.
			this.Background = new BrushConverter().ConvertFromString( "#01FFFFFF" ) as SolidColorBrush;
			this.WindowStyle = WindowStyle.None;
			this.Topmost = true;
			this.ShowInTaskbar = false;
			this.Top = 0;
			this.Left = 0;
			this.Width = SystemParameters.PrimaryScreenWidth;
			this.Height = SystemParameters.PrimaryScreenHeight;

			// Scales the canvas, not the window; a non-positive result leaves the transform at
			// identity.
			this.UpdateScale();

			this.baseCanvas = new Canvas();
			this.baseCanvas.Width = this.Width;
			this.baseCanvas.Height = this.Height;
			this.baseCanvas.RenderTransform = this.contentRootScale;
			this.Content = this.baseCanvas;
		}

		protected override void OnInitialized( EventArgs e )
		{
			base.OnInitialized( e );

			this.isHide = false;
			this.Loaded += this.DragLayerWindow_Loaded;
			this.ShowProc();
		}

		private void DragLayerWindow_Loaded( object sender, RoutedEventArgs e )
		{
		}

		protected void UpdateScale()
		{
			double scale = MonitorHelper.Primary.GetAdjustmentScale();
			if ( scale <= 0 )
				return;

			this.contentRootScale.ScaleX = scale;
			this.contentRootScale.ScaleY = scale;
		}

		private void ShowProc()
		{
			Show();
		}

		private void HideProc()
		{
			// Only the first call closes the window; every later call returns here.
			if ( this.isHide )
				return;

			this.isHide = true;
			this.IsHitTestVisible = false;
			this.Close();
		}

		public void SetContent( FrameworkElement control, object info, Point point )
		{
			this.dragControl = control;
			this.dragInfo = info;

			this.dragControl.RenderTransform = this.contentTranslate;
			// Centres the element on the point: with Width 200 and point.X 500, X becomes 400.
			// Width and Height must be set explicitly, since an unset size is NaN and would make
			// the offset NaN.
			this.contentTranslate.X = point.X - this.dragControl.Width * 0.5;
			this.contentTranslate.Y = point.Y - this.dragControl.Height * 0.5;

			// The element is added hidden, then shown and given mouse capture in a queued
			// dispatcher call. Capture keeps move and up events coming to the element even when
			// the pointer leaves it.
			this.dragControl.Visibility = Visibility.Hidden;
			this.baseCanvas.Children.Add( this.dragControl );

			this.dragControl.MouseMove += this.DragControl_MouseMove;
			this.dragControl.MouseUp += this.DragControl_MouseUp;

			this.Dispatcher.BeginInvoke( new Action( () =>
			{
				this.dragControl.Visibility = Visibility.Visible;
				this.dragControl.CaptureMouse();
			} ) );
		}

		private void DragControl_MouseMove( object sender, MouseEventArgs e )
		{
			Point point = e.GetPosition( this.baseCanvas );
			Point rePt = new Point( point.X - this.dragControl.Width * 0.5, point.Y - this.dragControl.Height * 0.5 );
			this.contentTranslate.X = rePt.X;
			this.contentTranslate.Y = rePt.Y;

			this.ContentDragMove?.Invoke( this, new DragContentInfo( this.dragControl, this.dragInfo, point ) );
		}

		private void DragControl_MouseUp( object sender, MouseButtonEventArgs e )
		{
			Point point = e.GetPosition( this.baseCanvas );
			this.ContentDragEnd?.Invoke( this, new DragContentInfo( this.dragControl, this.dragInfo, point ) );

			// The element is let go, so the closed window keeps no hold on it and it can be added
			// elsewhere.
			this.dragControl.MouseMove -= this.DragControl_MouseMove;
			this.dragControl.MouseUp -= this.DragControl_MouseUp;
			this.baseCanvas.Children.Remove( this.dragControl );

			this.HideProc();
		}
	}

	/// <summary>
	/// Immutable record passed to both drag events: the dragged element, the caller's payload and
	/// the pointer position relative to the canvas.
	/// </summary>
	public class DragContentInfo
	{
		public FrameworkElement Control { get; private set; }

		public object Object { get; private set; }

		public Point Point { get; private set; }

		public DragContentInfo( FrameworkElement control, object obj, Point point)
		{
			this.Control = control;
			this.Object = obj;
			this.Point = point;
		}
	}
}
