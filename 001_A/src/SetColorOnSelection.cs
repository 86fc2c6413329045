/*
 * When a popup list reports a new selection, the widget on the same object takes the colour named
 * by the list's current value. The name is mapped to an index through a static table, and the
 * index is mapped to a Unity colour.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script that changes the color of the attached Widget based on the selection in the popup list.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/Examples/Set Color on Selection")]
public class SetColorOnSelection : MonoBehaviour
{
	UIWidget mWidget;

	/// <summary>
	/// Built on first access and shared by every instance; the keys must match the popup list's
	/// option text exactly, including case.
	/// </summary>
	static Dictionary<string, int> NameClrMap
	{
		get
		{
			if (mNameClrMap == null)
			{
				mNameClrMap = new Dictionary<string, int>(7);
				mNameClrMap.Add("White", 0);
				mNameClrMap.Add("Red", 1);
				mNameClrMap.Add("Green", 2);
				mNameClrMap.Add("Blue", 3);
				mNameClrMap.Add("Yellow", 4);
				mNameClrMap.Add("Cyan", 5);
				mNameClrMap.Add("Magenta", 6);
			}
			return mNameClrMap;
		}
	}
	static Dictionary<string, int> mNameClrMap;

	public void OnSelectionChange ()
	{
		if (UIPopupList.current == null)
			return;

		if (mWidget == null)
			mWidget = GetComponent<UIWidget>();

		var _clrName = UIPopupList.current.value;
		
		int _clrIdx;
		// A null or unknown name skips the switch, so the widget keeps its current colour.
		if (_clrName != null && NameClrMap.TryGetValue(_clrName, out _clrIdx)) {
			switch (_clrIdx) {
				// Index 0 ("White") lands here, since it has no case of its own.
				default: mWidget.color = Color.white; break;
				case 1: mWidget.color = Color.red; break;
				case 2: mWidget.color = Color.green; break;
				case 3: mWidget.color = Color.blue; break;
				case 4: mWidget.color = Color.yellow; break;
				case 5: mWidget.color = Color.cyan; break;
				case 6: mWidget.color = Color.magenta; break;
			}
		}
	}
}
