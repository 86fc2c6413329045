/*
 * Localizes textKey into every child UILabel on Start, inactive ones included. Keys starting with
 * "Hint_" read from the misc sheet; all others read from the current theme's level sheet.
 */
using UnityEngine;

public class LevelText : MonoBehaviour 
{
		public string textKey;
	
		void Start ()
		{
				GameParameters gameParameterRef = GameParameters.instance;
		
				string sheetSubstitution;
		
				if (textKey.StartsWith ("Hint_")) {
						// Generic hint text
						sheetSubstitution = gameParameterRef.miscSheet;
				} else {
						// Theme specific hint text
						sheetSubstitution = gameParameterRef.GetThemeTextSheetName (Bootstrap.internalThemeStatic);	
				}
		
				UILabel[] labels = GetComponentsInChildren<UILabel> (true);
		
				foreach (UILabel label in labels) {
						label.text = LocalizationSettings.GetText (textKey, sheetSubstitution);
				}
		}
}
