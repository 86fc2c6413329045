/*
 * Keeps one pair of looping audio sources, for menu and game music, per visual theme and blends
 * them each frame using unscaled real time. Update moves fadeValue toward the menu or game side.
 * UpdateVolumes combines that value with each set's own fadeModifier to set the source volumes.
 * RemoveUnusedSets drops silent sets of other themes during gameplay. A theme's music sounds only
 * after AddCurrentThemeMusic is called for it; the new set starts silent and fades in while the
 * previous theme's set fades out.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class MusicController : MonoBehaviour
{
    public enum MusicState
    {
        MUSIC_MENU,
        MUSIC_GAME,
        MUSIC_ENDOFLEVEL,
    }

    #region fields

    private float fadeValue = 1.0f;
    /// <summary>
    /// deltaFade is deltaTime divided by this, so a full crossfade takes about 1.57 seconds.
    /// </summary>
    private float fadeSpeed = 1.570795f;
    private float lastRealtime = 0.0f;
    private bool paused = false;
    private List<ThemeAudio> musicSets = new List<ThemeAudio>();

    #endregion fields

    private static MusicController s_instance = null;
    public static MusicController instance
    {
        get
        {
            if (s_instance == null)
                s_instance = A.GameManager.Get<MusicController>();
            return s_instance;
        }
    }

    public MusicState musicState;
    public AudioSource endOfLevelMusic;

    #region public

    public void AddCurrentThemeMusic()
    {
        if (FindThemeIndex(ThemeSelect.GetTheme()) == -1)
        {
            musicSets.Add(CreateMusicSet());
        }
    }

    /// <summary>
    /// Pauses at once; ResumeMusic only clears the flag, and the sources restart on the next Update
    /// through UpdateVolumes if music is enabled.
    /// </summary>
    public void PauseMusic()
    {
        paused = true;

        foreach (ThemeAudio element in musicSets)
        {
            element.menuSource.Pause();
            element.gameSource.Pause();
        }
    }

    public void ResumeMusic()
    {
        paused = false;
    }

    #endregion public

    #region private

    private void Update()
    {
        // Real time keeps fades running while Time.timeScale is zero; the zero check makes the
        // first frame's delta zero.
        if (lastRealtime == 0.0f)
            lastRealtime = Time.realtimeSinceStartup;

        float deltaTime = Time.realtimeSinceStartup - lastRealtime;
        lastRealtime = Time.realtimeSinceStartup;

        if (endOfLevelMusic != null && musicState != MusicController.MusicState.MUSIC_ENDOFLEVEL)
        {
            // Capping the step at 0.1 s limits a long frame's drop to about 0.157. This fade runs
            // before the enabled check, so it also happens when music is off.
            endOfLevelMusic.volume -= fadeSpeed * Mathf.Min(0.1f, deltaTime);
            if (endOfLevelMusic.volume <= 0.0f)
                AudioManager.instance.RemoveAudioSource(endOfLevelMusic);
        }

        // While music is disabled, all volumes and play states stay as they were last set.
        if (!IsMusicEnabled())
            return;

        float deltaFade = (1.0f / fadeSpeed) * deltaTime;
        // Example: at 60 fps deltaFade is about 0.0167 / 1.5708 ≈ 0.0106; it is added to fadeValue
        // in menu state and subtracted otherwise.
        float tmp = musicState == MusicController.MusicState.MUSIC_MENU ? 1.0f : -1.0f;
        tmp *= deltaFade;

        fadeValue = Mathf.Clamp(fadeValue + tmp, 0.0f, 1.0f);

        UpdateVolumes(deltaFade);

        RemoveUnusedSets();
    }

    private void UpdateVolumes(float fadeDelta)
    {
        float menuLevel = AudioManager.instance.musicVolume * fadeValue;
        // In MUSIC_ENDOFLEVEL the game level follows the falling fadeValue, so game music fades
        // out instead of in.
        float gameLevel = AudioManager.instance.musicVolume * (musicState == MusicController.MusicState.MUSIC_ENDOFLEVEL ? fadeValue : (1.0f - fadeValue));

        for (int i = 0; i < musicSets.Count; i++)
        {
            // The current theme's modifier climbs toward 1 and every other theme's falls toward 0
            // at the same rate, which produces the crossfade between themes.
            musicSets[i].fadeModifier = Mathf.Clamp(musicSets[i].fadeModifier + (musicSets[i].theme == ThemeSelect.GetTheme() ? fadeDelta : -fadeDelta), 0.0f, 1.0f);

            musicSets[i].menuSource.volume = menuLevel * musicSets[i].menuVolume * musicSets[i].fadeModifier;
            if (musicSets[i].menuSource.volume == 0.0f || paused)
                musicSets[i].menuSource.Pause();
            else if (musicSets[i].menuSource.volume > 0.0f)
            {
                if (!musicSets[i].menuSource.isPlaying)
                    musicSets[i].menuSource.Play();
            }

            // In menu state a game source is updated only while it is still audible; once it
            // reaches zero it stays paused there until the state changes.
            if (musicState != MusicController.MusicState.MUSIC_MENU || musicSets[i].gameSource.volume > 0.0f)
                musicSets[i].gameSource.volume = gameLevel * musicSets[i].gameVolume * musicSets[i].fadeModifier;
            if (musicSets[i].gameSource.volume == 0.0f || paused)
                musicSets[i].gameSource.Pause();
            else if (musicSets[i].gameSource.volume > 0.0f)
            {
                if (!musicSets[i].gameSource.isPlaying)
                    musicSets[i].gameSource.Play();
            }
        }
    }

    private bool IsMusicEnabled()
    {
        if (AudioManager.instance.musicVolume <= 0.5f)
            return false;

        return true;
    }

    private ThemeAudio CreateMusicSet()
    {
        ThemeSelect.ThemeId id = ThemeSelect.GetTheme();
        ThemeAudio set = new ThemeAudio();
        set.theme = id;

        set.menuSource = AudioManager.instance.playMusicOneShot(gameObject, ThemeSelect.GetThemeSet().musicSet.menuMusic, ref set.menuVolume);
        // Both sources and fadeModifier start at zero, so a newly added theme fades in rather than
        // starting at full volume.
        set.menuSource.volume = 0.0f; //startwithoutsound?
        set.gameSource = AudioManager.instance.playMusicOneShot(gameObject, ThemeSelect.GetThemeSet().musicSet.gameMusic, ref set.gameVolume);
        set.gameSource.volume = 0.0f; //startwithoutsound?

        set.fadeModifier = 0.0f;

        return set;
    }

    private void RemoveUnusedSets()
    {
        if (musicState != MusicController.MusicState.MUSIC_GAME || musicSets.Count == 1)
            return;

        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = musicSets.Count - 1; i >= 0; i--)
        {
            if (musicSets[i].theme != ThemeSelect.GetTheme() && musicSets[i].menuSource.volume == 0.0f && musicSets[i].gameSource.volume == 0.0f)
            {
                Destroy(musicSets[i].menuSource);
                Destroy(musicSets[i].gameSource);
                musicSets.RemoveAt(i);
            }
        }
    }

    private int FindThemeIndex(ThemeSelect.ThemeId theme)
    {
        for (int i = 0; i < musicSets.Count; ++i)
            if (musicSets[i].theme == theme)
                return i;

        return -1;
    }

    #endregion private
}
