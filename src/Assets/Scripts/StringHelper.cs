/*
 * String utilities: an MD5 hex digest of UTF-8 text, Base64 encoding and decoding through UTF-8,
 * and replacement of ':' with CRLF line breaks.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class StringHelper : ScriptableObject
{
	public static string MD5( string strToEncrypt ){
		
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// MD5CryptoServiceProviderクラス
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		string hashString = "";
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so 0x0A gives "0a".
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
			
		}
		
		return hashString.PadLeft(32, '0');
	}

	public static string ToBase64( string str ){
		byte[] bmsg = System.Text.Encoding.UTF8.GetBytes( str );
		return System.Convert.ToBase64String( bmsg );
	}
	public static string FromBase64( string str ){
		// Throws on input that is not valid Base64.
		byte[] bmsg = System.Convert.FromBase64String( str );
		return System.Text.Encoding.UTF8.GetString( bmsg );
	}
	public static string RepString( string str ){
		// Every ':' becomes "\r\n", so "a:b" becomes two lines.
		return str.Replace(":", "\r\n" );
	}
}
