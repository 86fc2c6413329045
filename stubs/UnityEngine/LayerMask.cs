// Stand-in for Unity's LayerMask, with the fixed layer table of the game's project.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers (0-7) and the game's own layers (8 on).
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"NGUI", "Light", "RenderLights", "LightBlocker", "LightTrigger", "LightBlockerAndTrigger", "NoPlacement"
		};

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// -1 for a name that is not in the table (the lookup is exact, as in Unity)
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(names, layerName);
		}
	}
}
