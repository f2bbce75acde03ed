/*
 * On/off slide switch: a rounded track with a round thumb that sits left while off and right while
 * on, and an optional state text on the free side. A click or tap on the switch toggles IsChecked;
 * every change of IsChecked, from the user, code or a binding, raises IsCheckedChanged with the
 * new value. The track, thumb and text colours follow the state: disabled, pressed, mouse-over or
 * resting, each for on and off, with the same property names and defaults as
 * TitleSlideSwitchControl, which passes its own values through.
 */
namespace Dorlaren.xSyncUILib.UI
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;

	/// <summary>
	/// CustomSlideSwitch.xaml の相互作用ロジック
	/// </summary>
	public partial class CustomSlideSwitch : UserControl
	{
		/// <summary>
		/// Binds two-way by default, so {Binding Flag} in XAML writes the user's toggle back.
		/// </summary>
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register( nameof( IsChecked ), typeof( bool ), typeof( CustomSlideSwitch ),
			new FrameworkPropertyMetadata( false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCheckedPropertyChanged ) );

		/// <summary>
		/// Bindings, styles and XAML set IsCheckedProperty directly and skip this setter, so
		/// anything that must happen on a change belongs in OnIsCheckedPropertyChanged, not here.
		/// </summary>
		public bool IsChecked
		{
			get { return (bool)this.GetValue( IsCheckedProperty ); }
			set { this.SetValue( IsCheckedProperty, value ); }
		}

		/// <summary>
		/// Raised after IsChecked changed; the argument is the new value.
		/// </summary>
		public event EventHandler<bool> IsCheckedChanged;

		/// <summary>
		/// Track background while off, enabled, not pressed and not under the pointer. Every look
		/// property registers OnLookChanged, so assigning a brush or text at run time repaints at
		/// once instead of waiting for the next input event.
		/// </summary>
		public static readonly DependencyProperty BaseBackColorProperty = DependencyProperty.Register( nameof( BaseBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BaseBackColor
		{
			get { return (Brush)this.GetValue( BaseBackColorProperty ); }
			set { this.SetValue( BaseBackColorProperty, value ); }
		}

		/// <summary>
		/// Border brush of the track in the same resting off state; each Stroke property below
		/// feeds the track's BorderBrush or the thumb's Stroke in the same way.
		/// </summary>
		public static readonly DependencyProperty BaseStrokeColorProperty = DependencyProperty.Register( nameof( BaseStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BaseStrokeColor
		{
			get { return (Brush)this.GetValue( BaseStrokeColorProperty ); }
			set { this.SetValue( BaseStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Off-state track colours while the pointer is over the switch; like the pressed pair
		/// below, the default equals the resting default, so no hover or press change shows until a
		/// caller sets it.
		/// </summary>
		public static readonly DependencyProperty BaseMouseOverBackColorProperty = DependencyProperty.Register( nameof( BaseMouseOverBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BaseMouseOverBackColor
		{
			get { return (Brush)this.GetValue( BaseMouseOverBackColorProperty ); }
			set { this.SetValue( BaseMouseOverBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BaseMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( BaseMouseOverStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BaseMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( BaseMouseOverStrokeColorProperty ); }
			set { this.SetValue( BaseMouseOverStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Track colours while off and held down by mouse or touch; the on state has its own
		/// pressed pair further down.
		/// </summary>
		public static readonly DependencyProperty BasePressedBackColorProperty = DependencyProperty.Register( nameof( BasePressedBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BasePressedBackColor
		{
			get { return (Brush)this.GetValue( BasePressedBackColorProperty ); }
			set { this.SetValue( BasePressedBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BasePressedStrokeColorProperty = DependencyProperty.Register( nameof( BasePressedStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush BasePressedStrokeColor
		{
			get { return (Brush)this.GetValue( BasePressedStrokeColorProperty ); }
			set { this.SetValue( BasePressedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// The Checked track brushes default to DodgerBlue, against Silver for off, so the on state
		/// is set apart even when a caller sets nothing.
		/// </summary>
		public static readonly DependencyProperty BaseCheckedMouseOverBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedMouseOverBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedMouseOverBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedMouseOverBackColorProperty ); }
			set { this.SetValue( BaseCheckedMouseOverBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BaseCheckedMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedMouseOverStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedMouseOverStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedMouseOverStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Track colours while on and held down; pressing takes priority over hover in UpdateLook,
		/// so these win while a press is in progress over the switch.
		/// </summary>
		public static readonly DependencyProperty BaseCheckedPressedBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedPressedBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedPressedBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedPressedBackColorProperty ); }
			set { this.SetValue( BaseCheckedPressedBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BaseCheckedPressedStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedPressedStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedPressedStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedPressedStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedPressedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Resting on-state track colours, used when the switch is on, enabled, not pressed and not
		/// under the pointer.
		/// </summary>
		public static readonly DependencyProperty BaseCheckedBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedBackColorProperty ); }
			set { this.SetValue( BaseCheckedBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BaseCheckedStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.DodgerBlue, OnLookChanged ) );

		public Brush BaseCheckedStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Disabled track colours override every other state, checked or not, because UpdateLook
		/// tests IsEnabled first.
		/// </summary>
		public static readonly DependencyProperty BaseDisabledBackColorProperty = DependencyProperty.Register( nameof( BaseDisabledBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Gray, OnLookChanged ) );

		public Brush BaseDisabledBackColor
		{
			get { return (Brush)this.GetValue( BaseDisabledBackColorProperty ); }
			set { this.SetValue( BaseDisabledBackColorProperty, value ); }
		}

		public static readonly DependencyProperty BaseDisabledStrokeColorProperty = DependencyProperty.Register( nameof( BaseDisabledStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Gray, OnLookChanged ) );

		public Brush BaseDisabledStrokeColor
		{
			get { return (Brush)this.GetValue( BaseDisabledStrokeColorProperty ); }
			set { this.SetValue( BaseDisabledStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Thumb fill while off and resting; every thumb brush defaults to White except the
		/// disabled pair, which defaults to Silver.
		/// </summary>
		public static readonly DependencyProperty ThumbBackColorProperty = DependencyProperty.Register( nameof( ThumbBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbBackColor
		{
			get { return (Brush)this.GetValue( ThumbBackColorProperty ); }
			set { this.SetValue( ThumbBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbStrokeColorProperty = DependencyProperty.Register( nameof( ThumbStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbStrokeColorProperty ); }
			set { this.SetValue( ThumbStrokeColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbMouseOverBackColorProperty = DependencyProperty.Register( nameof( ThumbMouseOverBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbMouseOverBackColor
		{
			get { return (Brush)this.GetValue( ThumbMouseOverBackColorProperty ); }
			set { this.SetValue( ThumbMouseOverBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( ThumbMouseOverStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbMouseOverStrokeColorProperty ); }
			set { this.SetValue( ThumbMouseOverStrokeColorProperty, value ); }
		}

		/// <summary>
		/// The only pressed pair for the thumb; UpdateLook uses it both when off and when on, so
		/// there is no ThumbCheckedPressed property.
		/// </summary>
		public static readonly DependencyProperty ThumbPressedBackColorProperty = DependencyProperty.Register( nameof( ThumbPressedBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbPressedBackColor
		{
			get { return (Brush)this.GetValue( ThumbPressedBackColorProperty ); }
			set { this.SetValue( ThumbPressedBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbPressedStrokeColorProperty = DependencyProperty.Register( nameof( ThumbPressedStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbPressedStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbPressedStrokeColorProperty ); }
			set { this.SetValue( ThumbPressedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Thumb colours while on and under the pointer, chosen only when no press is in progress.
		/// </summary>
		public static readonly DependencyProperty ThumbCheckedMouseOverBackColorProperty = DependencyProperty.Register( nameof( ThumbCheckedMouseOverBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbCheckedMouseOverBackColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedMouseOverBackColorProperty ); }
			set { this.SetValue( ThumbCheckedMouseOverBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbCheckedMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( ThumbCheckedMouseOverStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbCheckedMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedMouseOverStrokeColorProperty ); }
			set { this.SetValue( ThumbCheckedMouseOverStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Resting on-state thumb colours.
		/// </summary>
		public static readonly DependencyProperty ThumbCheckedBackColorProperty = DependencyProperty.Register( nameof( ThumbCheckedBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbCheckedBackColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedBackColorProperty ); }
			set { this.SetValue( ThumbCheckedBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbCheckedStrokeColorProperty = DependencyProperty.Register( nameof( ThumbCheckedStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush ThumbCheckedStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedStrokeColorProperty ); }
			set { this.SetValue( ThumbCheckedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Disabled thumb colours, applied whatever IsChecked is while the control is disabled.
		/// </summary>
		public static readonly DependencyProperty ThumbDisabledBackColorProperty = DependencyProperty.Register( nameof( ThumbDisabledBackColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush ThumbDisabledBackColor
		{
			get { return (Brush)this.GetValue( ThumbDisabledBackColorProperty ); }
			set { this.SetValue( ThumbDisabledBackColorProperty, value ); }
		}

		public static readonly DependencyProperty ThumbDisabledStrokeColorProperty = DependencyProperty.Register( nameof( ThumbDisabledStrokeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.Silver, OnLookChanged ) );

		public Brush ThumbDisabledStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbDisabledStrokeColorProperty ); }
			set { this.SetValue( ThumbDisabledStrokeColorProperty, value ); }
		}

		/// <summary>
		/// State text colour while off; the text colour follows only the enabled and checked
		/// states, never hover or press.
		/// </summary>
		public static readonly DependencyProperty TextForeColorProperty = DependencyProperty.Register( nameof( TextForeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush TextForeColor
		{
			get { return (Brush)this.GetValue( TextForeColorProperty ); }
			set { this.SetValue( TextForeColorProperty, value ); }
		}

		/// <summary>
		/// State text colour while on.
		/// </summary>
		public static readonly DependencyProperty TextCheckedForeColorProperty = DependencyProperty.Register( nameof( TextCheckedForeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush TextCheckedForeColor
		{
			get { return (Brush)this.GetValue( TextCheckedForeColorProperty ); }
			set { this.SetValue( TextCheckedForeColorProperty, value ); }
		}

		/// <summary>
		/// Text colour while disabled, white by default like the two text brushes above.
		/// </summary>
		public static readonly DependencyProperty TextDisabledForeColorProperty = DependencyProperty.Register( nameof( TextDisabledForeColor ), typeof( Brush ), typeof( CustomSlideSwitch ), new PropertyMetadata( Brushes.White, OnLookChanged ) );

		public Brush TextDisabledForeColor
		{
			get { return (Brush)this.GetValue( TextDisabledForeColorProperty ); }
			set { this.SetValue( TextDisabledForeColorProperty, value ); }
		}

		/// <summary>
		/// Text shown while on; the default null leaves the state text empty.
		/// </summary>
		public static readonly DependencyProperty CheckedTextProperty = DependencyProperty.Register( nameof( CheckedText ), typeof( string ), typeof( CustomSlideSwitch ), new PropertyMetadata( null, OnLookChanged ) );

		public string CheckedText
		{
			get { return (string)this.GetValue( CheckedTextProperty ); }
			set { this.SetValue( CheckedTextProperty, value ); }
		}

		/// <summary>
		/// Text shown while off; also null by default, so the switch shows no words until one of
		/// these is set.
		/// </summary>
		public static readonly DependencyProperty UnCheckedTextProperty = DependencyProperty.Register( nameof( UnCheckedText ), typeof( string ), typeof( CustomSlideSwitch ), new PropertyMetadata( null, OnLookChanged ) );

		public string UnCheckedText
		{
			get { return (string)this.GetValue( UnCheckedTextProperty ); }
			set { this.SetValue( UnCheckedTextProperty, value ); }
		}

		/// <summary>
		/// True between a press on the switch and its release or the loss of the capture.
		/// </summary>
		private bool isPressed;

		/// <summary>
		/// InitializeComponent must run first, because UpdateLook writes to Track, Thumb and
		/// txtState, which it creates.
		/// </summary>
		public CustomSlideSwitch()
		{
			InitializeComponent();

			// IsEnabled is not one of the look properties, so this handler is what repaints with
			// or without the disabled colours, also when the change comes from an ancestor.
			this.IsEnabledChanged += ( s, e ) => this.UpdateLook();
			// Default values raise no property-changed callback, so this call paints the initial
			// off look with the default brushes.
			this.UpdateLook();
		}

		/// <summary>
		/// The property system calls this only when the value really changes, so setting IsChecked
		/// to its current value raises no event.
		/// </summary>
		private static void OnIsCheckedPropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			var control = (CustomSlideSwitch)d;
			// Repaints before raising the event, so handlers already see the thumb on its new
			// side.
			control.UpdateLook();
			control.IsCheckedChanged?.Invoke( control, (bool)e.NewValue );
		}

		/// <summary>
		/// Shared by every brush and text property; any change simply recomputes the whole look.
		/// </summary>
		private static void OnLookChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( (CustomSlideSwitch)d ).UpdateLook();
		}

		#region 入力処理
		/// <summary>
		/// IsMouseOver has no change callback here, so entering and leaving repaint by hand to
		/// switch between hover and resting colours.
		/// </summary>
		protected override void OnMouseEnter( MouseEventArgs e )
		{
			base.OnMouseEnter( e );
			this.UpdateLook();
		}

		protected override void OnMouseLeave( MouseEventArgs e )
		{
			base.OnMouseLeave( e );
			this.UpdateLook();
		}

		/// <summary>
		/// Only marks the press; the toggle waits for the release, so a press dragged off the
		/// switch can still be abandoned.
		/// </summary>
		protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
		{
			base.OnMouseLeftButtonDown( e );
			this.isPressed = true;
			// Capture keeps the release coming to this control even when the pointer has left it
			// by then.
			this.CaptureMouse();
			this.UpdateLook();
			// Marked handled so the press does not bubble on to parent elements.
			e.Handled = true;
		}

		protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
		{
			base.OnMouseLeftButtonUp( e );
			// Ignores a release whose press did not start on this switch, or whose press was
			// already cancelled by a capture loss.
			if ( !this.isPressed )
			{
				return;
			}

			// Released outside the switch cancels the press, as with a button.
			var inside = new Rect( this.RenderSize ).Contains( e.GetPosition( this ) );
			// Cleared before releasing capture; the release raises LostMouseCapture, which clears
			// the flag and repaints as well.
			this.isPressed = false;
			this.ReleaseMouseCapture();
			// The toggle runs after capture is released, so IsCheckedChanged handlers run with no
			// capture held by the switch.
			if ( inside )
			{
				this.Toggle();
			}
			// Still needed when the pointer was outside: no IsChecked change happens then, so only
			// this call drops the pressed colours.
			this.UpdateLook();
			e.Handled = true;
		}

		/// <summary>
		/// Runs when capture goes away without a release, such as when another element or the
		/// system takes it, and ends the press without toggling.
		/// </summary>
		protected override void OnLostMouseCapture( MouseEventArgs e )
		{
			base.OnLostMouseCapture( e );
			this.isPressed = false;
			this.UpdateLook();
		}

		/// <summary>
		/// Touch follows the same pattern as the mouse: press on down, decide on up.
		/// </summary>
		protected override void OnTouchDown( TouchEventArgs e )
		{
			base.OnTouchDown( e );
			// Handled, so the touch is not promoted to a mouse press that would toggle again.
			this.isPressed = true;
			// Captures only this touch device, so its up and capture loss reach the switch even
			// after the finger has slid off.
			this.CaptureTouch( e.TouchDevice );
			this.UpdateLook();
			e.Handled = true;
		}

		protected override void OnTouchUp( TouchEventArgs e )
		{
			base.OnTouchUp( e );
			// An up from a touch whose down was not taken here, or was cancelled, leaves the state
			// alone.
			if ( !this.isPressed )
			{
				return;
			}

			// The rectangle spans from 0,0 to the rendered size, e.g. a switch 60 wide rejects a
			// lift at x 70 and keeps its state.
			var inside = new Rect( this.RenderSize ).Contains( e.GetTouchPoint( this ).Position );
			this.isPressed = false;
			// Released for the same device that was captured in OnTouchDown.
			this.ReleaseTouchCapture( e.TouchDevice );
			if ( inside )
			{
				this.Toggle();
			}
			// Repaints for the case where the finger lifted outside and IsChecked did not change.
			this.UpdateLook();
			e.Handled = true;
		}

		/// <summary>
		/// Cancels a touch press whose capture is lost, with the same result as the mouse case: no
		/// toggle, resting colours back.
		/// </summary>
		protected override void OnLostTouchCapture( TouchEventArgs e )
		{
			base.OnLostTouchCapture( e );
			this.isPressed = false;
			this.UpdateLook();
		}
		#endregion

		/// <summary>
		/// SetCurrentValue keeps a binding on IsChecked in place.
		/// </summary>
		private void Toggle()
		{
			// Goes through the property system, so OnIsCheckedPropertyChanged repaints and raises
			// IsCheckedChanged, and the default two-way binding pushes the new value to its
			// source.
			this.SetCurrentValue( IsCheckedProperty, !this.IsChecked );
		}

		/// <summary>
		/// 状態に合わせて色・つまみ位置・文字を更新
		/// </summary>
		private void UpdateLook()
		{
			// Every branch below assigns all five brushes, with precedence disabled, then pressed,
			// then hover, then resting.
			Brush baseBack, baseStroke, thumbBack, thumbStroke, textFore;

			// Tested first, so a disabled switch that is on shows disabled colours, though its
			// thumb still sits on the right.
			if ( !this.IsEnabled )
			{
				baseBack = this.BaseDisabledBackColor;
				baseStroke = this.BaseDisabledStrokeColor;
				thumbBack = this.ThumbDisabledBackColor;
				thumbStroke = this.ThumbDisabledStrokeColor;
				textFore = this.TextDisabledForeColor;
			}
			else if ( this.IsChecked )
			{
				// Pressed beats hover, as the pointer is usually over the switch while it is
				// pressed.
				if ( this.isPressed )
				{
					baseBack = this.BaseCheckedPressedBackColor;
					baseStroke = this.BaseCheckedPressedStrokeColor;
					// The thumb has one pressed pair for both states.
					thumbBack = this.ThumbPressedBackColor;
					thumbStroke = this.ThumbPressedStrokeColor;
				}
				else if ( this.IsMouseOver )
				{
					baseBack = this.BaseCheckedMouseOverBackColor;
					baseStroke = this.BaseCheckedMouseOverStrokeColor;
					thumbBack = this.ThumbCheckedMouseOverBackColor;
					thumbStroke = this.ThumbCheckedMouseOverStrokeColor;
				}
				else
				{
					baseBack = this.BaseCheckedBackColor;
					baseStroke = this.BaseCheckedStrokeColor;
					thumbBack = this.ThumbCheckedBackColor;
					thumbStroke = this.ThumbCheckedStrokeColor;
				}
				// Set once after the inner choice because the text colour depends only on the
				// checked state.
				textFore = this.TextCheckedForeColor;
			}
			else
			{
				if ( this.isPressed )
				{
					baseBack = this.BasePressedBackColor;
					baseStroke = this.BasePressedStrokeColor;
					thumbBack = this.ThumbPressedBackColor;
					thumbStroke = this.ThumbPressedStrokeColor;
				}
				else if ( this.IsMouseOver )
				{
					baseBack = this.BaseMouseOverBackColor;
					baseStroke = this.BaseMouseOverStrokeColor;
					thumbBack = this.ThumbMouseOverBackColor;
					thumbStroke = this.ThumbMouseOverStrokeColor;
				}
				else
				{
					baseBack = this.BaseBackColor;
					baseStroke = this.BaseStrokeColor;
					thumbBack = this.ThumbBackColor;
					thumbStroke = this.ThumbStrokeColor;
				}
				// Off-state text colour, again the same for pressed, hover and resting.
				textFore = this.TextForeColor;
			}

			// Track takes a background and border brush, and Thumb a fill and stroke.
			this.Track.Background = baseBack;
			this.Track.BorderBrush = baseStroke;
			this.Thumb.Fill = thumbBack;
			this.Thumb.Stroke = thumbStroke;
			this.txtState.Foreground = textFore;

			// On: thumb right, text left. Off: thumb left, text right.
			this.Thumb.HorizontalAlignment = this.IsChecked ? HorizontalAlignment.Right : HorizontalAlignment.Left;
			// Keeps the text on the side the thumb has left, so the two never overlap.
			this.txtState.HorizontalAlignment = this.IsChecked ? HorizontalAlignment.Left : HorizontalAlignment.Right;
			// Swaps the text with the state; a null text leaves the block empty.
			this.txtState.Text = this.IsChecked ? this.CheckedText : this.UnCheckedText;
		}
	}
}
