/*
 * Replaces a widget's text or sprite with the localized string for its key, and applies it again
 * whenever the component is re-enabled after its first Start. If no key is set, the label's
 * current text is taken as the key. A label that serves as an input field's label gets the string
 * as the input's default text instead.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Localize"), ExecuteInEditMode, RequireComponent(typeof(UIWidget))]
public class UILocalize : MonoBehaviour
{
    private void OnEnable()
    {
        // Unity calls OnEnable before Start on first activation, so the flag leaves that first
        // lookup to Start.
        if (this.mStarted)
        {
            this.OnLocalize();
        }
    }

    private void Start()
    {
        this.mStarted = true;
        this.OnLocalize();
    }

    private void OnLocalize()
    {
        if (string.IsNullOrEmpty(this.key))
        {
            UILabel component = base.GetComponent<UILabel>();
            if (component != null)
            {
                // Once captured, the key stays fixed even if the label text changes later.
                this.key = component.text;
            }
        }
        if (!string.IsNullOrEmpty(this.key))
        {
            this.value = Localization.Get(this.key);
        }
    }

    public string value
    {
        set
        {
            // Null or empty values leave the widget unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                UIWidget component = base.GetComponent<UIWidget>();
                UILabel uilabel = component as UILabel;
                UISprite uisprite = component as UISprite;
                if (uilabel != null)
                {
                    UIInput uiinput = NGUITools.FindInParents<UIInput>(uilabel.gameObject);
                    if (uiinput != null && uiinput.label == uilabel)
                    {
                        uiinput.defaultText = value;
                    }
                    else
                    {
                        uilabel.text = value;
                    }
                }
                else
                {
                    if (uisprite != null)
                    {
                        uisprite.spriteName = value;
                        // Resizes the sprite to the new sprite's native pixel size.
                        uisprite.MakePixelPerfect();
                    }
                }
            }
        }
    }

    public string key;

    private bool mStarted = false;
}
