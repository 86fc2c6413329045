using System;
using System.Linq;
using UnityEngine;


/// <summary>
/// Pack select menu that displays the packs in the current theme.
/// </summary>
public class PackSelect : MonoBehaviour
{
	#region Class attributes.
	
	/// <summary>
	/// The theme's selected pack string that the player chose.
	/// </summary>
	public static string packKeySelected;
	public static bool packUnlocking; // set this value when chain is about to open
	
	#region Menu elements to localize.
	public ShadowLabel themeLabel;
	public UIScrollView clippedArea;
	#endregion
	
	public StarsUnlocked starsUnlocked;
	public PackIcon packIcon1; // a copy of pack1 is used for each added pack
	public string[] packIconSprites;// initialized inside GameParams
	public RuntimeAnimatorController[] packIconAnims; // init to null but set inside GameParams
	
	#endregion
	
	
	
	
	
	#region MonoBehaviour implementation.
	
	static float packOffset = 0;

	void OnEnable()
	{
			if(ThemeSelect.themeSelected != ThemeSelect.ThemeId.None)
			{

			themeLabel.SetText(LocalizationSettings.GetText("Theme_" + ThemeSelect.GetTheme().ToString()));

			PlayerProfile playerProfile = ProfileManager.instance.playerProfile;
			starsUnlocked.SetStars(playerProfile.GetEarnedStarsTotal(), PlayerProfile.GetNumStarsToUnlockChallengeMode());


			int packsNumber = BuildParameters.instance.futureTotalPacks();
			int initialPackCount = clippedArea.GetComponentsInChildren<PackIcon>(true).Length;

			// expand the number of packs according to the number of packs
			if(initialPackCount< packsNumber)
			{
				Vector3 newPackPos = packIcon1.transform.localPosition
					- packIcon1.GetComponent<TransitionTween>().relativeFrom;// an offset
				
				newPackPos.x+= 860.0f*(initialPackCount-1);
				
				for(int packId=initialPackCount+1; packId<=packsNumber; ++packId)
				{
					// create prefabs of pack, if there are more than 4 packs to be shown
					// first pack created is always copied from the pack1
					
					newPackPos.x+=860.0f;
					PackIcon newPack = Instantiate(packIcon1) as PackIcon;
					
					newPack.transform.parent = clippedArea.transform;
					newPack.transform.localScale = Vector3.one;
					newPack.transform.localPosition = newPackPos;
					newPack.packKey = "Pack_" + packId.ToString().PadLeft(2,'0');
					TransitionTween newPackTweener = newPack.GetComponent<TransitionTween>();
					newPackTweener.delayIn = (packId-1)*0.05f;
					newPackTweener.delayOut = newPackTweener.delayIn;
					
					newPack.GetComponent<TransitionTween>().SetInitialOffset(newPackPos);
				}
				
				BoxCollider originPackCollider = packIcon1.GetComponent<BoxCollider>();
				
				originPackCollider.center = new Vector3(-600.0f, 0, 0);
				originPackCollider.size = new Vector3(2060.0f, originPackCollider.size.y, 0);
			
			}
			
			int packIndex=0;
			foreach(PackIcon packIcon in clippedArea.GetComponentsInChildren<PackIcon>(true))
			{
			
				if(packIndex<packsNumber)
				{
					packIcon.gameObject.SetActive(true);
					packIcon.SetPackInfo(packIconSprites[packIndex],packIconAnims[packIndex]);
				}
				else
				{
					packIcon.gameObject.SetActive(false);
				}
				BoxCollider packCover = packIcon.GetComponent<BoxCollider>();
				if(packIndex==packsNumber-1)
				{
					// tail end marker
					packCover.center = new Vector3(600.0f, 0, 0);
					packCover.size = new Vector3(2060.0f, packCover.size.y, 0);
				}
				else if(packIndex>0)
				{
					// othwer pack colliders
					packCover.center = Vector3.zero;
					packCover.size = new Vector3(860.0f, packCover.size.y, 0);
				}
				
				packIndex+=1;
			}
			
			
			packUnlocking = false; // set the flag prior to scene transition
			int nextUnlockable = 0;
			while(playerProfile.IsPackUnlocked(nextUnlockable)&&nextUnlockable<=BuildParameters.instance.totalPacks())
			{
				++nextUnlockable;
			}
			
			packKeySelected = string.Format("Pack_{0:d2}", nextUnlockable-1);
			int indexTo = PackSelect.GetSelectedPackNumber()-1; // pack1 is at 0
			
			Vector3 moveFrom = clippedArea.transform.localPosition;
			moveFrom.x = indexTo*-860.0f; // 860 offset, change this if pack icon changes
			
			Vector3 move = moveFrom-clippedArea.transform.localPosition;
			clippedArea.MoveRelative(move);
			
			playerProfile.UpdateSeenStarCount(ThemeSelect.GetTheme());
			
			}

	}
	#endregion






	public void UnlockPurchasedPack(int packNumber)
	{
		string purchasedPackKey = string.Format("Pack_{0:d2}",packNumber);
		
		foreach(PackIcon packIcon in clippedArea.GetComponentsInChildren<PackIcon>())
		{
			if(packIcon.packKey == purchasedPackKey)
			{
				packIcon.Unlock();
				
				return;
			}
		}
		
		Debug.Log("Unknown pack purchased: " + packNumber);
		return;
		
	}
	
	public static int GetSelectedPackNumber()
	{
		return GetPackNumber(packKeySelected);
	}
	
	public static int GetPackNumber(string packKey)
	{
		if (string.IsNullOrEmpty(packKey))
		{
			return -1;
		}
		
		int separatorIndex = packKey.LastIndexOf("_");		
		return int.Parse(packKey.Substring(separatorIndex+1));
	}
}
