/*
 * Destroys every active GameObject found with the given tag; destruction is deferred to the end of
 * the frame.
 */
using System;
using UnityEngine;

public class GameObjectHelper : ScriptableObject
{
	public static void DestroyByTag( string tagName ){
		GameObject[] list = GameObject.FindGameObjectsWithTag( tagName );
		foreach( GameObject obj in list ){
			UnityEngine.Object.Destroy( obj );
		}
	}
}
