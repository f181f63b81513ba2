/*
 * Downloads, once at construction, a text list of applications with their latest versions and
 * compares the running application against it. The request sends the user id, the entry assembly's
 * product name without spaces and its version as query parameters. Each nonempty reply line is
 * expected as name=major.minor.build.revision, and lookups take the first line whose name equals
 * the product name exactly. A failed download gives an empty list, so comparisons return NotFound
 * and version texts are empty.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;

using Obrilia.Basics;

namespace Obrilia.Basics
{
	public class LatestVersion
	{
		// versionData[i] = "<Application Name>=<Version Major>.<Version Minor>.<Version Build>.<Version Revision>
		private string[] versionData;
		private Regex getVersionData = new Regex( @"([\s\S]*)=(\d*)\.(\d*)\.(\d*)\.(\d*)" );

		public LatestVersion( string url, string userId )
		{
			string fullUrl = url + "?uid=" + userId + "&pid=" + CurrentAssemblyName.Replace( " ", "" ) + "&vid=" + CurrentAssemblyVersion;
			string webPage = WebAccessHelper.GetWebPage( fullUrl );
			versionData = webPage.Split( new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries );
		}

		public LatestVersionResults CompareVersions( string application, int major, int minor, int build, int revision )
		{
			foreach( string s in versionData )
			{
				Match m = getVersionData.Match( s );
				if( m.Success )
				{
					if( m.Groups[1].Value == application )
					{
						int mjr = int.Parse( m.Groups[2].Value );
						int mnr = int.Parse( m.Groups[3].Value );
						int b = int.Parse( m.Groups[4].Value );
						int r = int.Parse( m.Groups[5].Value );

						if( mjr > major )
						{
							return LatestVersionResults.Greater;
						}
						if( mjr < major )
						{
							return LatestVersionResults.Less;
						}
						if( mnr > minor )
						{
							return LatestVersionResults.Greater;
						}
						if( mnr < minor )
						{
							return LatestVersionResults.Less;
						}
						if( b > build )
						{
							return LatestVersionResults.Greater;
						}
						if( b < build )
						{
							return LatestVersionResults.Less;
						}
						if( r > revision )
						{
							return LatestVersionResults.Greater;
						}
						if( r < revision )
						{
							return LatestVersionResults.Less;
						}

						// They all must be equal
						return LatestVersionResults.Equal;
					}
				}
			}

			// There were no results
			return LatestVersionResults.NotFound;
		}

		public string GetStatus()
		{
			string application = CurrentAssemblyName;
			string latestVersion = GetLiveVersion();
			// Empty when the application is not listed or the download failed.
			if( latestVersion == "" )
			{
				return "";
			}
			return "Most recent version of " + application + " is " + latestVersion + "\r\n\t(You are currently running " + CurrentAssemblyVersion + ")";
		}

		public string GetLiveVersion()
		{
			string application = CurrentAssemblyName;
			foreach( string s in versionData )
			{
				Match m = getVersionData.Match( s );
				if( m.Success )
				{
					if( m.Groups[1].Value == application )
					{
						return m.Groups[2].Value + "."
							+ m.Groups[3].Value + "."
							+ m.Groups[4].Value + "."
							+ m.Groups[5].Value;
					}
				}
			}
			return "";
		}

		public LatestVersionResults CompareVersions( string application, string versionString )
		{
			// Needs four dot-separated parts somewhere in the text; 1.2.3 returns NotParsed.
			Regex splitVersionString = new Regex( @"(\d*)\.(\d*)\.(\d*)\.(\d*)" );
			Match m = splitVersionString.Match( versionString );
			if( !m.Success )
			{
				return LatestVersionResults.NotParsed;
			}
			return CompareVersions(
				application,
				int.Parse( m.Groups[1].Value ),
				int.Parse( m.Groups[2].Value ),
				int.Parse( m.Groups[3].Value ),
				int.Parse( m.Groups[4].Value )
			);
		}

		public LatestVersionResults CompareVersions()
		{
			// An entry assembly without a product attribute yields an empty name, which is
			// reported as NotParsed.
			if( CurrentAssemblyName == "" )
			{
				return LatestVersionResults.NotParsed;
			}
			return CompareVersions( CurrentAssemblyName, CurrentAssemblyVersion );
		}

		private string CurrentAssemblyName
		{
			get
			{
				string appName = "";
				var entryAssembly = Assembly.GetEntryAssembly();
				object[] attr = entryAssembly.GetCustomAttributes( typeof( AssemblyProductAttribute ), false );
				if( attr.Length != 0 )
				{
					appName = ( (AssemblyProductAttribute) attr[0] ).Product;
				}
				return appName;
			}
		}

		private string CurrentAssemblyVersion
		{
			get
			{
				return Assembly.GetEntryAssembly().GetName().Version.ToString();
			}
		}
	}

	/// <summary>
	/// Greater and Less describe the listed version relative to the one it is compared with.
	/// </summary>
	public enum LatestVersionResults
	{
		NotFound,
		NotParsed,
		Greater,
		Equal,
		Less
	}
}
