using UnityEngine;

public static class GeneralUtils
{
	// Finds the one component of type T in the loaded scenes; if there is none, creates it on a new object that survives scene loads.
	public static T FindOrCreateInstance<T>() where T : MonoBehaviour
	{
		// Nothing is created while the game is shutting down
		if (Globals.isShuttingDown)
			return null;

		T instance = Object.FindObjectOfType<T>();
		if (instance == null)
		{
			GameObject go = new GameObject(typeof(T).Name);
			instance = go.AddComponent<T>();
			go.AddComponent<DontDestroyOnLoad>();
		}
		return instance;
	}
}
