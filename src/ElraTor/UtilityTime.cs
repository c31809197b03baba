/*
 * Formats times as text, with GetCurrentTimeLocalised using a 12-hour clock and the culture's
 * AM/PM designator.
 */
using System;

namespace ElraTor
{
	public static class UtilityTime
	{
		public static string LocaliseTimeShort(float _timeInSeconds)
		{
			if (_timeInSeconds < 0f)
			{
				return "--:--";
			}
			TimeSpan timeSpan = TimeSpan.FromSeconds((double)_timeInSeconds);
			DateTime dateTime = new DateTime(timeSpan.Ticks);
			// Shows minutes, seconds and truncated tenths, so 75.25 seconds gives 01:15.2, with
			// the colon being the culture's time separator.
			string text = dateTime.ToString("mm:ss.f");
			return text;
		}

		public static string GetCurrentTimeLocalised()
		{
			return DateTime.Now.ToString("h.mm tt");
		}
	}
}
