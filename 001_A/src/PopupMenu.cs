using UnityEngine;


/// <summary>
/// Controls popup menus that are displayed from the middle of the screen.
/// These popups push a scene and occupy the 2D control component that's used by
/// most menus.
/// </summary>
public class PopupMenu : MonoBehaviour
{
	public virtual void Close()
	{
		UIManager.PopMenu(this);
		gameObject.SetActive(false);
	}
}
