using UnityEngine;

/// <summary>
/// Place this component on any GameObject you want to persist across all levels.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
	protected void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}
}
