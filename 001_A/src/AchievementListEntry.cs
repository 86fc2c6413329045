/*
 * Fills one achievement row: a locked entry shows the grey background, the shared locked icon and
 * the id plus "_pre" text, while a completed one shows the icon named by its id and the "_post"
 * text, all from the achievement sheet.
 */
using UnityEngine;

public class AchievementListEntry : MonoBehaviour {
		
	public ShadowLabel titleLabel;
	public ShadowLabel descriptionLabel;
	public UISprite greyBackground;
	public UISprite icon;
	
	public void Setup(AchievementDatabase.AchievementData data)
	{
		string fileName = GameParameters.instance.achievementSheet;
		
		bool locked = !data.completed;
		
		greyBackground.enabled = locked;
		icon.spriteName = locked ? "achievement_locked" : data.id;
		titleLabel.SetText(LocalizationSettings.GetText(data.id, fileName));
		descriptionLabel.SetText(LocalizationSettings.GetText(locked ? data.id + "_pre" : data.id + "_post", fileName));
	}
}
