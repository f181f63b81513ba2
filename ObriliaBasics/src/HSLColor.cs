/*
 * Converts a hue in degrees, with saturation and lightness, to RGB once in the constructor,
 * keeping each channel as a double from 0 to 255; getColor truncates the channels into a Color.
 */
using System.Drawing;

namespace Obrilia.Basics
{
	public class HSLColor
	{
		private double hue;
		private double sat;
		private double lum;
		private double red;
		private double green;
		private double blue;

		public HSLColor( double hue, double sat, double lum )
		{
			// Degrees become a fraction counted the other way round: 90 gives 0.75, and 0 gives 1.
			this.hue = ( 360 - hue ) / 360;
			// Saturation and lightness above 1 are percentages: 50 gives 0.5.
			if( sat > 1.0 )
			{
				sat /= 100.0;
			}
			if( lum > 1.0 )
			{
				lum /= 100.0;
			}
			this.sat = sat;
			this.lum = lum;

			setup();
		}

		private void setup()
		{
			if( sat == 0.0 )
			{
				// No saturation means grey: lightness 0.5 gives 127.5 on each channel, which
				// getColor truncates to 127.
				red = lum * 255;
				green = lum * 255;
				blue = lum * 255;
			}
			else
			{
				double var1, var2;
				if( lum < 0.5 )
				{
					var2 = lum * ( 1.0 + sat );
				}
				else
				{
					var2 = ( lum + sat ) - ( sat * lum );
				}
				// Example: lum 0.25, sat 0.5 gives var2 0.375 and var1 0.125.
				var1 = 2.0 * lum - var2;

				red = 255.0 * Hue_2_RGB( var1, var2, hue + 1.0 / 3.0 );
				blue = 255.0 * Hue_2_RGB( var1, var2, hue );
				green = 255.0 * Hue_2_RGB( var1, var2, hue - 1.0 / 3.0 );
			}
		}

		/// <summary>
		/// Piecewise channel value: it rises from v1 to v2 over the first sixth, stays at v2 up to
		/// one half, falls back to v1 by two thirds, then stays at v1. The single wrap only brings
		/// inputs between -1 and 2 into range.
		/// </summary>
		private double Hue_2_RGB( double v1, double v2, double vH )
		{
			if( vH < 0.0 )
			{
				vH += 1.0;
			}

			if( vH > 1.0 )
			{
				vH -= 1.0;
			}

			if( 6.0 * vH < 1.0 )
			{
				return v1 + ( v2 - v1 ) * 6.0 * vH;
			}
			else if( 2.0 * vH < 1.0 )
			{
				return v2;
			}
			else if( 3.0 * vH < 2 )
			{
				return v1 + ( v2 - v1 ) * ( ( 2.0 / 3.0 ) - vH ) * 6.0;
			}

			return v1;
		}

		public double Red
		{
			get
			{
				return red;
			}
		}

		public double Green
		{
			get
			{
				return green;
			}
		}

		public double Blue
		{
			get
			{
				return blue;
			}
		}

		public System.Drawing.Color getColor()
		{
			return System.Drawing.Color.FromArgb( (int) Red, (int) Green, (int) Blue );
		}
	}
}
