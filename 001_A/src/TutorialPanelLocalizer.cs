/*
 * Localizes the panel's label once from its theme's text sheet. It loads the left and right images
 * from Resources on each enable and unloads them on disable, so the textures are held only while
 * the panel shows.
 */
using UnityEngine;

public class TutorialPanelLocalizer : MonoBehaviour {
	
	public ShadowLabel label;
	public ThemeSelect.ThemeId themeKey;
	public string labelKey;
	public UITexture leftImage;
	public UITexture rightImage;
	public string leftImageTexture;
	public string rightImageTexture;
	
	void Start () {
		label.SetText(LocalizationSettings.GetText(labelKey, GameParameters.instance.GetThemeTextSheetName(themeKey)));
	}
	
	void OnEnable() {
		if (leftImage != null) {
			if (!string.IsNullOrEmpty(leftImageTexture)) {
    			leftImage.mainTexture = (Texture2D)Resources.Load(leftImageTexture, typeof(Texture2D));
    		}
    	}
    	
    	if (rightImage != null) {
			if (!string.IsNullOrEmpty(rightImageTexture)) {
    			rightImage.mainTexture = (Texture2D)Resources.Load(rightImageTexture, typeof(Texture2D));
			}
    	}
	}
	
	void OnDisable() {
		if (leftImage != null) {
			if (leftImage.mainTexture != null) {
    			if (!string.IsNullOrEmpty(leftImageTexture)) {
					// The widget's texture is cleared before unloading so it no longer refers to
					// the asset; images with no texture name were not loaded here and are left
					// alone.
					Texture refToUnload = leftImage.mainTexture;
					leftImage.mainTexture = null;
    				Resources.UnloadAsset(refToUnload);
    			}
	    	}
    	}
    	
    	if (rightImage != null) {
			if (rightImage.mainTexture != null) {
    			if (!string.IsNullOrEmpty(rightImageTexture)) {
					Texture refToUnload = rightImage.mainTexture;
					rightImage.mainTexture = null;
    				Resources.UnloadAsset(refToUnload);
    			}
			}
    	}
	}
}
