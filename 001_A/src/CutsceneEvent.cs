using UnityEngine;

public class CutsceneEvent : MonoBehaviour
{	
    private float timeOfStart = -1;
	
	void Start()
	{
		timeOfStart = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	//This also only works this way because the menu camera is enabled while playing the cutscene
    void Update()
    {
        if ((Time.realtimeSinceStartup - timeOfStart) < 1.0f)
        {
            return;
        }

						
        //If the user touches the screen, skip the cutscene
        if (A.TouchInput.GetTouches().Length > 0)
        {
            if (A.TouchInput.GetTouches()[0].phase != TouchPhase.Canceled)
            {
                LoadLevel();
            }
        }
    }
	
	private void LoadLevel()
	{
		var theme = ThemeSelect.GetTheme();
		int packNumber = PackSelect.GetSelectedPackNumber();
		int levelNumber = LevelSelect.GetSelectedLevel();
		string levelToLoad = LevelDatabase.instance.GetLevel(theme, packNumber, levelNumber);
		Debug.Log("Loading level: " + levelToLoad);
		UISwitchManager.instance.ClearSceneStack();
		UISwitchManager.instance.SetStateCutscene(false);
		LevelManager.instance.loadingCutscene = false;
		
		Camera.main.gameObject.SetActive(false);
		LevelManager.instance.LoadLevel(levelToLoad);
	}
	
	public void Pressed()
	{
		LoadLevel();
	}
}
