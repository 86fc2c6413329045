using UnityEngine;

public class GameLight : LevelObject{
	public GameLight.NG colour = GameLight.NG.None;
	public Vector2 snoringOffset = new Vector2(0,0.7f);
	public enum OG{
		Idle,
		Sleep,
	}
	public enum NG{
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
		if(colour == GameLight.NG.Ghost){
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
			if(state==LevelObject.QG.Lose){
				animator.SetTrigger("Lose");
			}else if(state==LevelObject.QG.Win){
				animator.SetTrigger("Win");
			}else if(state==LevelObject.QG.FinishBreak){
				animator.SetTrigger("FinishBreak");
			}
		}
		if(state==default(LevelObject.QG)){
			if(Time.time >= nextIdleBreakTime){
				if(animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.idol_idle")){
					animator.SetTrigger("IdleBreak1");
					nextIdleBreakTime = Time.time + Random.Range(20f, 40f);
				}
			}
		}
		state = LevelObject.QG.NoAction;
	}
	public void O(){
		GetComponent<Light2D>().enabled = true;
		lightParticle.gameObject.SetActive(true);
		snoringParticle.gameObject.SetActive(false);
		animator.SetInteger("State",0);
	}
	public void P(){
		GetComponent<Light2D>().enabled = false;
		lightParticle.gameObject.SetActive(false);
		snoringParticle.gameObject.SetActive(true);
		animator.SetInteger("State",1);
	}
	public override void Activate(){
		if(IsActivated()){
			return;
		}
		O();
	}
	public override void Deactivate(){
		if(!IsActivated()){
			return;
		}
		P();
	}
	public override bool IsActivated(){
		return animator.GetInteger("State") != 1;
	}
	private ParticleSystem lightParticle;
	private ParticleSystem snoringParticle;
	public void UpdateColour(){
		if(lightParticle!=null){
			if(colour==GameLight.NG.None){
				lightParticle.Stop();
			}else{
				lightParticle.Play();
			}
			lightParticle.renderer.sharedMaterial = BuildParameters.instance.getLightCavityMat(colour);
		}
	}
}
