/*
 * Serializes objects to MsgPack bytes with ObjectPacker. Save writes them to a file under
 * Application.persistentDataPath, and Load reads them back. A save and a load must use the same
 * relative path and a type that matches the saved object.
 */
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
		TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
		DesKey = tripleDes.Key;
		DesIV  = tripleDes.IV;
	}
	
	public static byte[] Pack( object value )
	{
		return new ObjectPacker().Pack( value );
	}
	
	//--------------------------------------
	public static void Save( string path, object value ) {
		byte[] bin = Pack( value );
		// WriteAllBytes replaces any existing file with the same name.
		File.WriteAllBytes( Application.persistentDataPath + "/" + path, bin );
		Debug.Log( "Saved MsgPack " + Application.persistentDataPath + "/" + path );
        
	}
	
	public static object UnPack( byte[] bytes, Type type )
	{
		return new ObjectPacker().Unpack( type, bytes );
	}
	
	//--------------------------------------
	public static object Load( string path, Type type )
	{
		// A missing file gives null instead of throwing, so callers must null-check the result
		// before casting.
		if( ! File.Exists( Application.persistentDataPath + "/" + path ) ) return null;
		byte[] bin = File.ReadAllBytes(  Application.persistentDataPath + "/" + path );
		Debug.Log( "Loaded MsgPack " + Application.persistentDataPath + "/" + path );
		// Builds the object of the given type from the raw file bytes.
		return UnPack( bin, type );
	}
}
