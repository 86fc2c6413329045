/*
 * Each frame, the global shader level of detail follows the current quality level, and it is
 * written only when that level changes.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how you can change the shader level of details (and quality)
/// based on the current quality level.
/// </summary>

[AddComponentMenu("NGUI/Examples/Shader Quality")]
[ExecuteInEditMode]
public class ShaderQuality : MonoBehaviour
{
	/// <summary>
	/// Starts at 600, so the global limit is only written once the computed value differs from 600.
	/// </summary>
	int mLevel = 600;

	void Update ()
	{
		// Level of Details is computed by (quality level + 1) * 100, so:
		// Fastest = 100, Fantastic = 600
		int val = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mLevel != val)
		{
			mLevel = val;
			Shader.globalMaximumLOD = mLevel;
		}
	}
}
