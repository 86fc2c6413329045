/*
 * Drives a level object that reacts to 2D light. It subscribes to the global Light2D enter and
 * exit events and keeps a list of the lights currently touching it. It ORs their colour flags into
 * one value and compares that value with desiredColour. When they match, HandleCombine stamps
 * litTime and runs the effect for the object's type: counting anti-targets, toggling a switch,
 * waking a mob or playing sounds. When they stop matching, it undoes that effect. Update turns
 * litTime and the inherited state into animator triggers and particle toggles, and tells
 * LevelManager about target and anti-target activation once activationDelay has passed since
 * litTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LightTarget : LevelObject
{
    /// <summary>
    /// Seconds between litTime and the moment CheckIlluminatedTimer turns true. For example, lit at
    /// 10.0 with a delay of 1.5 activates from 11.5. A negative value stops Update from sending the
    /// activation report at all.
    /// </summary>
    public float activationDelay = 0f;
    public Vector2 snoringOffset;
    AudioSource activateSoundSource;
    AudioSource chargeSoundSource;
    AudioSource refreshSource;
    /// <summary>
    /// Rerolled on every Update while an anti-target is in the Lose state, true about one time in
    /// five, and copied to the animator's Thriller flag.
    /// </summary>
    public bool doThriller;

    [HideInInspector] public float activationTime = -1;
    /// <summary>
    /// Time.time when the required colour was first matched, or -1 while it is not matched.
    /// HandleCombine sets and clears it; CheckTimer and CheckIlluminatedTimer read it.
    /// </summary>
    float litTime = -1;

    /// <summary>
    /// Every light that has entered this object and not yet left, paired with its event data.
    /// OnEnter adds, OnExit removes, and RecalculateLight folds the list into one colour.
    /// </summary>
    protected List<KeyValuePair<Light2D, Light2D.LightDataClass>> illuminatedTriggers = new List<KeyValuePair<Light2D, Light2D.LightDataClass>>();

    public enum TargetType
    {
        Target,
        Antitarget,
        Star,
        Switch,
        ChargingMob,
        Angel,
        Walker,
        Sponge,
        GhostObject,
    }
    public TargetType type;

    public enum Outcome
    {
        Normal,
        Lose,
        Win,
    }

    [SerializeField]
	[HideInInspector]
	protected GameLight.LightColour _desiredColour;
	/// <summary>
	/// The setter also swaps the child renderer's shared material for the level light material of
	/// the new colour, but only on targets and stars.
	/// </summary>
	public GameLight.LightColour desiredColour
	{
		get { return _desiredColour; }
		set
		{
            _desiredColour = value;
			if (IsTarget() || IsStar())
			{
				Renderer r = gameObject.GetComponentInChildren<Renderer>();
				if (r != null)
				{
					r.sharedMaterial = BuildParameters.instance.getLevelLightMat(_desiredColour);
				}
			}
		}
	}

    /// <summary>
    /// Time after which an idle anti-target may play IdleBreak1. It is pushed 30 to 40 seconds
    /// ahead each time the break fires.
    /// </summary>
    float illuminatedTimer = 0f;

    protected ParticleSystem target_part;
    protected ParticleSystem antitarget_snoring_particle;
    protected ParticleSystem active_part;
    protected GameObject antitarget_caution;
    protected GameObject star_glow;
    
    /// <summary>
    /// Lit state from the previous Update, compared each frame to spot changes that need a trigger
    /// and a visual update.
    /// </summary>
    bool illuminated = false;
    /// <summary>
    /// Previous frame's CheckIlluminatedTimer result, so the activation report fires only on the
    /// frame the delay first elapses.
    /// </summary>
    bool wasIlluminated = false;
    /// <summary>
    /// True while the combined light holds the Ghost or the Absorber flag. For anti-targets it
    /// drives the snoring particle and the level's deactivated count.
    /// </summary>
    protected bool hasGhostLight = false;
    protected GameLight.LightColour illuminatedColour = GameLight.LightColour.None;
    Switch _switch;
    ChargingMob mob;
    Sponge sponge;
    FollowingMob mob2;

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
        // These events fire for every lit object in the level, so both handlers drop events whose
        // objectInLight is another object. OnDestroy removes the subscriptions again.
        Light2D.AddEvent(eventStayExit.onEnter, IlluminateDown);
        Light2D.AddEvent(eventStayExit.OnExit, IlluminateUp);

        illuminatedTimer = Time.time + UnityEngine.Random.Range(30.0f, 40.0f);

        if (IsStar())
        {
            star_glow = Extensions.SpawnParticleEffect(transform, GameParameters.instance.starIlluminated, Vector3.zero).gameObject;
            star_glow.SetActive(false);
        }

        if (IsTarget())
        {
            if (desiredColour == GameLight.LightColour.Ghost)
            {
                target_part = Extensions.SpawnParticleEffect(transform, GameParameters.instance.lightGhostParticle, Vector3.zero);
            }
            else
            {
                target_part = Extensions.SpawnParticleEffect(transform, GameParameters.instance.lightParticle, Vector3.zero);
            }
            
            // The cavity material tints the spawned particle with the colour this target wants.
            target_part.renderer.sharedMaterial = BuildParameters.instance.getLightCavityMat(_desiredColour);
            target_part.gameObject.SetActive(false);
        }

        if (IsAntiTarget() || IsStar())
        {
            // The first child named caution is kept. Any child named flash replaces the star glow
            // spawned above, so a star with a flash child uses that child instead.
            for(int i=0; i<transform.childCount; i++)
            {
                GameObject _gameObject = transform.GetChild(i).gameObject;
                if (antitarget_caution == null)
                {
                    if (_gameObject.name == "caution")
                    {
                        antitarget_caution = _gameObject;
                        antitarget_caution.SetActive(false);
                    }
                }
                if (_gameObject.name == "flash")
                {
                    star_glow = _gameObject;
                    star_glow.SetActive(false);
                }
            }
            // Snoring is placed at snoringOffset in the local XY plane.
            antitarget_snoring_particle = Extensions.SpawnParticleEffect(transform, GameParameters.instance.snoring, new Vector3(snoringOffset.x, snoringOffset.y, 0.0f));
        }

        if (IsSwitch())
        {
            // create particle, turn off, get switch
            // turn on / off particle whenever switch called
            active_part = Extensions.SpawnParticleEffect(transform, GameParameters.instance.switchActive, new Vector3(0, 0, 0.1f));
            active_part.gameObject.SetActive(false);

            _switch = GetComponent<Switch>();
        }

        if (IsChargingMob())
        {
            mob = GetComponent<ChargingMob>();
        }

        if (IsSponge())
        {
            sponge = GetComponent<Sponge>();
            for(int i=0; i<transform.childCount; i++)
            {
                GameObject _gameObject = transform.GetChild(i).gameObject;
                if(_gameObject.name == "flash")
                {
                    star_glow = _gameObject;
                    star_glow.SetActive(false);
                }
            }
        }

        if (IsAngelMob() || IsWalkerMob())
        {
            mob2 = GetComponent<FollowingMob>();
        }

		// Self-assignment runs the setter, so the serialized colour gets its material applied at
		// start.
		desiredColour = desiredColour;
	}

    void OnDestroy()
    {
        Light2D.removeEvent(eventStayExit.onEnter, IlluminateDown);
        Light2D.removeEvent(eventStayExit.OnExit, IlluminateUp);
    }

    public GameLight.LightColour IlluminatedColour { get { return illuminatedColour; } }

	// Update is called once per frame
	void Update ()
    {
        // True as soon as the colour matches, without waiting for activationDelay.
        bool nowIlluminated = CheckTimer();
        Outcome outcome = Outcome.Normal;

        if (animator != null)
        {
            // During a layer-0 transition the whole frame is skipped, including the status update
            // and the state reset below. A pending Win or Lose is therefore retried on the next
            // frame.
            if (animator.IsInTransition(0))
                return;

            if (state == LevelObject.ObjectState.Lose && !IsStar())
            {
                //Antitarget Thriller animation
                if (IsAntiTarget())
                {
                    doThriller = UnityEngine.Random.Range(0.0f, 1.0f) < 0.2f;

                    animator.SetBool("Thriller", doThriller);
                    if (nowIlluminated)
                    {
                        // An anti-target reports the Lose outcome only while it is lit and its
                        // animator is in the charging state.
                        if (GetCurrentState() == "ILLUMINATED")
                        {
                            animator.SetTrigger("Lose");
                            outcome = Outcome.Lose;
                        }
                    }
                }
                else
                {
                    animator.SetTrigger("Lose");
                }
            }
            else if (state == LevelObject.ObjectState.Win && !IsAntiTarget() && !IsStar())
            {
                animator.SetTrigger("Win");
                outcome = Outcome.Win;
            }
            else if (state == LevelObject.ObjectState.FinishBreak && !IsStar())
            {
                animator.SetTrigger("FinishBreak");
                // FinishBreak forces the lit state to false, which hides the lit visuals through
                // UpdateTargetStatus when that is a change.
                nowIlluminated = false;
            }
            else if (state == LevelObject.ObjectState.FinalWin && IsAntiTarget())
            {
                animator.SetTrigger("FinalWin");
                outcome = Outcome.Win;
            }
            else if (illuminated != nowIlluminated)
            {
                animator.SetTrigger(nowIlluminated ? "Illuminate" : "Deactivate");
            }
            else if (IsAntiTarget())
            {
                //forced random check
                if (Time.time >= illuminatedTimer)
                {
                    // IdleBreak1 fires only from the inactive state. If the object is elsewhere,
                    // the check repeats every frame until it gets there.
                    if (animator.GetCurrentAnimatorStateInfo(0).nameHash == InactiveStateHash())
                    {
                        animator.SetTrigger("IdleBreak1");
                        illuminatedTimer = Time.time + UnityEngine.Random.Range(30.0f, 40.0f);
                    }
                }
            }

            if (IsAntiTarget())
            {
                animator.SetBool("hasGhostLight", hasGhostLight);
                if (hasGhostLight)
                {
                    if (antitarget_snoring_particle.isPlaying)
                    {
                        antitarget_snoring_particle.Stop();
                    }
                }
                else
                {
                    if (antitarget_snoring_particle.isStopped)
                    {
                        antitarget_snoring_particle.Play();
                    }
                }
            }
        }

        // if our state was updated due to a win/loss,
        // or if our illumination state changed, notify
        if ((outcome != Outcome.Normal) || (illuminated != nowIlluminated))
        {
            // The notify step runs only on a win or loss, or when the lit state flips, so visuals
            // are not reset every frame.
            UpdateTargetStatus(nowIlluminated, outcome);
        }

		illuminated = nowIlluminated;
		// Each state is acted on once and then cleared to NoAction.
		state = LevelObject.ObjectState.NoAction;

		// We don't change things straight away, only after a delay - so we keep track of it here
		if (activationDelay >= 0)
		{
			// Fires once, on the first frame at or after litTime plus activationDelay. For
			// example, lit at 10.0 with a delay of 1.5, the report goes out on the first frame at
			// or after 11.5.
			if (CheckIlluminatedTimer() && !wasIlluminated)
			{
				if (IsTarget())
				{
					LevelManager.instance.LightingTargetActivated(this);
				}
				else if (IsAntiTarget())
				{
					LevelManager.instance.AntiTargetActivated(this);
				}
			}
		}
        wasIlluminated = CheckIlluminatedTimer();

        if(IsAntiTarget())
        {
            // Checked on every frame while the thriller loop state is playing.
            if(animator.GetCurrentAnimatorStateInfo(0).nameHash == ThrillerStateHash())
            {
                AchievementManager.Unlock("thriller");
            }
        }
	}

	/// <summary>
	/// Shows or hides each optional visual to match the lit state. Caution shows only while lit and
	/// snoring only while unlit, and both need a Normal outcome, so a win or loss hides both.
	/// </summary>
	void UpdateTargetStatus(bool lit, Outcome outcome)
	{
        if (target_part != null)
        {
            target_part.gameObject.SetActive(lit);
        }

        if (antitarget_snoring_particle != null)
        {
            antitarget_snoring_particle.gameObject.SetActive(!lit && outcome == Outcome.Normal);
        }

        if (antitarget_caution != null)
        {
            antitarget_caution.SetActive(lit && outcome == Outcome.Normal);
        }

        if (star_glow != null)
        {
            star_glow.SetActive(lit);
        }

        if (active_part != null)
        {
            active_part.gameObject.SetActive(lit);
        }
	}

    public bool IsStar() { return type == LightTarget.TargetType.Star; }
    public bool IsTarget() { return type == LightTarget.TargetType.Target; }
    public bool IsAntiTarget() { return type == LightTarget.TargetType.Antitarget; }
    public bool IsSwitch() { return type == LightTarget.TargetType.Switch; }
    public bool IsChargingMob() { return type == LightTarget.TargetType.ChargingMob; }
    public bool IsSponge() { return type == LightTarget.TargetType.Sponge; }
    public bool IsAngelMob() { return type == LightTarget.TargetType.Angel; }
    public bool IsWalkerMob() { return type == LightTarget.TargetType.Walker; }
    public bool SkipsLevelLose() { return IsStar(); }
    /// <summary>
    /// Reapplies the visuals for the last known lit state with a Normal outcome, which brings
    /// caution or snoring back after a win or loss.
    /// </summary>
    public void ResetLevelLanding() { UpdateTargetStatus(illuminated, Outcome.Normal); }

    /// <summary>
    /// Full-path layer-0 hash of this type's inactive state. Types without one listed return 0.
    /// </summary>
    public int InactiveStateHash()
    {
        switch (type)
        {
            case LightTarget.TargetType.Target:
                return Animator.StringToHash("Base Layer.target_inactive");
            case LightTarget.TargetType.Antitarget:
                return Animator.StringToHash("Base Layer.antitarget_inactive");
            case LightTarget.TargetType.Star:
                return Animator.StringToHash("Base Layer.star_inactive");
            default:
                return 0;
        }
    }

    public int IlluminatedStateHash()
    {
        switch (type)
        {
            case LightTarget.TargetType.Antitarget:
                return Animator.StringToHash("Base Layer.antitarget_charging");
            case LightTarget.TargetType.Star:
                return Animator.StringToHash("Base Layer.star_active");
            default:
                return 0;
        }
    }

    public int ThrillerStateHash()
    {
        if (type == LightTarget.TargetType.Antitarget)
            return Animator.StringToHash("Base Layer.antitarget_active_thiller_loop");
        return 0;
    }

    /// <summary>
    /// Maps the current layer-0 state to INACTIVE or ILLUMINATED. Any other state yields ERROR.
    /// </summary>
    public string GetCurrentState()
    {
        int nameHash = animator.GetCurrentAnimatorStateInfo(0).nameHash;

        if (nameHash == InactiveStateHash())
            return "INACTIVE";
        else if (nameHash == IlluminatedStateHash())
            return "ILLUMINATED";
        return "ERROR";
    }

    /// <summary>
    /// Same mapping as GetCurrentState, applied to the state being transitioned into.
    /// </summary>
    public string GetNextState()
    {
        int nameHash = animator.GetNextAnimatorStateInfo(0).nameHash;

        if (nameHash == InactiveStateHash())
            return "INACTIVE";
        else if (nameHash == IlluminatedStateHash())
            return "ILLUMINATED";
        return "ERROR";
    }

    public bool CheckTimer()
    {
        return litTime != -1;
    }

    /// <summary>
    /// True only once the colour has matched for at least activationDelay seconds. It stays false
    /// while litTime is -1.
    /// </summary>
    bool CheckIlluminatedTimer()
    {
        if (litTime != -1)
        {
            return (Time.time >= litTime + activationDelay);            
        }
        return false;
    }

    protected virtual GameLight.LightColour OnEnter(Light2D source, Light2D.LightDataClass eventData)
    {
		// Lights tagged MistLight are never recorded, so they add no colour, but the recalculation
		// still runs.
		if (source.gameObject.tag != "MistLight")
		{
			illuminatedTriggers.Add(new KeyValuePair<Light2D, Light2D.LightDataClass>(source, eventData));
		}
        return RecalculateLight();
    }

    protected virtual GameLight.LightColour OnExit(Light2D source, Light2D.LightDataClass eventData)
    {
        // An exit that matches no stored pair leaves the list unchanged before the recalculation.
        illuminatedTriggers.Remove(new KeyValuePair<Light2D, Light2D.LightDataClass>(source, eventData));
        return RecalculateLight();
    }

    /// <summary>
    /// ORs the colour flags of every recorded light, so lights of different colours overlapping
    /// here give the union of their bits. Entries whose source was destroyed, or that have no
    /// projecting light, are skipped.
    /// </summary>
    protected GameLight.LightColour RecalculateLight()
    {
        int combo = 0;

        foreach (KeyValuePair<Light2D, Light2D.LightDataClass> kvp in illuminatedTriggers)
        {
            if (kvp.Key == null)
                continue;

            if (kvp.Value.colourProjectingLight == null)
                continue;

            GameLight.LightColour colour = GameLight.LightColour.None;
            // A GameLight on the projecting object wins over the source's own GameLight. A Lens on
            // the projecting object overrides both.
            Lens lens = kvp.Value.colourProjectingLight.GetComponent<Lens>();
            GameLight light = kvp.Value.colourProjectingLight.GetComponent<GameLight>();
            if (light == null)
                light = kvp.Key.GetComponent<GameLight>();

            if (light != null)
                colour = light.colour;

            if (lens != null)
                colour = lens.overrideColour;

			combo |= (int)colour;
        }

        return (GameLight.LightColour)combo;
    }


    void IlluminateDown(Light2D source, Light2D.LightDataClass eventData)
    {
        if ((eventData.objectInLight != this.gameObject) || Globals.isShuttingDown)
        {
            return;
        }
        // The tutorial is notified before the colour is recomputed.
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.ObjectLit);
        illuminatedColour = OnEnter(source, eventData);
        HandleCombine(1);
    }

    void IlluminateUp(Light2D source, Light2D.LightDataClass eventData)
    {
        if ((eventData.objectInLight != this.gameObject) || Globals.isShuttingDown)
        {
            return;
        }
        illuminatedColour = OnExit(source, eventData);
        TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.ObjectUnlit);
        HandleCombine(-1);
    }

    /// <summary>
    /// Reacts to a new combined colour. It updates the ghost state, decides whether the colour
    /// satisfies desiredColour, then starts or ends the lit period with the per-type effect. sender
    /// is 1 for arriving light and -1 for leaving light; only the sponge branch reads it.
    /// </summary>
    void HandleCombine(int sender)
    {
        if (Globals.isShuttingDown)
            return;
        LevelManager level = LevelManager.instance;
        // Both flags are read before litTime can change, so the undo branch below works from the
        // previous lit state.
        bool timer = CheckIlluminatedTimer();
        bool isSet = CheckTimer();
        bool wasInactive = hasGhostLight;

        hasGhostLight = ((illuminatedColour & GameLight.LightColour.Ghost) == GameLight.LightColour.Ghost) || 
                        ((illuminatedColour & GameLight.LightColour.Absorber) == GameLight.LightColour.Absorber);
        if((desiredColour == GameLight.LightColour.Ghost) &&
            ((illuminatedColour & GameLight.LightColour.Ghost) == GameLight.LightColour.Ghost))
        {
            //can't mix light but ghost still counts
            illuminatedColour = GameLight.LightColour.Ghost;
        }
        // Any accepts any non-empty combination whose value is not above White. Every other
        // desired colour must equal the combination exactly, so one extra overlapping light breaks
        // the match.
        if ((desiredColour == GameLight.LightColour.Any && illuminatedColour != GameLight.LightColour.None && illuminatedColour <= GameLight.LightColour.White) ||
            illuminatedColour == desiredColour)
        {
			// Effects run only on the change into the lit state. Further matches while already lit
			// do nothing.
			if (!isSet)
            {
                litTime = Time.time;

                if (IsStar())
                {
                    level.LightTargetLit(this);
                }
                else if (IsSwitch())
                {
                    _switch.SetState(true);
                }
                else if (IsAntiTarget())
                {
                    level.antiTargetsLit++;
                    activateSoundSource = AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.antiActivateAlert);
                    chargeSoundSource = AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.antiChargeUp);
                    TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.AntiTargetLit);
                }
                else if (IsTarget())
                {
                    refreshSource = AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.targetActivate);
                    TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.TargetLit);
                }
                else if(IsChargingMob())
                {
                    mob.GetWokenUp();
                    level.AddChargingMob(mob);
                }
                else if(IsAngelMob())
                {
                    mob2.Activate();
                }
                else if(IsWalkerMob())
                {
                    mob2.Deactivate();
                    level.AddFollowingMob(mob2);
                }
            }
        }
        else
        {
            // Targets and anti-targets are activated once the delay has passed, the rest as soon as they are lit.
            if ((IsTarget() || IsAntiTarget()) ? timer : isSet)
            {
                if (IsStar())
                {
                    level.LightTargetUnlit(this);
                }
                else if (IsSwitch())
                {
                    _switch.SetState(false);
                }
                else if (IsTarget())
                {
                    level.LightingTargetDeactivated(this);
                    AudioManager.instance.RemoveAudioSource(refreshSource);
                    AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.targetDeactivate);
                }
                else if (IsAntiTarget())
                {
                    level.AntiTargetDeactivated(this);
                }
                else if(IsChargingMob())
                {
                    mob.Ungetwokenup();
                    level.RemoveChargingMob(mob);
                }
                else if(IsAngelMob())
                {
                    mob2.Deactivate();
                }
                else if(IsWalkerMob())
                {
                    mob2.Activate();
                    level.RemoveFollowingMob(mob2);
                }
            }
            // Runs on every non-matching recalculation, even when nothing was lit before.
            AudioManager.instance.RemoveAudioSource(activateSoundSource);
            if (!IsAntiTarget())
            {
                AudioManager.instance.RemoveAudioSource(chargeSoundSource);
            }
            else
            {
                // An anti-target's charge sound is handed to a fader instead of being cut. The
                // reference is then dropped so a later call cannot remove it.
                AudioClipFade fader = gameObject.AddComponent<AudioClipFade>();
                fader.clipSound = chargeSoundSource;
                fader.clipFade = true;
                chargeSoundSource = null;
            }
            litTime = -1;
        }
        // The level's deactivated count moves only when hasGhostLight changes: up when ghost or
        // absorber light arrives, down when it leaves.
        if (IsAntiTarget() && hasGhostLight && !wasInactive)
        {
            LevelManager.instance.antiTargetsDeactivated++;
        }
        if(IsAntiTarget() && wasInactive && !hasGhostLight)
        {
            LevelManager.instance.antiTargetsDeactivated--;
        }
        // For sponges litTime follows the sponge instead. It is restamped while IsInteracting
        // reports true, and cleared only when light leaves.
        if (IsSponge())
        {
            if(sponge != null)
            {
                if(sponge.IsInteracting())
                {
                    litTime = Time.time;
                }
                else if(sender < 0)
                {
                    litTime = -1;
                }
            }
        }
    }

	public void CheckLighting()	// Forced recalculation and recombination of light
	{
		illuminatedColour = RecalculateLight();
	    // Treated as arriving light, so the sponge branch never clears litTime here.
	    HandleCombine(1);
	}
}
