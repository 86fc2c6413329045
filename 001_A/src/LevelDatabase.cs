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
			LevelManager.instance.Load(ProfileManager.bootstrapLevelName);
		} else {
			ThemeSelect.Theme theme = ThemeSelect.GetTheme();
			int packIndex = PackSelect.GetPackIndex();
			int levelIndex = LevelSelect.GetLevelIndex();
		
			string level = instance.GetLevel(theme, packIndex, levelIndex);
			Debug.Log("Loading level: "+level);
			
			UISwitchManager.instance.ClearSceneStack();
			LevelManager.instance.Load(level);
		}
	}
	
	public string GetLevel(ThemeSelect.Theme theme, int pack, int level){
		string levelName = string.Empty;
		switch(theme){
		case ThemeSelect.Theme.Aztec:
			levelName = aztec[pack-1].levels[level-1];
			break;
		case ThemeSelect.Theme.Egypt:
		case ThemeSelect.Theme.Lite:
			levelName = egypt[pack-1].levels[level-1];
			break;
		}
		return levelName;
	}
}
