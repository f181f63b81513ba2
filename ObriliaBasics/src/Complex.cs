/*
 * An immutable complex number made of two doubles, with addition, multiplication, exact equality
 * and text formatting; every operation returns a new value.
 */
using System;

namespace Obrilia.Basics
{
	public struct Complex
	{
		private double real;
		private double imaginary;

		public Complex( double real, double imaginary )
		{
			this.real = real;
			this.imaginary = imaginary;
		}

		public static Complex operator +( Complex c1, Complex c2 )
		{
			return new Complex( c1.real + c2.real, c1.imaginary + c2.imaginary );
		}

		public static Complex operator *( Complex c1, Complex c2 )
		{
			// The product follows (a+bi)(c+di) = (ac-bd) + (ad+bc)i, so (1+2i)(3+4i) gives -5+10i.
			return new Complex(
				c1.real * c2.real - c1.imaginary * c2.imaginary,
				c1.real * c2.imaginary + c2.real * c1.imaginary
			);
		}

		public static Complex Zero
		{
			get
			{
				return new Complex( 0.0, 0.0 );
			}
		}

		public double Real
		{
			get
			{
				return real;
			}
		}

		public double Imaginary
		{
			get
			{
				return imaginary;
			}
		}

		public double Modulus
		{
			get
			{
				// Sum of the squares of both parts, with no square root taken: 3+4i gives 25.
				return real * real + imaginary * imaginary;
			}
		}

		public override string ToString()
		{
			// The sign is written before the absolute imaginary part, so 3-2i prints as 3 - 2i.
			return string.Format( "{0} {2}{1}i", real, Math.Abs( imaginary ), Math.Sign( imaginary ) < 0 ? "- " : "+ " );
		}

		public string ToString( int i )
		{
			return string.Format(
				"{0} {2}{1}i",
				Math.Round( real, i ),
				Math.Round( Math.Abs( imaginary ), i ),
				Math.Sign( imaginary ) < 0 ? "- " : "+ "
			);
		}

		public override bool Equals( object o )
		{
			return o is Complex && ( (Complex) o ).real == real && ( (Complex) o ).imaginary == imaginary;
		}

		public override int GetHashCode()
		{
			// The product of the parts truncated to int, so equal values hash alike; 2+3i hashes
			// to 6, and any value with a zero part hashes to 0.
			return (int) ( real * imaginary );
		}
	}
}
