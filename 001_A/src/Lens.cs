using UnityEngine;

public class Lens : MonoBehaviour 
{
    #region Public accessors

    public GameLight.NG overrideColour;

    [HideInInspector]
    public Color colour
    {
        get
        {
            switch (overrideColour)
            {
                case GameLight.NG.Red:
                    {
                        return Color.red;
                    }
                case GameLight.NG.Green:
                    {
                        return Color.green;
                    }
                case GameLight.NG.Blue:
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
