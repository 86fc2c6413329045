/*
 * Holds level names for the Egypt and Aztec themes as packs of level lists, read from a Resources
 * asset named "LevelDatabase". Load either opens the level named by
 * ProfileManager.bootstrapLevelName or looks up the theme, pack and level chosen in the menus,
 * clearing the UI scene stack before LevelManager loads it.
 */
using UnityEngine;

public class LevelDatabase : ScriptableObject
{
	private static LevelDatabase _instance = null;
	public static LevelDatabase instance{
		get{
			if(_instance == null)
				_instance = (LevelDatabase)Resources.Load("LevelDatabase", typeof(LevelDatabase));
			return _instance;
		}
	}

	public LevelPack[] egypt;
	public LevelPack[] aztec;
	
	[System.Serializable]
	public class LevelPack {
		public string[] levels;
	}
	
	public static void Load(){
		if(!string.IsNullOrEmpty(ProfileManager.bootstrapLevelName)) {
			Debug.Log("Debug load: "+ProfileManager.bootstrapLevelName);
			UISwitchManager.instance.ClearSceneStack();
			LevelManager.instance.LoadLevel(ProfileManager.bootstrapLevelName);
		} else {
			ThemeSelect.ThemeId theme = ThemeSelect.GetTheme();
			int packIndex = PackSelect.GetSelectedPackNumber();
			int levelIndex = LevelSelect.GetSelectedLevel();
		
			// pack and level are 1-based: pack 2, level 3 reads levels[2] of pack index 1.
			string level = instance.GetLevel(theme, packIndex, levelIndex);
			Debug.Log("Loading level: "+level);
			
			UISwitchManager.instance.ClearSceneStack();
			LevelManager.instance.LoadLevel(level);
		}
	}
	
	public string GetLevel(ThemeSelect.ThemeId theme, int pack, int level){
		string levelName = string.Empty;
		switch(theme){
		case ThemeSelect.ThemeId.Aztec:
			levelName = aztec[pack-1].levels[level-1];
			break;
		case ThemeSelect.ThemeId.Egypt:
		// Lite uses the Egypt packs; any other theme returns an empty string.
		case ThemeSelect.ThemeId.Lite:
			levelName = egypt[pack-1].levels[level-1];
			break;
		}
		return levelName;
	}
	
	//leaves the level for the menu background and pack select
	public static void LoadMainMenu(){
		LevelManager.instance.GoToMainMenu();
		UISwitchManager.instance.ClearSceneStack();
		// Goes to the main menu first, then clears the scene stack so PackSelect is the only scene
		// on it.
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.PackSelect, false);
	}
}
