/*
 * Defines a user control whose public surface is a title, a checked state and a large set of
 * brushes and texts, all stored as dependency properties so XAML, styles and bindings can set
 * them. The visual tree comes from the XAML loaded in the constructor. The only behaviour in code
 * is relaying a bool change: the handler at the end re-raises it as IsCheckedChanged with this
 * control as sender. Writes to IsChecked itself raise nothing here, because its registration has
 * no change callback.
 */
namespace Dorlaren.xSyncUILib.UI
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	/// <summary>
	/// TitleSlideSwitchControl.xaml 的互動邏輯
	/// </summary>
	public partial class TitleSlideSwitchControl : UserControl
	{
		/// <summary>
		/// Each wrapper below only forwards to GetValue/SetValue on its registered property. XAML,
		/// bindings, styles and animations call SetValue directly and skip the wrapper, so a check
		/// or side effect placed in a setter would not run for them; such logic belongs in the
		/// property metadata.
		/// </summary>
		public string Title
		{
			get { return (string)this.GetValue( TitleProperty ); }
			set { this.SetValue( TitleProperty, value ); }
		}

		/// <summary>
		/// Typed int, unlike the built-in double FontSize, so code must assign whole numbers; the
		/// getter's cast matches the int registration and its default of 22.
		/// </summary>
		public int TitleFontSize
		{
			get { return (int)this.GetValue( TitleFontSizeProperty ); }
			set { this.SetValue( TitleFontSizeProperty, value ); }
		}

		/// <summary>
		/// The default Brushes.White is a frozen shared instance. To change the colour, assign a
		/// new brush rather than modifying the one the getter returns, because modifying a frozen
		/// brush throws.
		/// </summary>
		public Brush TitleForegroundColor
		{
			get { return (Brush)this.GetValue( TitleForegroundColorProperty ); }
			set { this.SetValue( TitleForegroundColorProperty, value ); }
		}

		/// <summary>
		/// Defaults to the same white as TitleForegroundColor, so the two title colours are
		/// identical until a caller sets one of them.
		/// </summary>
		public Brush TitleForegroundDisabledColor
		{
			get { return (Brush)this.GetValue( TitleForegroundDisabledColorProperty ); }
			set { this.SetValue( TitleForegroundDisabledColorProperty, value ); }
		}

		/// <summary>
		/// A plain bool with default true, not a Visibility; whatever consumes it has to convert
		/// it, since nothing in this class does.
		/// </summary>
		public bool IsVisibleTitle
		{
			get { return (bool)this.GetValue( IsVisibleTitleProperty ); }
			set { this.SetValue( IsVisibleTitleProperty, value ); }
		}

		/// <summary>
		/// The Base* brushes come in back/stroke pairs, one pair per state named in the property:
		/// normal, mouse-over, pressed, checked mouse-over, checked pressed, checked and disabled.
		/// By default every unchecked pair is Silver, every checked pair DodgerBlue and the
		/// disabled pair Gray. As a result, the hover and pressed values equal the resting value
		/// until a caller sets them apart.
		/// </summary>
		public Brush BaseBackColor
		{
			get { return (Brush)this.GetValue( BaseBackColorProperty ); }
			set { this.SetValue( BaseBackColorProperty, value ); }
		}

		public Brush BaseStrokeColor
		{
			get { return (Brush)this.GetValue( BaseStrokeColorProperty ); }
			set { this.SetValue( BaseStrokeColorProperty, value ); }
		}

		public Brush BaseMouseOverBackColor
		{
			get { return (Brush)this.GetValue( BaseMouseOverBackColorProperty ); }
			set { this.SetValue( BaseMouseOverBackColorProperty, value ); }
		}

		public Brush BaseMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( BaseMouseOverStrokeColorProperty ); }
			set { this.SetValue( BaseMouseOverStrokeColorProperty, value ); }
		}

		public Brush BasePressedBackColor
		{
			get { return (Brush)this.GetValue( BasePressedBackColorProperty ); }
			set { this.SetValue( BasePressedBackColorProperty, value ); }
		}

		public Brush BasePressedStrokeColor
		{
			get { return (Brush)this.GetValue( BasePressedStrokeColorProperty ); }
			set { this.SetValue( BasePressedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Both checked hover and checked press pairs default to DodgerBlue like
		/// BaseCheckedBackColor. If only BaseCheckedBackColor is overridden, these stay at the old
		/// blue, so set the checked pairs together to keep one colour.
		/// </summary>
		public Brush BaseCheckedMouseOverBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedMouseOverBackColorProperty ); }
			set { this.SetValue( BaseCheckedMouseOverBackColorProperty, value ); }
		}

		public Brush BaseCheckedMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedMouseOverStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedMouseOverStrokeColorProperty, value ); }
		}

		public Brush BaseCheckedPressedBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedPressedBackColorProperty ); }
			set { this.SetValue( BaseCheckedPressedBackColorProperty, value ); }
		}

		public Brush BaseCheckedPressedStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedPressedStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedPressedStrokeColorProperty, value ); }
		}

		public Brush BaseCheckedBackColor
		{
			get { return (Brush)this.GetValue( BaseCheckedBackColorProperty ); }
			set { this.SetValue( BaseCheckedBackColorProperty, value ); }
		}

		public Brush BaseCheckedStrokeColor
		{
			get { return (Brush)this.GetValue( BaseCheckedStrokeColorProperty ); }
			set { this.SetValue( BaseCheckedStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Disabled pair, defaulting to Gray, a value no other Base* or Thumb* property shares by
		/// default.
		/// </summary>
		public Brush BaseDisabledBackColor
		{
			get { return (Brush)this.GetValue( BaseDisabledBackColorProperty ); }
			set { this.SetValue( BaseDisabledBackColorProperty, value ); }
		}

		public Brush BaseDisabledStrokeColor
		{
			get { return (Brush)this.GetValue( BaseDisabledStrokeColorProperty ); }
			set { this.SetValue( BaseDisabledStrokeColorProperty, value ); }
		}

		/// <summary>
		/// Thumb* brushes mirror the Base* state pairs. All default to White except the disabled
		/// pair, which defaults to Silver, the same value as the unchecked Base* defaults.
		/// </summary>
		public Brush ThumbBackColor
		{
			get { return (Brush)this.GetValue( ThumbBackColorProperty ); }
			set { this.SetValue( ThumbBackColorProperty, value ); }
		}

		public Brush ThumbStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbStrokeColorProperty ); }
			set { this.SetValue( ThumbStrokeColorProperty, value ); }
		}

		public Brush ThumbMouseOverBackColor
		{
			get { return (Brush)this.GetValue( ThumbMouseOverBackColorProperty ); }
			set { this.SetValue( ThumbMouseOverBackColorProperty, value ); }
		}

		public Brush ThumbMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbMouseOverStrokeColorProperty ); }
			set { this.SetValue( ThumbMouseOverStrokeColorProperty, value ); }
		}

		public Brush ThumbPressedBackColor
		{
			get { return (Brush)this.GetValue( ThumbPressedBackColorProperty ); }
			set { this.SetValue( ThumbPressedBackColorProperty, value ); }
		}

		public Brush ThumbPressedStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbPressedStrokeColorProperty ); }
			set { this.SetValue( ThumbPressedStrokeColorProperty, value ); }
		}

		public Brush ThumbCheckedMouseOverBackColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedMouseOverBackColorProperty ); }
			set { this.SetValue( ThumbCheckedMouseOverBackColorProperty, value ); }
		}

		public Brush ThumbCheckedMouseOverStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedMouseOverStrokeColorProperty ); }
			set { this.SetValue( ThumbCheckedMouseOverStrokeColorProperty, value ); }
		}

		public Brush ThumbCheckedBackColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedBackColorProperty ); }
			set { this.SetValue( ThumbCheckedBackColorProperty, value ); }
		}

		public Brush ThumbCheckedStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbCheckedStrokeColorProperty ); }
			set { this.SetValue( ThumbCheckedStrokeColorProperty, value ); }
		}

		public Brush ThumbDisabledBackColor
		{
			get { return (Brush)this.GetValue( ThumbDisabledBackColorProperty ); }
			set { this.SetValue( ThumbDisabledBackColorProperty, value ); }
		}

		public Brush ThumbDisabledStrokeColor
		{
			get { return (Brush)this.GetValue( ThumbDisabledStrokeColorProperty ); }
			set { this.SetValue( ThumbDisabledStrokeColorProperty, value ); }
		}

		/// <summary>
		/// CheckedText and UnCheckedText default to null, and nothing here substitutes empty text,
		/// so consumers receive null until a value is set.
		/// </summary>
		public string CheckedText
		{
			get { return (string)this.GetValue( CheckedTextProperty ); }
			set { this.SetValue( CheckedTextProperty, value ); }
		}

		public string UnCheckedText
		{
			get { return (string)this.GetValue( UnCheckedTextProperty ); }
			set { this.SetValue( UnCheckedTextProperty, value ); }
		}

		/// <summary>
		/// Text colours for the normal, checked and disabled states; all three default to White, so
		/// they stay identical until at least one is set.
		/// </summary>
		public Brush TextForeColor
		{
			get { return (Brush)this.GetValue( TextForeColorProperty ); }
			set { this.SetValue( TextForeColorProperty, value ); }
		}

		public Brush TextCheckedForeColor
		{
			get { return (Brush)this.GetValue( TextCheckedForeColorProperty ); }
			set { this.SetValue( TextCheckedForeColorProperty, value ); }
		}

		public Brush TextDisabledForeColor
		{
			get { return (Brush)this.GetValue( TextDisabledForeColorProperty ); }
			set { this.SetValue( TextDisabledForeColorProperty, value ); }
		}

		/// <summary>
		/// Writing IsChecked only stores the value. Its registration has no change callback, so
		/// setting it from code or a binding does not raise IsCheckedChanged; that event is raised
		/// only by the handler at the end of the class.
		/// </summary>
		public bool IsChecked
		{
			get { return (bool)this.GetValue( IsCheckedProperty ); }
			set { this.SetValue( IsCheckedProperty, value ); }
		}

		/// <summary>
		/// Carries the new checked value as a bool, and its sender is always this control, never
		/// the sender that the relaying handler received.
		/// </summary>
		public event EventHandler<bool> IsCheckedChanged;

		/// <summary>
		/// Registrations run once, in static field initializers in textual order. nameof keeps each
		/// registered name equal to its wrapper's name through renames. WPF resolves XAML
		/// attributes and binding paths by that name together with the Property-suffixed field, so
		/// the name, the wrapper and the field must stay in step.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register( nameof( Title ), typeof( string ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( null ) );

		/// <summary>
		/// The default must be an int literal. A double such as 22.0 would not match typeof(int),
		/// so Register would throw and the type's static initialization would fail.
		/// </summary>
		public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register( nameof( TitleFontSize ), typeof( int ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( 22 ) );

		public static readonly DependencyProperty TitleForegroundColorProperty = DependencyProperty.Register( nameof( TitleForegroundColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static readonly DependencyProperty TitleForegroundDisabledColorProperty = DependencyProperty.Register( nameof( TitleForegroundDisabledColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty IsVisibleTitleProperty = DependencyProperty.Register( nameof( IsVisibleTitle ), typeof( bool ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( true ) );

		public static DependencyProperty BaseBackColorProperty = DependencyProperty.Register( nameof( BaseBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BaseStrokeColorProperty = DependencyProperty.Register( nameof( BaseStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BaseMouseOverBackColorProperty = DependencyProperty.Register( nameof( BaseMouseOverBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BaseMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( BaseMouseOverStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BasePressedBackColorProperty = DependencyProperty.Register( nameof( BasePressedBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BasePressedStrokeColorProperty = DependencyProperty.Register( nameof( BasePressedStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty BaseCheckedMouseOverBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedMouseOverBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseCheckedMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedMouseOverStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseCheckedPressedBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedPressedBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseCheckedPressedStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedPressedStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseCheckedBackColorProperty = DependencyProperty.Register( nameof( BaseCheckedBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseCheckedStrokeColorProperty = DependencyProperty.Register( nameof( BaseCheckedStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.DodgerBlue ) );

		public static DependencyProperty BaseDisabledBackColorProperty = DependencyProperty.Register( nameof( BaseDisabledBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Gray ) );

		public static DependencyProperty BaseDisabledStrokeColorProperty = DependencyProperty.Register( nameof( BaseDisabledStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Gray ) );

		public static DependencyProperty ThumbBackColorProperty = DependencyProperty.Register( nameof( ThumbBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbStrokeColorProperty = DependencyProperty.Register( nameof( ThumbStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbMouseOverBackColorProperty = DependencyProperty.Register( nameof( ThumbMouseOverBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( ThumbMouseOverStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbPressedBackColorProperty = DependencyProperty.Register( nameof( ThumbPressedBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbPressedStrokeColorProperty = DependencyProperty.Register( nameof( ThumbPressedStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbCheckedMouseOverBackColorProperty = DependencyProperty.Register( nameof( ThumbCheckedMouseOverBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbCheckedMouseOverStrokeColorProperty = DependencyProperty.Register( nameof( ThumbCheckedMouseOverStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbCheckedBackColorProperty = DependencyProperty.Register( nameof( ThumbCheckedBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbCheckedStrokeColorProperty = DependencyProperty.Register( nameof( ThumbCheckedStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty ThumbDisabledBackColorProperty = DependencyProperty.Register( nameof( ThumbDisabledBackColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty ThumbDisabledStrokeColorProperty = DependencyProperty.Register( nameof( ThumbDisabledStrokeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.Silver ) );

		public static DependencyProperty CheckedTextProperty = DependencyProperty.Register( nameof( CheckedText ), typeof( string ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( null ) );

		public static DependencyProperty UnCheckedTextProperty = DependencyProperty.Register( nameof( UnCheckedText ), typeof( string ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( null ) );

		public static DependencyProperty TextForeColorProperty = DependencyProperty.Register( nameof( TextForeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty TextCheckedForeColorProperty = DependencyProperty.Register( nameof( TextCheckedForeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		public static DependencyProperty TextDisabledForeColorProperty = DependencyProperty.Register( nameof( TextDisabledForeColor ), typeof( Brush ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( Brushes.White ) );

		/// <summary>
		/// Default false, so a new control starts unchecked. Plain PropertyMetadata sets no
		/// BindsTwoWayByDefault flag, so a binding on IsChecked is one-way unless the binding
		/// itself asks for TwoWay.
		/// </summary>
		public static DependencyProperty IsCheckedProperty = DependencyProperty.Register( nameof( IsChecked ), typeof( bool ), typeof( TitleSlideSwitchControl ), new PropertyMetadata( false ) );

		public TitleSlideSwitchControl()
		{
			// Builds the child tree from the XAML; named elements declared there are null until
			// this call returns, so any setup touching them must come after it.
			InitializeComponent();
		}

		/// <summary>
		/// Re-raises the received bool through IsCheckedChanged with this control as sender; the
		/// null-conditional call makes it a no-op when there are no subscribers.
		/// </summary>
		private void CustomSlideSwitch_IsCheckedChanged( object sender, bool e )
		{
			this.IsCheckedChanged?.Invoke( this, e );
		}
	}
}
