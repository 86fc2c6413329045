/*
 * Turns the lens's overrideColour into a Unity Color. Exactly Red, Green or Blue gives the pure
 * colour, and any other value, such as Ghost, gives white.
 */
using UnityEngine;

public class Lens : MonoBehaviour 
{
    #region Public accessors

    public GameLight.LightColour overrideColour;

    [HideInInspector]
    public Color colour
    {
        get
        {
            switch (overrideColour)
            {
                case GameLight.LightColour.Red:
                    {
                        return Color.red;
                    }
                case GameLight.LightColour.Green:
                    {
                        return Color.green;
                    }
                case GameLight.LightColour.Blue:
                    {
                        return Color.blue;
                    }
                default:
                    {
                        return Color.white;
                    }
            }
        }
    }

    #endregion
}
