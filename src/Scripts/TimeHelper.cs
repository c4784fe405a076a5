/*
 * Converts DateTime values to whole seconds and formats a duration in seconds as a short label in
 * minutes, hours or days.
 */
using System;
using UnityEngine;

public class TimeHelper : ScriptableObject
{
	public static long TickSec()
	{
		// Uses local time, so the value shifts with the device's time zone.
		return System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
	}
	public static long TickSec(DateTime time)
	{
		return time.Ticks / TimeSpan.TicksPerSecond;
	}
	public static string ShortTime(long time)
	{
		// Example: 59 gives "<1m", 5400 gives "1h", and 90000 gives "1d".
		if( time < 60 ){

			return "<1m";

		}else if( time < 3600 ){

			// time / 60 is integer division on the long, so the value is already floored before
			// FloorToInt; 119 seconds gives "1m".
			int val = Mathf.FloorToInt(time / 60);
			return val + "m";

		}else if( time < 86400 ){

			int val = Mathf.FloorToInt(time / 3600);
			return val + "h";

		}else{

			int val = Mathf.FloorToInt(time / 86400);
			return val + "d";

		}
	}
}
