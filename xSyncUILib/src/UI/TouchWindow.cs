/*
 * Keeps a list of registered controls and filters the window's native messages. Mouse messages for
 * which NativeMethod.IsTouchMessage() is true are marked handled when a registered control holds a
 * touch capture or lies under the message's point. WM_TOUCH goes to the helper created on Loaded,
 * and the base hook still runs for every message that is not already handled.
 */
namespace Dorlaren.xSyncUILib.UI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using Dorlaren.xSyncUILib.Utility;
	using QualaTo.xSyncClassroom.Common.Utility;
	using QualaTo.xSyncClassroom.Common.Utility.Native;

	public class TouchWindow : MessageHookWindow
	{
		protected List<UIElement> TouchEnableConrols;

		protected WMTouchEventHelper WMTouchEventHelper;

		public TouchWindow()
		{
			// Disables press-and-hold on this window, so a held touch is not turned into a
			// right-click gesture.
			Stylus.SetIsPressAndHoldEnabled( this, false );

			this.TouchEnableConrols = new List<UIElement>();
			this.Loaded += this.TouchWindow_Loaded;
		}

		private void TouchWindow_Loaded( object sender, RoutedEventArgs e )
		{
			this.WMTouchEventHelper = new WMTouchEventHelper( this );
		}

		protected override IntPtr WndProc( IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref Boolean handled )
		{
			// A message already handled by an earlier hook returns immediately and skips the base
			// hook too.
			if ( handled )
				return IntPtr.Zero;

			switch ( (NativeMethod.WM)msg )
			{
				case NativeMethod.WM.MOUSEMOVE:
				case NativeMethod.WM.LBUTTONDOWN:
				case NativeMethod.WM.LBUTTONUP:
				case NativeMethod.WM.LBUTTONDBLCLK:
				case NativeMethod.WM.RBUTTONDOWN:
				case NativeMethod.WM.RBUTTONUP:
				case NativeMethod.WM.RBUTTONDBLCLK:
				case NativeMethod.WM.MBUTTONDOWN:
				case NativeMethod.WM.MBUTTONUP:
				case NativeMethod.WM.MBUTTONDBLCLK:
				case NativeMethod.WM.MOUSEWHEEL:
					if ( NativeMethod.IsTouchMessage() && this.TouchEnableConrols.Count > 0 )
					{
						bool isCaptured = this.TouchEnableConrols.Exists( control => control.AreAnyTouchesCapturedWithin );

						if ( isCaptured )
						{
							handled = true;
						}
						else
						{
							// Low word is x, high word is y, both signed: an lParam of 0x00C80064
							// gives x=100 and y=200. Read as a long, so a 64-bit lParam never
							// overflows.
							int x = unchecked( (short)lParam.ToInt64() );
							int y = unchecked( (short)( lParam.ToInt64() >> 16 ) );
							// The wheel message carries screen coordinates; the others carry client
							// coordinates and are moved by the client area's screen origin.
							var screenPos = (NativeMethod.WM)msg == NativeMethod.WM.MOUSEWHEEL ? new Point( x, y ) : this.PointToScreen( new Point( 0, 0 ) ) + new Vector( x, y );
							var transPos = MonitorHelper.Primary.WPF.TransformToPoint( MonitorHelper.Primary.Native, screenPos );
							// Compares the point against each registered control's screen
							// rectangle; the first match ends the search.
							var index = this.TouchEnableConrols.FindIndex( control => WPFHelper.RectToScreen( control ).Contains( transPos ) );
							if ( index >= 0 )
								handled = true;
						}
					}
					break;

				case NativeMethod.WM.TOUCH:
					WMTouchEventHelper.WMTouchProc( wParam, lParam, this );
					break;
			}

			base.WndProc( hwnd, msg, wParam, lParam, ref handled );
			return IntPtr.Zero;
		}

		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );
			this.TouchEnableConrols.Clear();
		}

		public void AddTouchEnableControl( UIElement control )
		{
			// Duplicates are ignored, so a single Remove always drops a control completely.
			if ( !this.TouchEnableConrols.Contains( control ) )
				this.TouchEnableConrols.Add( control );
		}

		public void RemoveTouchEnableControl( UIElement control )
		{
			if ( this.TouchEnableConrols.Contains( control ) )
				this.TouchEnableConrols.Remove( control );
		}
	}
}
