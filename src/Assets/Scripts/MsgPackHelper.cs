using System;
using System.IO;
using System.Security.Cryptography;
using MsgPack;
using UnityEngine;

public class MsgPackHelper{

	static byte[] DesKey;
	static byte[] DesIV;

	static MsgPackHelper()
	{
		TripleDESCryptoServiceProvider rm = new TripleDESCryptoServiceProvider();
		DesKey = rm.Key;
		DesIV  = rm.IV;
	}
	
	public static byte[] Pack( object value )
	{
		ObjectPacker p = new ObjectPacker();
		byte[] bin = p.Pack( value );
		return bin;
	}
	
	//--------------------------------------
	public static void Save( string path, object value ) {
		byte[] bin = Pack( value );
		File.WriteAllBytes( Application.persistentDataPath + "/" + path, bin );
		Debug.Log( "Saved MsgPack " + Application.persistentDataPath + "/" + path );
        
	}
	
	public static object UnPack( byte[] bytes, Type type )
	{
		ObjectPacker p = new ObjectPacker();
		var value = p.Unpack( type, bytes );
		return value;
	}
	
	//--------------------------------------
	public static object Load( string path, Type type )
	{
		if( ! File.Exists( Application.persistentDataPath + "/" + path ) ) return null;
		byte[] bin = File.ReadAllBytes(  Application.persistentDataPath + "/" + path );
		Debug.Log( "Loaded MsgPack " + Application.persistentDataPath + "/" + path );
		return UnPack( bin, type );
	}
}
