using UnityEngine;

/// <summary>
/// Level star indicator that is used on the gameplay screen as well as on level and
/// level challenge menus.
/// </summary>
public class Stars : MonoBehaviour
{
	#region Public members.
	
	public UISprite starOne;
	public UISprite starTwo;
	public UISprite starThree;
	
	public string illuminated;
	public string nonIlluminated;

	#endregion
	
	private string unlitSprite;
	
	#region MonoBehaviour implementation.
	
	void OnEnable()
	{
		unlitSprite = nonIlluminated + (BuildParameters.instance.IsPlayingChallengeLevel() ? "_trial" : string.Empty);
	}
	
	/// <summary>
	/// Do the maths to ensure drawing of star indicator (using sprites).
	/// </summary>
	void Update()
	{
		int numberStars = LevelManager.instance.StarsEarned();
		
		// set backgroung sprite for each star
		starOne.spriteName = ( numberStars>=1 ? illuminated : unlitSprite);
		starTwo.spriteName = ( numberStars>=2 ? illuminated : unlitSprite);
		starThree.spriteName = ( numberStars>=3 ? illuminated : unlitSprite);
		
		
		
	}
	
	#endregion
}
