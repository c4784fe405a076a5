/*
 * Formats an unsigned integer in Japanese four-digit units. It splits the number into base-10000
 * groups from the lowest, then joins the non-zero groups with their unit names. Example: 100000001
 * gives groups [1, 0, 1], which becomes "1億1".
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberFormatHelper
{
	public static string toJPNumber(ulong num){
		string returnStr = string.Empty;
		string[] comma = {
			string.Empty,
			"万",
			"億",
			"兆",
			"京",
			"垓",
			"𥝱",
			"穣",
			"溝",
			"澗",
			"正",
			"載",
			"極",
			"恒河沙",
			"阿僧祇",
			"那由他",
			"不可思議",
			"無量大数"
		};
		List<int> array = new List<int>();
		while( num > 0 ){
			// ulong's largest value has 20 digits, so it needs at most 5 groups and uses only the
			// first 5 entries of comma.
			array.Add((int)( num % 10000 ));
			num /= 10000;
		}
		
		for( int i = 0; i < array.Count; ++i ){
			if( array[i] == 0 ) continue;
			returnStr = array[i] + comma[i] + returnStr;
		}

		// An input of 0 leaves the group list empty, so it falls back to "0".
		if( returnStr == string.Empty ) returnStr = "0";
		return returnStr;
	}
}
