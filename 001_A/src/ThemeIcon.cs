using UnityEngine;
using System.Collections;

/// <summary>
/// Theme menu icon that's displayed for each individual theme.
/// </summary>
public class ThemeIcon : MonoBehaviour
{
	#region Class members.
	
	public ShadowLabel themeLabel;
	
	public ThemeSelect.ThemeId themeKey = ThemeSelect.ThemeId.None;
	
	public GameObject chainParticle;

	public GameObject chain;
	#endregion

	#region MonoBehaviour implementation.
	
	/// <summary>
	/// Initialize member variables and label.
	/// </summary>
	void Awake()
	{
		themeLabel.SetText(LocalizationSettings.GetText("Theme_" + themeKey.ToString()));
	}
	
	void OnEnable()
	{
		if(themeKey == ThemeSelect.ThemeId.Buy_Full_Game)
		{
			// Hack to toggle to a access aztec from settings, alternative is to make the GO inactive but when the toggle is made active again there are some issues with states.
			gameObject.SetActive(false);
		}
	}
	
	#endregion
	
	#region Event handling.
	
	protected void OnClick()
	{
		if(themeKey == ThemeSelect.ThemeId.None || themeKey == ThemeSelect.ThemeId.Coming_Soon)
			return;

		if (themeKey == ThemeSelect.ThemeId.Buy_Full_Game)
		{
			BuyFullGame.SetCanContinue(false);
			UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyFullGame);
			return;
		}
		
		if (themeKey == ThemeSelect.ThemeId.Aztec)
		{
			if (!ProfileManager.instance.playerProfile.themeAztecUnlocked)
			{
				ThemeSelect.SetTheme(themeKey);
				ThemeSelect.SetColourMode(ThemeSelect.GetTheme());
				UISwitchManager.instance.PushScene(UISwitchManager.Scene.BuyAztecRuins);
				return;
			}
		}

		SelectTheme();
	}
	
	#endregion

	public void SelectTheme()
	{
		ThemeSelect.SetTheme(this.themeKey);

		if (BuildParameters.instance.totalPacks() > 0)
		{
			ThemeSelect.SetColourMode(ThemeSelect.GetTheme());
			UISwitchManager.instance.SwitchScene( UISwitchManager.Scene.PackSelect);
		}
	}

	public void RefreshChain()
	{
		if (themeKey == ThemeSelect.ThemeId.Aztec)
		{
			chain.SetActive(!ProfileManager.instance.playerProfile.themeAztecUnlocked);
		}
		else
		{
			if (chain != null)
				chain.SetActive(false);
		}
	}

	// Centres the theme scroll view on this icon
	public void SetAsTopItem()
	{
		NGUITools.FindInParents<UICenterOnChild>(gameObject).CenterOn(transform);
	}

	public void PlayUnlock()
	{
		if ((chain == null) || (chainParticle == null))
			return;

		StartCoroutine(DelayUnlock());
	}
	
	IEnumerator DelayUnlock()
	{
		AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.packUnlocked);

		chainParticle.SetActive(true);
		chain.SetActive(false);
		
		yield return new WaitForSeconds(0.6f); // time param
		
		chainParticle.SetActive(false);

	}


}
