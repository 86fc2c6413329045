/*
 * Runs a light character's visuals: a light or ghost particle and a snoring particle are spawned
 * at Start, and TurnOn and TurnOff switch the Light2D component, swap which particle shows, and
 * set the animator's State parameter. IsActivated reads that parameter back, so the animator holds
 * the on or off state. Each Update turns any pending state into an animator trigger and then sets
 * it to NoAction, so each state fires its trigger once. An idle-break animation plays every 20 to
 * 40 seconds.
 */
using UnityEngine;

public class GameLight : LevelObject{
	public GameLight.LightColour colour = GameLight.LightColour.None;
	public Vector2 snoringOffset = new Vector2(0,0.7f);
	public enum LightState{
		Idle,
		Sleep,
	}
	public enum LightColour{
		None,
		Red,
		Green,
		Yellow,
		Blue,
		Purple,
		Cyan,
		White,
		Any,
		Absorber = 16,
		Ghost = 32,
	}
	private float nextIdleBreakTime;
	protected override void Start(){
		base.Start();
		nextIdleBreakTime = Time.time + Random.Range(20f, 40f);
		if(colour == GameLight.LightColour.Ghost){
			lightParticle = Extensions.SpawnParticleEffect(base.transform,GameParameters.instance.lightGhostParticle,Vector3.zero);
		}else{
			lightParticle = Extensions.SpawnParticleEffect(base.transform,GameParameters.instance.lightParticle,Vector3.zero);
		}
		UpdateColour();
		snoringParticle = Extensions.SpawnParticleEffect(base.transform,GameParameters.instance.snoring,new Vector3(snoringOffset.x,snoringOffset.y,0));
		snoringParticle.gameObject.SetActive(false);
	}
	void Update(){
		if(animator!=null){
			if(state==LevelObject.ObjectState.Lose){
				animator.SetTrigger("Lose");
			}else if(state==LevelObject.ObjectState.Win){
				animator.SetTrigger("Win");
			}else if(state==LevelObject.ObjectState.FinishBreak){
				animator.SetTrigger("FinishBreak");
			}
		}
		// The break timer is rolled again only after the trigger fires, so if the base idle state
		// is not current, the check repeats every frame until it is.
		if(state==default(LevelObject.ObjectState)){
			if(Time.time >= nextIdleBreakTime){
				if(animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.idol_idle")){
					animator.SetTrigger("IdleBreak1");
					nextIdleBreakTime = Time.time + Random.Range(20f, 40f);
				}
			}
		}
		state = LevelObject.ObjectState.NoAction;
	}
	public void TurnOn(){
		GetComponent<Light2D>().enabled = true;
		lightParticle.gameObject.SetActive(true);
		snoringParticle.gameObject.SetActive(false);
		animator.SetInteger("State",0);
	}
	public void TurnOff(){
		GetComponent<Light2D>().enabled = false;
		lightParticle.gameObject.SetActive(false);
		snoringParticle.gameObject.SetActive(true);
		animator.SetInteger("State",1);
	}
	public override void Activate(){
		if(IsActivated()){
			return;
		}
		TurnOn();
	}
	public override void Deactivate(){
		if(!IsActivated()){
			return;
		}
		TurnOff();
	}
	public override bool IsActivated(){
		// Any State value other than 1 counts as on, including the default 0.
		return animator.GetInteger("State") != 1;
	}
	private ParticleSystem lightParticle;
	private ParticleSystem snoringParticle;
	/// <summary>
	/// The None colour stops the particle, and the material always follows the colour through
	/// BuildParameters.
	/// </summary>
	public void UpdateColour(){
		if(lightParticle!=null){
			if(colour==GameLight.LightColour.None){
				lightParticle.Stop();
			}else{
				lightParticle.Play();
			}
			lightParticle.renderer.sharedMaterial = BuildParameters.instance.getLightCavityMat(colour);
		}
	}
}
