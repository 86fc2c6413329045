/*
 * Phases objects between solid and ghost under ghost light. A timer runs from 0 to fadeTime and
 * counts as solid at or below fadePoint; FadeIn objects move toward solid while lit, and FadeOut
 * objects move toward solid while dark. Each frame, Update applies the previous frame's crossing,
 * reads the light, syncs the edge colliders, then moves the timer. Each crossing swaps sprites
 * through a GhostRenderer, toggles colliders, and locks or restores dragging.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(GhostRenderer))]
public class GhostObject : MonoBehaviour 
{
	//-----Variables-----
	//Types of ghost object
	public enum GhostType
	{
		FadeIn = 0,
		FadeOut,
	}
	public GhostType ghostType;
	
	//Collider for the blocker
	public Collider2D[] blockers;
	public Collider2D[] edges;
	
	//Other stuff
	public LightTarget lightDetect;
	public OverlapTrigger overlapTrigger;
	public bool startActive;
	
	//Private
	private bool lastActive;
	private bool lastIlluminated;
	private DraggableScript draggable;
	private GhostRenderer rendering;
	
	public ParticleSystem particle;
	private ParticleSystem partInstance;
	private bool defaultMoveable;
	private bool defaultRotateable;
	

	//-----Run-Time Variables-----
	[HideInInspector]
	public float timer;
		
	//Timer value of the previous frame
	private float lastTimer;
	
	[HideInInspector]
	public float fadePoint;

	//The length of time the object takes to fade to ghost
	private float fadeTime;
	private float ghostTime;
	
	public bool Overlapping
	{
		// Overlap only counts while ghosted, so a solid object's trigger contacts never hold back
		// or reverse its timer.
		get {return (timer > fadePoint && overlapTrigger.Overlapping);}
	}
	
	public bool IsIlluminated
	{
		get {return lastIlluminated;}
	}


	//-----Methods-----
	protected virtual void Awake()
	{
		//Get mouse drag script
		draggable = GetComponent<DraggableScript>();
		rendering = GetComponent<GhostRenderer>();
		
		//Save defaults
		if(draggable != null)
		{
			defaultMoveable = draggable.moveable;
			defaultRotateable = draggable.rotateable;
		}
	}
	
	void Start()
	{
		//Durations
		fadeTime = GameParameters.instance.GhostObjectFadeTime;
		// Worked example: a fade time of 2 and a fade point fraction of 0.5 put the solid/ghost
		// boundary at timer 1.
		fadePoint = fadeTime * GameParameters.instance.GhostObjectFadePoint;
		
		//Instantiate particles
		if(particle == null)
		{
			particle = GameParameters.instance.ghostObjectParticle;
		}
		partInstance = Extensions.SpawnParticleEffect(transform, particle, Vector3.zero);
		
		//Start not active
		timer = (startActive) ? 0f : fadeTime;
		// lastTimer and lastActive start on the opposite side of the target state, so the first
		// UpdateState sees a crossing and runs the full transition. With startActive, timer 0 and
		// lastTimer fadeTime call ChangeToSolid.
		lastTimer = (startActive) ? fadeTime : 0f;
		lastActive = !startActive;
	}
	
	void Update()
	{
		//Don't run once the level has been completed
		if(LevelManager.instance.levelEndedCompletely)
		{
			return;
		}		
		
		// UpdateState runs before UpdateTimer, so it acts on the timer change made in the previous
		// frame.
		UpdateState();
		
		UpdateIllumination();
		
		UpdateBlockers();
		
		UpdateTimer();
		
		PostUpdate();
	}
	
	void UpdateTimer()
	{
		if(Time.timeScale == 0f)
		{
			return;
		}
	
		//Increase or decrease transparency value
		lastTimer = timer;
		switch(ghostType)
		{
		case GhostType.FadeIn:
			UpdateTimerPhasingIn();
			break;
		
		case GhostType.FadeOut:
			UpdateTimerPhasingOut();
			break;
		}
		//Clamp
		timer = Mathf.Clamp(timer, 0f, fadeTime);
	}
	
	void UpdateTimerPhasingIn()
	{
		// Lit and not overlapping drives the timer down toward solid; unlit, or ghosted while
		// overlapping, drives it up toward ghost.
		if(!Overlapping && (lastIlluminated || LightingFilterAgent()))
		{
			//Decrease timer
			timer -= Time.deltaTime;
		}
		else
		{
			//Increase timer
			timer += Time.deltaTime;
		}
	}
	
	void UpdateTimerPhasingOut()
	{
		// While a ghosted object overlaps, the timer is left as it is; otherwise light pushes it
		// toward ghost and darkness toward solid.
		if(!Overlapping)
		{
			if(lastIlluminated || LightingFilterAgent())
			{
				//Increase timer
				timer += Time.deltaTime;
			}
			else
			{
				//Decrease timer
				timer -= Time.deltaTime;
			}
		}
	}
	
	void UpdateState()
	{
		// Fires once the timer has crossed fadePoint; the timer != lastTimer test stops an
		// unchanged timer from counting. Example with fadePoint 1: lastTimer 1.02 and timer 0.99
		// call ChangeToSolid.
		if(timer <= fadePoint && lastTimer >= fadePoint && timer != lastTimer)
		{
			ChangeToSolid();
		}
		else if(timer >= fadePoint && lastTimer <= fadePoint && timer != lastTimer)
		{
			ChangeToGhost();
		}
	}
	
	void ChangeToSolid()
	{
		// lastActive makes each transition run only once, even if the same crossing is seen again.
		if(lastActive)
		{
			return;
		}
		lastActive = true;
		
		PlayParticleEffect(partInstance);
		rendering.SetSolid();
		SetCollision(true);
		SetDryUp();
		AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.ghostObjectActivate);
		
	}
	
	void ChangeToGhost()
	{
		if(!lastActive)
		{
			return;
		}
		lastActive = false;
		
		PlayParticleEffect(partInstance);
		rendering.SetGhost();
		SetCollision(false);
		SetHydrate();
		AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.ghostObjectDeactivate);
	}
	
	void PlayParticleEffect(ParticleSystem PS)
	{
		//Skip effects right after the level has loaded
		if(Time.timeSinceLevelLoad < 1f)
		{
			return;
		}
		
		//Play particles system
		PS.Play();
	}
	
	void SetCollision(bool state)
	{
		//Set collider
		collider2D.enabled = state;
		
		//Set colliders of blockers
		foreach(Collider2D blocker in blockers)
		{
			blocker.enabled = state;
		}
	}
	
	void UpdateBlockers()
	{
		foreach(Collider2D edge in edges)
		{
			bool state = (timer <= fadePoint);
			if(edge.enabled != state)
			{
				edge.enabled = state;
			}
		}
	}
	
	void SetDryUp()
	{
		if(draggable == null)
		{
			return;
		}
		
		//Restore default movement and rotation
		draggable.moveable = defaultMoveable;
		draggable.rotateable = defaultRotateable;
		DragManager.instance.ReleaseObject(draggable);
	}
	
	void SetHydrate()
	{
		if(draggable == null)
		{
			return;
		}
		
		//Can no longer be moved or rotated
		draggable.moveable = false;
		draggable.rotateable = false;
		rigidbody2D.velocity = Vector2.zero;
		DragManager.instance.DeselectObject(draggable);
		DragManager.instance.FocusObject(draggable);
	}
	
	public virtual bool LightingFilterAgent()
	{
		return false;
	}
	
	public void UpdateIllumination()
	{
		// Bit test that is true when the Ghost flag is among the colours reaching lightDetect,
		// whatever other colours are set with it.
		lastIlluminated = ((lightDetect.IlluminatedColour & GameLight.LightColour.Ghost) == GameLight.LightColour.Ghost);
	}
	
	public virtual void PostUpdate(){}
}

/// <summary>
/// Each object kind swaps its own sprites here; GhostObject calls these only on a state transition.
/// </summary>
public abstract class GhostRenderer : MonoBehaviour
{
	public abstract void SetSolid();
	public abstract void SetGhost();
}
