/*
 * Maps a theme, pack and level to a cutscene name; only level 1 of pack 1 in Egypt or Lite gets
 * one, others return empty.
 */
using UnityEngine;


public class CutsceneManager : MonoBehaviour {

	static CutsceneManager m_instance;

	public static CutsceneManager instance {
		get {
			if ( m_instance == null ) {
				m_instance = GeneralUtils.FindOrCreateInstance<CutsceneManager>();
			}
			return m_instance;
		}
	}
	
	public string GetCutsceneName( ThemeSelect.ThemeId theme, int packNumber, int levelNumber ) {
		if ( theme == ThemeSelect.ThemeId.Egypt || theme == ThemeSelect.ThemeId.Lite) {
			if (packNumber == 1 && levelNumber == 1) {
				return "cutscene_01";
			}
		}
		return string.Empty;
	}
	
}
