/*
 * Shows one of two buttons when the panel is enabled: the keep-playing button if the static flag
 * was set through SetCanContinue, otherwise the back button.
 */
using UnityEngine;

public class BuyFullGame : MonoBehaviour {
	
    static bool canContinue = false;
	
	public BackButton backButton;
	public BackButton continueButton;
	
	// Use this for initialization
	void Awake()
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
		
		// fetch the strings from the language database and apply
		foreach (var label in continueButton.GetComponentsInChildren<ShadowLabel>(true))
		{
			label.SetText(LocalizationSettings.GetText("Menu_KeepPlaying"));
		}
	}
	
	void OnEnable()
    {
		continueButton.gameObject.SetActive(canContinue);
		backButton.gameObject.SetActive(!canContinue);
    }
	
	/// <summary>
	/// The flag is read only in OnEnable, so set it before the panel is enabled.
	/// </summary>
	public static void SetCanContinue(bool _canContinue)
    {
        canContinue = _canContinue;
    }
    
}
