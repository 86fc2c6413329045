/*
 * Animates one end-of-level star: the E coroutine hides the star, glow and particles, waits, then
 * replays the star's tweeners; StarLanded reveals the glow and particles, plays the star's sound
 * and may start the menu's next coroutine.
 */
using System.Collections;
using UnityEngine;

public class EndOfLevelStar : MonoBehaviour
{
    public UISprite star;
    public UISprite glow;
    public static float glowRotationSpeed;
    public GameObject starParticles;
    private int _starIndex;
    private EndOfLevelMenu endOfLevelMenu;

    public EndOfLevelStar()
    {
    }

    public void Start()
    {
        this.endOfLevelMenu = NGUITools.FindInParents<EndOfLevelMenu>(this.gameObject);
    }

    public void Hide()
    {
        this.star.gameObject.SetActive(false);
        this.glow.gameObject.SetActive(false);
        this.starParticles.SetActive(false);
    }

    public System.Collections.IEnumerator Appear(int starIndex, float delay)
    {
        // Kept for StarLanded, which uses it to pick the sound and to decide whether to hand off.
        this._starIndex = starIndex;
        this.Hide();
        yield return new WaitForSeconds(delay);
        this.star.gameObject.SetActive(true);
        UITweener[] tweeners = this.star.gameObject.GetComponents<UITweener>();
        for (int i = 0; i < tweeners.Length; i++)
        {
            UITweener tweener = tweeners[i];
            // Resetting first makes a replayed star start from its initial values.
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    public void StarLanded()
    {
        UnityEngine.GameObject gameObject = null;
        AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.starsUI[this._starIndex]);
        this.starParticles.SetActive(true);
        this.glow.gameObject.SetActive(true);
        LevelManager instance = LevelManager.instance;
        int starsEarned = instance.StarsEarned();
        // Fires only for the index one below StarsEarned's result (a result of 3 triggers on index 2), and
        // only while starsToNextChallengeLevel is under 100.
        if (this._starIndex == starsEarned - 1 && instance.starsToNextChallengeLevel < 100)
        {
            this.endOfLevelMenu.StartCoroutine(this.endOfLevelMenu.PlayStarTrails(starsEarned, instance.newStars));
        }
    }

    private void Update()
    {
        // Scaling by frame time keeps the spin at 12 degrees per second, a full turn every 30
        // seconds.
        Quaternion quaternion = Quaternion.AngleAxis((-12f * Time.deltaTime), Vector3.forward);
        this.glow.transform.localRotation *= quaternion;
    }
}
