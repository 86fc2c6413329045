/*
 * Fills a summary panel each time it is enabled. It shows the level's localized name when one is
 * set, the elapsed time, the moves taken, and as many active star objects as stars earned.
 */
using UnityEngine;

public class HintLabel : MonoBehaviour 
{
		public ShadowLabel levelLabel;
	
		public ShadowLabel timeLabel;
	
		public ShadowLabel movesLabel;
	
		public GameObject[] stars;
	
		void OnEnable ()
		{
				if (!string.IsNullOrEmpty(Bootstrap.internalNameStatic)) {
					levelLabel.SetText (LocalizationSettings.GetText (Bootstrap.internalNameStatic, GameParameters.instance.GetThemeTextSheetName (Bootstrap.internalThemeStatic)));
				}
		
				LevelManager levelManagerRef = LevelManager.instance;
		
				System.TimeSpan timeInTimeSpanFormat = System.TimeSpan.FromSeconds (Time.time - levelManagerRef.levelStartedTime);
		
				// Elapsed time is scaled time since the level started, shown as minutes and
				// seconds; 125 seconds shows as 2:05.
				timeLabel.SetText (string.Format ("{0} {1:D1}:{2:D2}", LocalizationSettings.GetText ("Menu_Time"), timeInTimeSpanFormat.Minutes, timeInTimeSpanFormat.Seconds));
		
				movesLabel.SetText (LocalizationSettings.GetText ("Menu_Moves") + " " + levelManagerRef.movesTaken.ToString ());
		
				// Time Star
				int numStars = levelManagerRef.StarsEarned ();
				int i;
					
				for (i = 0; i < numStars; i++) {
						stars [i].SetActive (true);
				}
		
				for (; i < stars.Length; i++) {
						stars [i].SetActive (false);
				}
		}
}
