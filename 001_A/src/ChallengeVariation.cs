using UnityEngine;

//This class is used to ensure that the correct image is shown for a given pack (i.e whether we need to show the trial sprite or the normal sprite)
public class ChallengeVariation : MonoBehaviour 
{
	public static string challengeSuffix;
	
	void OnEnable()
	{
		//Determine whether should be using the trial sprite
		bool trial = BuildParameters.instance.IsPlayingChallengeLevel();
		
		//Get the Sprite of this object
		UISprite sprite = GetComponent<UISprite>();
		
		if(sprite != null)
		{
			//If it has the suffix of _trial, remove it
			if(sprite.spriteName.EndsWith("_trial"))
			{
				sprite.spriteName = sprite.spriteName.Remove(sprite.spriteName.Length - "_trial".Length, "_trial".Length);
			}
		
			//We ensure that whenever it is the trial we append the trial suffix to the sprite name
			if(trial)
			{
				sprite.spriteName += "_trial";
			}
		}
		
		//There is an edge case where some Gui elements are made up of a button and a sprite
		//As such we have to handle the button case also
		
		//Get the UIButton component
		UIButton button = GetComponent<UIButton>();
		
		//Ensure that it sprite is properly set
		if(button != null && sprite != null)
		{
			//This is kind of redundant, but it ensures that whatever the button is, it has the correct sprite name
			button.normalSprite = sprite.spriteName;
		}
	}
}
