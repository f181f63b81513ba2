/*
 * Decides when to ask the server about a newer version: only once the last successful check is
 * older than the allowed age. The LatestVersion, and with it the download, is created once per
 * instance and then reused. GetStatusMessage and SuppressFurtherChecks use that instance, so they
 * need a prior CheckIfNecessary that contacted the server.
 */
using System;

namespace Obrilia.Basics
{
	public class ManageVersionCheck
	{
		private IVersionCheckSettings settings;

		private string checkUrl;
		private LatestVersion latestVersion;

		public ManageVersionCheck( IVersionCheckSettings settings )
		{
			this.settings = settings;
			if( settings.UserId == "" )
			{
				settings.UserId = GenerateUserId( 20 );
			}
			checkUrl = settings.VersionCheckURL;
		}

		private string GenerateUserId( int numChars )
		{
			string result = "";
			Random rand = new Random();
			for( int i = 0 ; i < numChars ; ++i )
			{
				// Gives codes 65 to 89, the letters A to Y.
				result += char.ConvertFromUtf32( (int) Math.Floor( rand.NextDouble() * 25 ) + 65 );
			}
			return result;
		}

		public bool CheckIfNecessary( TimeSpan maximumAge )
		{
			if( settings.LastSuccessfulCheck < DateTime.Now - maximumAge )
			{
				if( latestVersion == null )
				{
					latestVersion = new LatestVersion( checkUrl, settings.UserId );
				}
				LatestVersionResults result = latestVersion.CompareVersions();
				// Only a found application counts as success; NotFound or NotParsed leave the time
				// unchanged, so the next call compares again.
				if(
					result == LatestVersionResults.Greater
					|| result == LatestVersionResults.Less
					|| result == LatestVersionResults.Equal
				)
				{
					settings.LastSuccessfulCheck = DateTime.Now;
				}
				// True only for a newer version that differs from the one stored by
				// SuppressFurtherChecks.
				return result == LatestVersionResults.Greater
					&& latestVersion.GetLiveVersion() != settings.LastVersionString;
			}
			return false;
		}

		public string GetStatusMessage()
		{
			return latestVersion.GetStatus();
		}

		public void SuppressFurtherChecks()
		{
			settings.LastVersionString = latestVersion.GetLiveVersion();
		}
	}
}
