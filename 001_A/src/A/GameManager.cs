/*
 * Finds the scene object named "GameManager" and returns its component of the requested type. The
 * object is cached in a static field. A missing object or component logs an error and pauses the
 * editor, and a missing object during shutdown just gives null.
 */
using UnityEngine;

namespace A {
	public sealed class GameManager { 
		private static GameObject go = null;

		public static Y Get <Y>() where Y : MonoBehaviour { 
			// Checked before searching so that no error is logged while the application quits
			// after the cached object is gone.
			if( go == null && Globals.isShuttingDown )
				return null;

			if( go == null ) {
				go = GameObject.Find( "GameManager" );
				if( go == null ) {
					Debug.LogError( "Cannot find GameManager object. Please ensure it exists in the current scene (add the prefab!)" );
					Debug.Break();
					return null;
				}
			}

			Y result = go.GetComponent<Y>();

			if( result == null ) { 
				Debug.LogError( string.Format( "Cannot find {0}. Please add it as a component to the GameManager prefab.", typeof(Y).Name ) );
				Debug.Break();
			}
			
			return result;
		}
	}
}
