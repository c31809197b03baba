using System;

namespace PCBS
{
	/// <summary>
	/// Build identification values exposed as read-only static properties.
	/// </summary>
	public class VersionInfo
	{
		/// <summary>
		/// Identifies the target platform.
		/// </summary>
		public static string Designation { get { return _designation; } }


		/// <summary>
		/// Build timestamp in UTC, read as a Windows file time (100-nanosecond ticks since 1601).
		/// </summary>
		public static DateTime Date { get { return _date; } }

		/// <summary>
		/// The SHA-1 hash of the git commit.
		/// </summary>
		public static string GitCommit { get { return _gitCommit; } }

		/// <summary>
		/// Name of the current git branch.
		/// </summary>
		public static string GitBranch { get { return _gitBranch; } }

		private static string _designation = "PC_GOG";

		private static DateTime _date = DateTime.FromFileTimeUtc(132646292025037488L);

		private static string _gitCommit = "9c381834c";

		private static string _gitBranch = "builds/v1.11_hotfixes";
	}
}
