/*
 * Stored state for the version check: last success time, suppressed version, server URL and user
 * id.
 */
using System;

namespace Obrilia.Basics
{
	public interface IVersionCheckSettings
	{
		DateTime LastSuccessfulCheck { get; set; }
		string LastVersionString { get; set; }
		string VersionCheckURL { get; }
		string UserId { get; set; }
	}
}
