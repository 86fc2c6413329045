using UnityEngine;
using System.Collections;

/// <summary>
/// Theme menu icon that's displayed for each individual theme.
/// </summary>
public class ThemeIcon : MonoBehaviour
{
	#region Class members.
	
	public ShadowLabel themeLabel;
	
	public ThemeSelect.DJ themeKey = ThemeSelect.DJ.None;
	
	public GameObject chainParticle;

	public GameObject chain;
	#endregion

	#region MonoBehaviour implementation.
	
	/// <summary>
	/// Initialize member variables and label.
	/// </summary>
	void Awake()
	{
		themeLabel.SetText(Localize.Get("Theme_" + themeKey.ToString()));
	}
	
	void OnEnable()
	{
		if(themeKey == ThemeSelect.DJ.Buy_Full_Game)
		{
			// Hack to toggle to a access aztec from settings, alternative is to make the GO inactive but when the toggle is made active again there are some issues with states.
			gameObject.SetActive(false);
		}
	}
	
	#endregion
	
	#region Event handling.
	
	protected void OnClick()
	{
		if(themeKey == ThemeSelect.DJ.None || themeKey == ThemeSelect.DJ.Coming_Soon)
			return;

		if (themeKey == ThemeSelect.DJ.Buy_Full_Game)
		{
			BuyFullGame.E(false);
			UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyFullGame);
			return;
		}
		
		if (themeKey == ThemeSelect.DJ.Aztec)
		{
			if (!ProfileManager.instance.playerProfile.themeAztecUnlocked)
			{
				ThemeSelect.F(themeKey);
				ThemeSelect.I(ThemeSelect.E());
				UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyAztecRuins);
				return;
			}
		}

		SelectTheme();
	}
	
	#endregion

	public void SelectTheme()
	{
		ThemeSelect.F(this.themeKey);

		if (BuildParameters.instance.E() > 0)
		{
			ThemeSelect.I(ThemeSelect.E());
			UISwitchManager.instance.SwitchScene( UISwitchManager.Scene.PackSelect);
		}
	}

	public void RefreshChain()
	{
		if (themeKey == ThemeSelect.DJ.Aztec)
		{
			chain.SetActive(!ProfileManager.instance.playerProfile.themeAztecUnlocked);
		}
		else
		{
			if (chain != null)
				chain.SetActive(false);
		}
	}

	public void PlayUnlock()
	{
		if ((chain == null) || (chainParticle == null))
			return;

		StartCoroutine(DelayUnlock());
	}
	
	IEnumerator DelayUnlock()
	{
		AudioSource unlockSound = AudioManager.instance.E(gameObject, GameParameters.instance.packUnlocked);

		chainParticle.SetActive(true);
		chain.SetActive(false);
		
		yield return new WaitForSeconds(0.6f); // time param
		
		chainParticle.SetActive(false);

	}


}
