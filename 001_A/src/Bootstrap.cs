using UnityEngine;


[ExecuteInEditMode]
public class Bootstrap : MonoBehaviour {
	
	static public string levelName;

	public string internalName;

	static public string GetThemeName()
	{
		string themeName = string.Format( "{0}", internalNameStatic );
		GA.SettingsGA.SetCustomArea( themeName );
		return internalNameStatic;
	}

	static public string globalGetThemeName()
	{
		return internalNameStatic;
	}

	static public string internalNameStatic;

	public ThemeSelect.ThemeId internalTheme;
	static public ThemeSelect.ThemeId internalThemeStatic;

	public float hintPromptDelay = 90f;
	static public float hintPromptDelayStatic;


	void Awake () {
		
		internalNameStatic = internalName;
		internalThemeStatic = internalTheme;
		GetThemeName();
		hintPromptDelayStatic = hintPromptDelay;
		
		// We create a bootstrap scene instance of the GameObject "Theme" to reference the main scene prefab of Theme. This is so we
		// can determine which theme is loaded within the Main scene. The static variable "internalNameStatic" holds this.

		// The delete loop just makes sure we don't inadvertently nest Theme bootstrap GameObjects, should we ever so erroneously drop one in
		// the bootstrap scene file.
		Bootstrap[] bootstraps = FindObjectsOfType(typeof(Bootstrap)) as Bootstrap[];
		foreach ( Bootstrap boot in bootstraps )
		{
			if ( boot != this )
			{
				Destroy(boot.gameObject);
			}
		}

		if ( GameObject.Find( "GameManager" ) == null ) 
		{
    		Debug.Log("Bootstrap: loading Main");
    		
    		// Load the name of the level we started the game in, so we can return to it after we're done goofing around with themes.
			levelName = Application.loadedLevelName;
			Application.LoadLevelAdditive( "Main" );
		}
	}
}
