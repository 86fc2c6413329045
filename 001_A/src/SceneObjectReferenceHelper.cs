/*
 * Builds a name-to-GameObject lookup from the inspector-filled references array when Start runs,
 * so other code can find scene objects by name through the lazily cached instance. Lookups made
 * before Start has run find an empty map and get null.
 */
using System.Collections.Generic;
using A;
using UnityEngine;

public class SceneObjectReferenceHelper : MonoBehaviour 
{
	public ObjectRef[] references;
	private Dictionary<string, GameObject> referenceMap = new Dictionary<string, GameObject>();
	private static SceneObjectReferenceHelper cachedInstance;
	
	public static SceneObjectReferenceHelper instance
    {
        get
        {
            // The first access asks A.GameManager for the component and keeps the result; a null
            // result is asked for again on the next access.
            if (cachedInstance == null)
            {
                cachedInstance = A.GameManager.Get<SceneObjectReferenceHelper>();
            }
            return cachedInstance;
        }
    }
	private void Start()
	{
		foreach (ObjectRef reference in references)
		{
			// Dictionary.Add throws on a duplicate or null referenceName, which stops the rest of
			// the entries from being added.
			referenceMap.Add(reference.referenceName, reference.referenceObject);
		}
	}
	
	public GameObject GetReference(string referenceName)
	{
	    GameObject found;
		if (referenceMap.TryGetValue(referenceName, out found))
		{
			return found;
		}
		return null;
	}
		
	[System.Serializable]
	public class ObjectRef
	{
		public string referenceName;
		public GameObject referenceObject;
	}
}
