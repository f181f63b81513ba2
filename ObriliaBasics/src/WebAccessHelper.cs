/*
 * Fetches a URL as text or as a bitmap, using an FTP request when it starts with ftp: and an HTTP
 * request otherwise. GetWebPage writes the response address to standard output, and on any
 * exception it logs to standard error and returns an empty string; RetrieveImage lets exceptions
 * propagate.
 */
using System.Net;
using System.IO;
using System;
using System.Drawing;

namespace Obrilia.Basics
{
	public class WebAccessHelper
	{
		public static string GetWebPage( string url )
		{
			try
			{
				System.Net.WebRequest webRequest;
				// URLs shorter than four characters make Substring throw, and schemes other than
				// FTP or HTTP(S) fail the HttpWebRequest cast; both cases end in the catch.
				bool isFtp = url.Substring( 0, 4 ) == "ftp:";
				if( isFtp )
				{
					webRequest = (System.Net.FtpWebRequest) System.Net.WebRequest.Create( url );
				}
				else
				{
					webRequest = (System.Net.HttpWebRequest) System.Net.WebRequest.Create( url );
				}
				// Closing the response closes the stream that the reader reads.
				using( System.Net.WebResponse webResponse = webRequest.GetResponse() )
				{
					Console.Out.WriteLine( webResponse.ResponseUri );
					System.IO.StreamReader sRead = new System.IO.StreamReader( webResponse.GetResponseStream() );
					return sRead.ReadToEnd();
				}
			}
			catch( Exception err )
			{
				Console.Error.WriteLine( "Error retrieving " + url );
				Console.Error.WriteLine( "Error was " + err.ToString() );
				return "";
			}
		}

		public static Bitmap RetrieveImage( string url )
		{
			System.Net.WebRequest webRequest;
			bool isFtp = url.Substring( 0, 4 ) == "ftp:";
			if( isFtp )
			{
				webRequest = (System.Net.FtpWebRequest) System.Net.WebRequest.Create( url );
			}
			else
			{
				webRequest = (System.Net.HttpWebRequest) System.Net.WebRequest.Create( url );
			}
			using( System.Net.WebResponse webResponse = webRequest.GetResponse() )
			using( Bitmap fromStream = new Bitmap( webResponse.GetResponseStream() ) )
			{
				// A bitmap needs its stream for as long as it lives, so a copy is returned.
				return new Bitmap( fromStream );
			}
		}
	}
}
