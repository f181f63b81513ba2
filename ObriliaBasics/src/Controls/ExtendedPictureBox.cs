/*
 * Wraps a PictureBox that shows an image at full size in a scrolling area or zoomed to fit,
 * forwards its mouse events with positions converted to image pixels, and lets the user drag out a
 * selection rectangle. The outline is drawn by inverting pixels of the image bitmap itself, so
 * drawing the same outline twice erases it, and every change redraws the old outline before
 * drawing the new one. A drag moves the state from None through Drawing to Drawn and raises
 * RectangleSelected; MouseDown or a new image erases it.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Obrilia.Basics.Controls
{
	public partial class ExtendedPictureBox : UserControl
	{
		public ExtendedPictureBox()
		{
			InitializeComponent();
			pbxInner.MouseMove += new MouseEventHandler( pbxInner_MouseMove );
			pbxInner.MouseUp += new MouseEventHandler( pbxInner_MouseUp );
			pbxInner.MouseDown += new MouseEventHandler( pbxInner_MouseDown );
			pbxInner.MouseLeave += new EventHandler( pbxInner_MouseLeave );
			// Clicks are forwarded in image coordinates only while no rectangle is being drawn or
			// shown.
			pbxInner.MouseClick += ( o, args ) =>
			{
				if( rectangleState == RectangleState.None )
				{
					OnMouseClick( getImageCoords( args ) );
				}
			};
			pbxInner.MouseDoubleClick += ( o, args ) =>
			{
				if( rectangleState == RectangleState.None )
				{
					OnMouseDoubleClick( getImageCoords( args ) );
				}
			};
			pbxInner.MouseMove += ( o, args ) =>
			{
				OnMouseMove( getImageCoords( args ) );
			};
			// Set on the field, bypassing the SizeMode setter, to match the designer's AutoSize
			// and undocked inner box.
			sizeMode = ExtendedPictureBoxSizeMode.FullSize;
			SizeChanged += ( o, args ) =>
			{
				// In ToFit the inner box is docked and resizes with the control, which changes the
				// scale.
				setMagnification();
			};
			RectangleDrawingEnabled = true;
		}

		#region Rectangle

		/// <summary>
		/// None means no outline is in the bitmap, Drawing means a drag is under way with its
		/// outline shown, and Drawn means the finished outline stays painted until it is cleared.
		/// </summary>
		private enum RectangleState
		{
			None,
			Drawing,
			Drawn
		};

		/// <summary>
		/// Corners in image pixels; start is the fixed corner and end follows the mouse. They are
		/// read only when the state is not None, and StartRectangle sets them together with
		/// Drawing.
		/// </summary>
		private int? startX = null;
		private int? startY = null;
		private int? endX = null;
		private int? endY = null;
		private RectangleState rectangleState = RectangleState.None;
		public bool RectangleDrawingEnabled { get; set; }

		public event RectangleSelectedEventHandler RectangleSelected;

		protected void OnRectangleSelected( RectangleSelectedEventArgs args )
		{
			if( RectangleSelected != null )
			{
				RectangleSelected( this, args );
			}
		}

		/// <summary>
		/// The last button seen held during a move, reported with the selection because MouseLeave
		/// has no button and a button-less move reports None.
		/// </summary>
		private MouseButtons lastMouseButton = MouseButtons.None;

		private void pbxInner_MouseLeave( object sender, EventArgs e )
		{
			// Leave carries no position, so the drag ends at the last recorded end point, which is
			// already in image coordinates and outlined.
			if( rectangleState == RectangleState.Drawing )
			{
				rectangleState = RectangleState.Drawn;
				OnRectangleSelected( new RectangleSelectedEventArgs( (int) startX, (int) endX, (int) startY, (int) endY, lastMouseButton ) );
			}
		}

		private void pbxInner_MouseDown( object sender, MouseEventArgs e )
		{
			// Erases any outline from the bitmap before a new drag can begin.
			ClearRectangle();
		}

		private void pbxInner_MouseUp( object sender, MouseEventArgs e )
		{
			int x = e.X, y = e.Y;
			// A drag released outside the inner box reports positions beyond it, such as a
			// negative X, so the release point is pulled back toward its edges.
			if( x < 0 )
			{
				x = 0;
			}
			if( y < 0 )
			{
				y = 0;
			}
			if( x > pbxInner.Width )
			{
				x = pbxInner.Width - 1;
			}
			if( y > pbxInner.Height )
			{
				y = pbxInner.Height - 1;
			}

			if( rectangleState == RectangleState.Drawing )
			{
				FinishRectangle( x, y );
			}
		}

		private void pbxInner_MouseMove( object sender, MouseEventArgs e )
		{
			if( e.Button != MouseButtons.None )
			{
				lastMouseButton = e.Button;
			}
			if( rectangleState == RectangleState.None )
			{
				// Only a move with left or right held starts or extends a drag; a Drawn rectangle
				// is left alone until it is cleared.
				if( e.Button == MouseButtons.Left || e.Button == MouseButtons.Right )
				{
					StartRectangle( e.X, e.Y );
				}
			}
			else if( rectangleState == RectangleState.Drawing )
			{
				if( e.Button == MouseButtons.Left || e.Button == MouseButtons.Right )
				{
					ModifyRectangle( e.X, e.Y );
				}
			}
			// Ends the drag when a move arrives with neither left nor right held, so the selection
			// completes even when no MouseUp reached this handler.
			if( rectangleState == RectangleState.Drawing
				&& e.Button != MouseButtons.Left
				&& e.Button != MouseButtons.Right
			)
			{
				FinishRectangle( e.X, e.Y );
			}
		}

		#endregion Rectangle

		#region Forwarding

		public Image DisplayImage
		{
			get
			{
				return pbxInner.Image;
			}
			set
			{
				// The outline lives in the old bitmap's pixels, so it is erased before the image
				// is replaced; otherwise the inversion would hit the new image.
				ClearRectangle();
				pbxInner.Image = value;
				setMagnification();
			}
		}

		public bool EnabledPictureBox
		{
			get
			{
				return pbxInner.Enabled;
			}
			set
			{
				pbxInner.Enabled = value;
			}
		}

		#endregion Forwarding

		#region Magnification
		/// <summary>
		/// Displayed pixels per image pixel: 1.0 in FullSize or when there is no image.
		/// </summary>
		private double magnification = 1.0;

		public int Magnification
		{
			get
			{
				// Given as a rounded percentage, so 0.456 gives 46.
				return (int) Math.Round( magnification * 100, 0 );
			}
		}

		public event EventHandler MagnificationChanged;

		protected void OnMagnificationChanged( EventArgs args )
		{
			if( MagnificationChanged != null )
			{
				MagnificationChanged( this, args );
			}
		}

		#endregion Magnification

		#region Size Mode
		private ExtendedPictureBoxSizeMode sizeMode;

		public ExtendedPictureBoxSizeMode SizeMode
		{
			get
			{
				return sizeMode;
			}
			set
			{
				sizeMode = value;
				// FullSize lets the inner box take the image's size and the control's AutoScroll
				// scroll it; ToFit zooms the image into the whole control.
				if( sizeMode == ExtendedPictureBoxSizeMode.FullSize )
				{
					pbxInner.SizeMode = PictureBoxSizeMode.AutoSize;
					pbxInner.Dock = DockStyle.None;
				}
				else if( sizeMode == ExtendedPictureBoxSizeMode.ToFit )
				{
					pbxInner.SizeMode = PictureBoxSizeMode.Zoom;
					pbxInner.Dock = DockStyle.Fill;
				}
				setMagnification();
			}
		}

		private void setMagnification()
		{
			if( sizeMode == ExtendedPictureBoxSizeMode.FullSize || pbxInner.Image == null )
			{
				magnification = 1.0;
			}
			else
			{
				// Zoom keeps the aspect ratio, so the smaller ratio applies: a 400x300 box with an
				// 800x400 image gives 0.5 and 0.75, hence 0.5. MagnificationChanged is raised on
				// every call.
				double wMag = (double) pbxInner.Width / pbxInner.Image.Width;
				double hMag = (double) pbxInner.Height / pbxInner.Image.Height;
				magnification = wMag < hMag ? wMag : hMag;
			}
			OnMagnificationChanged( new System.EventArgs() );
		}

		#endregion Size Mode

		#region MouseEvent Modification

		private Point getImageCoords( Point controlCoords )
		{
			// With no image there is nothing to convert to.
			if( pbxInner.Image == null )
			{
				return controlCoords;
			}
			// Scales to image units, then removes half the blank margin that Zoom leaves around
			// the centred image. With a 400x300 box, an 800x400 image and scale 0.5, the point
			// (200,150) becomes (400,300); the margin is (600-400)/2 = 100 in Y, which gives
			// (400,200), the image centre.
			double x = controlCoords.X / magnification;
			double y = controlCoords.Y / magnification;
			x -= ( pbxInner.Width / magnification - pbxInner.Image.Width ) / 2;
			y -= ( pbxInner.Height / magnification - pbxInner.Image.Height ) / 2;
			if( x < 0.0 )
			{
				x = 0.0;
			}
			if( y < 0.0 )
			{
				y = 0.0;
			}
			if( x >= pbxInner.Image.Width )
			{
				x = pbxInner.Image.Width - 1;
			}
			if( y >= pbxInner.Image.Height )
			{
				y = pbxInner.Image.Height - 1;
			}

			return new Point( (int) Math.Round( x, 0 ), (int) Math.Round( y, 0 ) );
		}

		private MouseEventArgs getImageCoords( MouseEventArgs args )
		{
			Point converted = getImageCoords( new Point( args.X, args.Y ) );

			// Only the position changes; button, click count and wheel delta are kept.
			return new MouseEventArgs( args.Button, args.Clicks, converted.X, converted.Y, args.Delta);
		}

		#endregion MouseEvent Modification

		#region Rectangle

		private void StartRectangle( int x, int y )
		{
			Point converted = getImageCoords( new Point( x, y ) );
			x = converted.X;
			y = converted.Y;
			if( RectangleDrawingEnabled && pbxInner.Image != null )
			{
				// An outline still shown must be inverted back before the corners are overwritten,
				// or it would stay in the bitmap.
				if( rectangleState == RectangleState.Drawn )
				{
					DrawRectangle( startX, endX, startY, endY );
				}

				startX = endX = x;
				startY = endY = y;
				rectangleState = RectangleState.Drawing;
				DrawRectangle( startX, endX, startY, endY );
			}
		}

		private void ModifyRectangle( int x, int y )
		{
			Point converted = getImageCoords( new Point( x, y ) );
			x = converted.X;
			y = converted.Y;
			if( RectangleDrawingEnabled )
			{
				// Redrawing the old outline restores those pixels; the new one is then drawn from
				// the same start to the new end.
				DrawRectangle( startX, endX, startY, endY );
				endX = x;
				endY = y;
				DrawRectangle( startX, endX, startY, endY );
			}
		}

		private void FinishRectangle( int x, int y )
		{
			if( RectangleDrawingEnabled )
			{
				ModifyRectangle( x, y );
				rectangleState = RectangleState.Drawn;

				OnRectangleSelected( new RectangleSelectedEventArgs( (int) startX, (int) endX, (int) startY, (int) endY, lastMouseButton ) );
			}
		}

		private void ClearRectangle()
		{
			if( rectangleState != RectangleState.None )
			{
				DrawRectangle( startX, endX, startY, endY );
			}
			rectangleState = RectangleState.None;
		}

		private void DrawRectangle( int? xMin, int? xMax, int? yMin, int? yMax )
		{
			DrawRectangle( (int) xMin, (int) xMax, (int) yMin, (int) yMax );
		}

		/// <summary>
		/// Corners may come in any order and outside the image, so they are sorted and clamped
		/// first. The image has to be a Bitmap, and it is changed in place.
		/// </summary>
		private void DrawRectangle( int xMin, int xMax, int yMin, int yMax )
		{
			// Perform sanity checking
			int swap;
			if( xMin > xMax )
			{
				swap = xMax;
				xMax = xMin;
				xMin = swap;
			}
			if( yMin > yMax )
			{
				swap = yMax;
				yMax = yMin;
				yMin = swap;
			}
			if( xMax >= pbxInner.Image.Width )
			{
				xMax = pbxInner.Image.Width - 1;
			}
			if( yMax >= pbxInner.Image.Height )
			{
				yMax = pbxInner.Image.Height - 1;
			}
			if( xMin < 0 )
			{
				xMin = 0;
			}
			if( yMin < 0 )
			{
				yMin = 0;
			}

			// Invert the pixels along the rectangle's edges
			Bitmap bmp = (Bitmap) pbxInner.Image;
			// Each pixel of the outline once: the corners with the top and bottom edges, and an edge
			// that falls on the opposite one is not inverted back.
			for( int i = xMin ; i <= xMax ; ++i )
			{
				bmp.SetPixel( i, yMin, GetComplement( bmp.GetPixel( i, yMin ) ) );
				if( yMax != yMin )
				{
					bmp.SetPixel( i, yMax, GetComplement( bmp.GetPixel( i, yMax ) ) );
				}
			}
			for( int j = yMin + 1 ; j < yMax ; ++j )
			{
				bmp.SetPixel( xMin, j, GetComplement( bmp.GetPixel( xMin, j ) ) );
				if( xMax != xMin )
				{
					bmp.SetPixel( xMax, j, GetComplement( bmp.GetPixel( xMax, j ) ) );
				}
			}

			pbxInner.Refresh();
		}

		private Color GetComplement( Color c )
		{
			// ~v + 256 equals 255 - v for a byte: R 100 becomes 155. Alpha is kept, so applying it
			// twice restores the colour.
			return Color.FromArgb( c.A, ~c.R + 256, ~c.G + 256, ~c.B + 256 );
		}

		#endregion Rectangle

	}

	public delegate void RectangleSelectedEventHandler( object source, RectangleSelectedEventArgs args );
	public class RectangleSelectedEventArgs
	{
		public Rectangle Rectangle
		{
			get;
			private set;
		}

		public MouseButtons Buttons
		{
			get;
			private set;
		}

		/// <summary>
		/// Width and height are the corner differences: X from 10 to 30 gives Width 20, while the
		/// drawn outline spans 21 columns.
		/// </summary>
		public RectangleSelectedEventArgs(int xMin, int xMax, int yMin, int yMax, MouseButtons buttons)
		{
			// Switch if necessary
			int swap;
			if( xMin > xMax )
			{
				swap = xMin;
				xMin = xMax;
				xMax = swap;
			}
			if( yMin > yMax )
			{
				swap = yMin;
				yMin = yMax;
				yMax = swap;
			}

			// Set properties
			Rectangle = new Rectangle( xMin, yMin, xMax - xMin, yMax - yMin );
			Buttons = buttons;
		}
	}
}
