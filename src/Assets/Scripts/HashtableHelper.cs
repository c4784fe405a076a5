/*
 * Turns text like "key{value}key{value}" into a Hashtable. Line breaks and tabs are stripped
 * first. Pairs are split on '}', and each key is split from its value on '{'.
 */
using System;
using System.Collections;
using UnityEngine;

public class HashtableHelper : ScriptableObject
{
	public static Hashtable ParseStrToTable( string text, char delimline = '}', char delimval = '{'  )
	{
		Hashtable	table = new Hashtable();
		text = text.Replace( "\r", string.Empty ).Replace( "\n", string.Empty ).Replace( "\t", string.Empty );
		string[] props = text.Split( delimline );
		if( props.Length == 0 ) return table;
        
		foreach( string prop in props ){
			string[] pair = prop.Split( delimval );
			// For "A{1}B{2}" the pieces are "A{1", "B{2" and a trailing ""; pieces without exactly
			// one '{' are skipped, and a repeated key keeps its last value.
			if( pair.Length == 2 ){
				table[pair[0]] = pair[1];
			}
		}
        
		return table;
	}
}
