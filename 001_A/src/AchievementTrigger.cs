/*
 * Unlocks an achievement when a touch during play lands inside this object's 2D box collider. A
 * fourMasters object records the selected pack as a bit in the profile and unlocks "the_4_masters"
 * when the mask equals 0x1e. Any other object unlocks a set-dressing achievement named by pack and
 * level.
 */
using UnityEngine;

public class AchievementTrigger : MonoBehaviour {
	
	public bool fourMasters = false;
	
	void Update() {
		#region Touch
		if (UISwitchManager.instance.currentScene != UISwitchManager.Scene.PlayingLevel) return;
		foreach (A.TouchInput.TouchInfo touch in A.TouchInput.GetTouches()) {
			if (!touch.IsValid())
				continue;
			
			if (Camera.main == null) break;
			
			// A cancelled touch ends the check for the whole frame, not just for that touch.
			if (touch.phase == TouchPhase.Canceled) return;
			
			Ray worldRay = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit2D hit = Physics2D.GetRayIntersection(worldRay, 25.0f);
			
			if (GetComponent<BoxCollider2D>().OverlapPoint(hit.point)) {

				int packSelect = PackSelect.GetSelectedPackNumber();
				if (fourMasters && packSelect != -1) {
					ProfileManager.instance.playerProfile.fourMasters |= 1 << (packSelect & 31);
					// 0x1e is bits 1 to 4, so the mask matches only when packs 1, 2, 3 and 4 have
					// all been recorded and no other bit is set; packs 1 and 3 alone give 0x0a.
					if (ProfileManager.instance.playerProfile.fourMasters == 0x1e)
					AchievementManager.Unlock("the_4_masters");
				} else {
					int levelSelect = LevelSelect.GetSelectedLevel();
					AchievementManager.Unlock("setdressing_" + packSelect.ToString() + "_" + levelSelect.ToString());
				}
			}
		}
		#endregion
	}
}
