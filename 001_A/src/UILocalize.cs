using System.Runtime.CompilerServices;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Localize"), ExecuteInEditMode, RequireComponent(typeof(UIWidget))]
public class UILocalize : MonoBehaviour
{
    private void OnEnable()
    {
        bool flag = this.mStarted;
        if (flag)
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
        bool flag = string.IsNullOrEmpty(this.key);
        if (flag)
        {
            UILabel component = base.GetComponent<UILabel>();
            bool flag2 = component != null;
            if (flag2)
            {
                this.key = component.text;
            }
        }
        bool flag3 = !string.IsNullOrEmpty(this.key);
        if (flag3)
        {
            this.value = Localization.Get(this.key);
        }
    }

    public string value
    {
        set
        {
            bool flag = !string.IsNullOrEmpty(value);
            if (flag)
            {
                UIWidget component = base.GetComponent<UIWidget>();
                UILabel uilabel = component as UILabel;
                UISprite uisprite = component as UISprite;
                bool flag2 = uilabel != null;
                if (flag2)
                {
                    UIInput uiinput = NGUITools.FindInParents<UIInput>(uilabel.gameObject);
                    bool flag3 = uiinput != null && uiinput.label == uilabel;
                    if (flag3)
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
                    bool flag4 = uisprite != null;
                    if (flag4)
                    {
                        uisprite.spriteName = value;
                        uisprite.MakePixelPerfect();
                    }
                }
            }
        }
    }

    public string key;

    private bool mStarted = false;
}
