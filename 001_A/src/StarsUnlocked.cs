using UnityEngine;

/// <summary>
/// Star unlocked display class that displays total stars for selected level or level
/// challenge pack.
/// </summary>
public class StarsUnlocked : MonoBehaviour
{

	public ShadowLabel starsCountLabel;
	
	public void SetStars(int stars, int maxStars)
	{
		starsCountLabel.SetText(stars.ToString()+"/"+maxStars.ToString());
	}
		
}
