/*
 * Holds inspector-assignable references to a developer menu panel and its menu.
 */
using UnityEngine;

public class DeveloperMenuManager : MonoBehaviour {
    public UIPanel developerMenuPanel;

    public DeveloperMenu developerMenu;
}
