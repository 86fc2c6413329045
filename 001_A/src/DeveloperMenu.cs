/*
 * Writes developer readouts into two NGUI labels: a memory figure the caller passes in, and a
 * performance tier taken from the shared game parameters.
 */
using UnityEngine;

public class DeveloperMenu : MonoBehaviour {
	public UILabel memoryUsage;
	public UILabel performanceLabel;

	void Start() {
        transform.localPosition = Vector3.zero;
	}

    public void SetMemoryUsageLabel(int usage) {
        string usageString = usage.ToString();
        // Negative usage shows as off, so -1 gives "Memory Usage: off".
        if (usage < 0) {
            usageString = "off";
        }

        memoryUsage.text = "Memory Usage: " + usageString;
    }

    public void UpdatePerformanceLabel() {
        // Only the Rays_200 light detail reads Low.
        if (GameParameters.instance.lightDetail == Light2D.LightDetailLevel.Rays_200) {
            performanceLabel.text = "Performance: Low";
        }
        else {
            performanceLabel.text = "Performance: High";
        }

    }

}
