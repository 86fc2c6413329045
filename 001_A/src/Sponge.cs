/*
 * Specialises LightTarget into an object that soaks up the colour of light shining on it and emits
 * it through a GameLight and Light2D on its parent. On each light change HandleCombine calls
 * IsInteracting; UpdateReaction records the candidate colour and starts a charge timer. Update
 * commits the colour through StopReaction once SpongeChargeDelay has passed while non-ghost light
 * is still present. Ghost or absorber light on a coloured sponge starts a sustain timer, and if
 * that light is still there when it ends, Discharge clears the colour.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Sponge : LightTarget
{
    /// <summary>
    /// Distinct non-None colours the sponge has emitted. Reaching seven entries unlocks an
    /// achievement.
    /// </summary>
    List<GameLight.LightColour> spectrum = new List<GameLight.LightColour>();
	/// <summary>
	/// Colour the sponge is charging towards, or None when nothing is pending.
	/// </summary>
	GameLight.LightColour possibleColour;
	GameLight machanics;
	Light2D reactionLight;
    SpongeAnimationCallback reaction;

    /// <summary>
    /// Time when the pending charge completes, or -1.
    /// </summary>
    float spectrumTimer = -1;
    /// <summary>
    /// Time when a ghost-triggered discharge happens, or -1.
    /// </summary>
    float deactivationTime = -1;

	protected override void Start()
	{
		base.Start();
		// Assigned after base.Start, so IsSponge holds from here on for HandleCombine.
		type = TargetType.Sponge;
        activationDelay = GameParameters.instance.SpongeChargeDelay;

		machanics = transform.parent.GetComponent<GameLight>();
		reactionLight = transform.parent.GetComponent<Light2D>();
        reaction = GetComponentInChildren<SpongeAnimationCallback>();

        ChangeColour(possibleColour);
        Reaction(possibleColour);
	}

    // Update is called once per frame
    void Update()
    {
		animator.SetBool("isIlluminated", (illuminatedTriggers.Count > 0) && (!hasGhostLight));
		animator.SetBool("isActivated", (machanics.colour != GameLight.LightColour.None));
		animator.SetBool("isLosing", state == LevelObject.ObjectState.Lose);
		animator.SetBool("isWinning", state == LevelObject.ObjectState.Win);

        if (LevelManager.instance.levelEndedCompletely)
        {
            return;
        }

        BallCheck();

        if (spectrumTimer != -1)
        {
            // A charge completes only if non-ghost light is still present once the timer has
            // passed. Otherwise it stays pending.
            if (Time.time - spectrumTimer > 0)
            {
                if (illuminatedTriggers.Count > 0 && !hasGhostLight)
                {
                    StopReaction();
                }
            }
        }
        if (deactivationTime != -1)
        {
            if (Time.time - deactivationTime > 0 && hasGhostLight)
            {
                Discharge();
            }
        }
        if (!hasGhostLight)
        {
            // Any frame without ghost light cancels a scheduled discharge.
            deactivationTime = -1;
        }
    }

    void Reaction(GameLight.LightColour withColour)
    {
		reaction.colour = BuildParameters.instance.getLightCavityMat(withColour).color;
		reaction.UpdateColour();
    }

    void ChangeColour(GameLight.LightColour toColour)
    {
        machanics.colour = toColour;
		machanics.UpdateColour();

		// The light mesh is flagged for rebuild and the pressure pads are re-evaluated, because
		// the emitted colour has changed.
		reactionLight.MeshUpdate = true;
		LevelManager.instance.RecalculatePressurePads();

		if (!this.spectrum.Contains(toColour))
        {
            if(toColour != GameLight.LightColour.None)
                this.spectrum.Add(toColour);
        }

        if (this.spectrum.Count == 7)
            AchievementManager.Unlock("sponge_spectrum");
    }

    void BreatheIn()
    {
        AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.spongeBreathIn);
    }

    void BreatheInShallow()
    {
        animator.SetTrigger("BreathInShallow");
        AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.spongeBreathInShallow);
    }

    void BreatheOut()
    {
        animator.SetTrigger("BreathOut");
        AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.spongeBreathOut);
    }

    void StartReaction()
    {
        deactivationTime = -1;
        spectrumTimer = Time.time + activationDelay;
    }

    void UpdateReaction()
    {
        GameLight.LightColour combined = machanics.colour | illuminatedColour;
        bool hasColour = machanics.colour != GameLight.LightColour.None;
        bool expectingColour = possibleColour != GameLight.LightColour.None;

        if (hasColour && expectingColour)
        {
            // A coloured sponge starts a shallow charge only when its emitted colour equals the
            // pending one, while the new combination adds bits to it and differs from the incoming
            // light.
            if (machanics.colour != combined && machanics.colour != illuminatedColour && machanics.colour == possibleColour)
            {
                StartReaction();
                BreatheInShallow();
            }
        }
        else
        {
            // A fully idle sponge starts a full charge. Outside the coloured case, the reaction
            // always previews the combined colour.
            if (!hasColour && !expectingColour)
            {
                StartReaction();
                BreatheIn();
            }
            Reaction(combined);
        }
        possibleColour = combined;
    }

    void StopReaction()
    {
        // Commits only if the current light still produces the pending colour. Otherwise the
        // emitted colour stays and the pending colour falls back to it.
        if((machanics.colour | illuminatedColour) == possibleColour)
        {
            ChangeColour(possibleColour);
            Reaction(possibleColour);
        }
        spectrumTimer = -1;
        possibleColour = machanics.colour;
    }

    void StartSustain()
    {
        spectrumTimer = -1;
        deactivationTime = Time.time + GameParameters.instance.SpongeDeActivationDelay;
    }

    void StopSustain()
    {
        // Once a discharge is scheduled, further ghost contacts do not push it back.
        if(deactivationTime > 0)
            return;

        StartSustain();
        possibleColour = machanics.colour;
    }

    void Discharge()
    {
        LevelManager level = LevelManager.instance;
        level.ReportSpongeClear();
        deactivationTime = -1;
        possibleColour = GameLight.LightColour.None;
        ChangeColour(possibleColour);
        BreatheOut();
    }

    void BallCheck()
    {
        // The glow is hidden while the sponge emits nothing. While it emits a colour, the glow
        // shows exactly when ghost light is present.
        if (machanics.colour == GameLight.LightColour.None && star_glow.activeSelf)
        {
            star_glow.SetActive(false);
        }
        else if (machanics.colour != GameLight.LightColour.None)
        {
            if (star_glow.activeSelf != hasGhostLight)
            {
                star_glow.SetActive(hasGhostLight);
            }
        }
    }

	/// <summary>
	/// A true result makes HandleCombine restamp litTime. A pending colour with no emitted colour
	/// is dropped with a breath out when the light is gone or turns ghostly.
	/// </summary>
	public bool IsInteracting()
	{
		//1. if our colour has changed, start timer
		//2. if our colour hasn't changed but we illuminated, start timer
		//else, stop timer and save the colour
		if (possibleColour != GameLight.LightColour.None)
		{
			if (machanics.colour == GameLight.LightColour.None)
			{
				if (illuminatedTriggers.Count == 0 || hasGhostLight)
				{
					possibleColour = GameLight.LightColour.None;
					BreatheOut();
				}
			}
		}
		if ((machanics.colour != GameLight.LightColour.None) && hasGhostLight)
		{
			StopSustain();
			return false;
		}
		if ((illuminatedColour != GameLight.LightColour.None) && (!hasGhostLight))
		{
			UpdateReaction();
			return true;
		}
		return false;
	}
}
