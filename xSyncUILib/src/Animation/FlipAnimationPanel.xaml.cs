/*
 * Drives a 3D flip of a flat quad whose front and back images are exposed as the FrontBitmap and
 * BackBitmap properties, and reports when the flip ends. Initialize sizes the mesh to the
 * control's aspect ratio and places the camera so the quad fits, so it must run after Width and
 * Height are set. Each flip call builds a fresh one-second storyboard that turns the quad 180°
 * about the Y axis while sliding it sideways and back into depth, then returning it to the origin.
 * That storyboard targets transforms named in the XAML and raises Completed when it finishes.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.Animation
{
	/// <summary>
	/// Interaction logic for FlipAnimationPanel.xaml
	/// </summary>
	public partial class FlipAnimationPanel : UserControl
	{
		/* ------------------------------ interface ------------------------------ */

		// This is the UserControl that supposed to be cover with animation.
		/// <summary> Get or Set the source image that front cover shows. </summary>
		public static readonly DependencyProperty FrontBitmapProperty = DependencyProperty.Register(
			"FrontBitmap", typeof(BitmapSource), typeof(FlipAnimationPanel)
		);
		public BitmapSource FrontBitmap
		{ get { return (BitmapSource)GetValue( FrontBitmapProperty ); } set { SetValue( FrontBitmapProperty, value ); } }

		/// <summary> Get or Set the source image that back cover shows. </summary>
		public static readonly DependencyProperty BackBitmapProperty = DependencyProperty.Register(
			"BackBitmap", typeof(BitmapSource), typeof(FlipAnimationPanel)
		);
		public BitmapSource BackBitmap
		{ get { return (BitmapSource)GetValue( BackBitmapProperty ); } set { SetValue( BackBitmapProperty, value ); } }

		/// <summary> Occurs when small 3D perspective animation have been completed. </summary>
		public event EventHandler Completed;

		/* ------------------------------ construtor ------------------------------ */

		/// <summary> Initialize animation frame components. </summary>
		public FlipAnimationPanel()
		{
			InitializeComponent();
		}

		/// <summary> Initialize prospective panel arguments. </summary>
		public void Initialize()
		{
			// Width and Height are read directly, so an unset one is NaN and spoils every
			// position. The longer side spans −ratio..ratio and the shorter −1..1; for 400×200, w
			// = 2 and the quad runs x −2..2, y −1..1.
			double w = Width / Height;   // w / 1.0
			double h = Height / Width;   // get upside down

			double adj;
			if(Width > Height)
			{
				var pos = new Point3DCollection();
				pos.Add(new Point3D( -w, -1, 0 ));
				pos.Add(new Point3D(  w, -1, 0 ));
				pos.Add(new Point3D( -w,  1, 0 ));
				pos.Add(new Point3D(  w,  1, 0 ));
				this.mesh.Positions = pos;
				adj = w;
			}
			else
			{
				var pos = new Point3DCollection();
				pos.Add(new Point3D( -1, -h, 0 ));
				pos.Add(new Point3D(  1, -h, 0 ));
				pos.Add(new Point3D( -1,  h, 0 ));
				pos.Add(new Point3D(  1,  h, 0 ));
				this.mesh.Positions = pos;
				adj = h;
			}

			// With a 60° field of view, tan 30° = 1/√3, so a camera at √3·adj sees exactly adj
			// either side of centre across that field; for 400×200, adj = 2 and the camera sits at
			// z ≈ 3.46.
			double cameraDistance = 1.0 * Math.Sqrt(3) * adj;
			this.Cam.Position = new Point3D( 0, 0, cameraDistance );
			this.Cam.FieldOfView = 60;
		}

		/* ------------------------------ method ------------------------------ */

		public void OnLeftToRightAnimation()
		{
			// Each call makes a new storyboard and subscribes only to it, so handlers do not pile
			// up across flips.
			var anime = CreateAnimation(true);
			anime.Completed += this.Anime_Completed;
			// BeginStoryboard resolves target names in this control's name scope, so the XAML must
			// define myRotateTransform3D and myTranslateTransform3D.
			this.BeginStoryboard(anime);
		}

		public void OnRightToLeftAnimation()
		{
			var anime = CreateAnimation(false);
			anime.Completed += this.Anime_Completed;
			this.BeginStoryboard(anime);
		}

		private void Anime_Completed( object sender, EventArgs e )
		{
			if(this.Completed != null) { this.Completed(this, EventArgs.Empty); }
		}

		private Storyboard CreateAnimation(bool onLeft)
		{
			var anime = new Storyboard();
			var anime_rotation = new Rotation3DAnimationUsingKeyFrames();
			Storyboard.SetTargetName(anime_rotation, "myRotateTransform3D");
			Storyboard.SetTargetProperty(anime_rotation, new PropertyPath("Rotation"));

			var anime_translation_oX = new DoubleAnimationUsingKeyFrames();
			Storyboard.SetTargetName(anime_translation_oX, "myTranslateTransform3D");
			Storyboard.SetTargetProperty(anime_translation_oX, new PropertyPath("OffsetX"));

			var anime_translation_oZ = new DoubleAnimationUsingKeyFrames();
			Storyboard.SetTargetName(anime_translation_oZ, "myTranslateTransform3D");
			Storyboard.SetTargetProperty(anime_translation_oZ, new PropertyPath("OffsetZ"));

			// Both branches follow the same timing: the quad starts flat at 0 ms, reaches its side
			// offset and depth by 500 ms, and holds them until 750 ms while the turn continues. It
			// then returns to the origin by 1000 ms, facing 180°.
			if(onLeft)
			{
				// The offsets use the Width/Height ratio whichever side is longer; for 400×200, w
				// = 2, so X goes to 1 and Z to −√3 ≈ −1.73, away from the camera.
				double w = Width/Height;
				double right2center = w/2;                        // 1.0 x 1.0 unit-size
				double left2center  = -w/2 * Math.Sqrt(3);   // for circumscribed
				// Rotation key frames interpolate along the shortest arc, so 300, 240, 180 turn by
				// −60° per step, the opposite way to the 60, 120, 180 of the other branch.
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D(0,1,0), 0, 0 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D(0,1,0), 300, 500 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D(0,1,0), 240, 750 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D(0,1,0), 180, 1000 ) );

				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( 0, 0 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( right2center, 500 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( right2center, 750 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( 0, 1000 ) );

				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( 0, 0 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( left2center, 500 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( left2center, 750 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( 0, 1000 ) );
			}
			else
			{
				double w = Width / Height;
				// This mirrors the other branch: the quad slides to −w/2 on X instead of +w/2,
				// with the same depth.
				double left2center = -w / 2;                        // 1.0 x 1.0 unit-size
				double depth2center = -w / 2 * Math.Sqrt( 3 );   // for circumscribed
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D( 0, 1, 0 ), 0, 0 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D( 0, 1, 0 ), 60, 500 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D( 0, 1, 0 ), 120, 750 ) );
				anime_rotation.KeyFrames.Add( CreateAxisAngleRotation3D( new Vector3D( 0, 1, 0 ), 180, 1000 ) );

				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( 0, 0 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( left2center, 500 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( left2center, 750 ) );
				anime_translation_oX.KeyFrames.Add( CreateDoubleKeyFrame( 0, 1000 ) );

				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( 0, 0 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( depth2center, 500 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( depth2center, 750 ) );
				anime_translation_oZ.KeyFrames.Add( CreateDoubleKeyFrame( 0, 1000 ) );
			}

			anime.Children.Add(anime_rotation);
			anime.Children.Add(anime_translation_oX);
			anime.Children.Add(anime_translation_oZ);
			return anime;
		}

		private Rotation3DKeyFrame CreateAxisAngleRotation3D( Vector3D axis, double angle, double frameMillisec )
		{
			// A SplineRotation3DKeyFrame with its default KeySpline moves at constant speed, like
			// the linear double frames below; the times are offsets from the storyboard's start.
			return new SplineRotation3DKeyFrame(
				new AxisAngleRotation3D( axis, angle ),
				KeyTime.FromTimeSpan( TimeSpan.FromMilliseconds( frameMillisec ) )
			);
		}

		private DoubleKeyFrame CreateDoubleKeyFrame( double val, double frameMillisec )
		{
			return new LinearDoubleKeyFrame(
				val,
				KeyTime.FromTimeSpan( TimeSpan.FromMilliseconds( frameMillisec ) )
			);
		}
	}
}
