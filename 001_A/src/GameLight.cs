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
			lightParticle = GlobalUtils.E(base.transform,GameParameters.instance.lightGhostParticle,Vector3.zero);
		}else{
			lightParticle = GlobalUtils.E(base.transform,GameParameters.instance.lightParticle,Vector3.zero);
		}
		Q();
		snoringParticle = GlobalUtils.E(base.transform,GameParameters.instance.snoring,new Vector3(snoringOffset.x,snoringOffset.y,0));
		snoringParticle.gameObject.SetActive(false);
	}
	void Update(){
		if(we!=null){
			if(wg==LevelObject.QG.Lose){
				we.SetTrigger("Lose");
			}else if(wg==LevelObject.QG.Win){
				we.SetTrigger("Win");
			}else if(wg==LevelObject.QG.FinishBreak){
				we.SetTrigger("FinishBreak");
			}
		}
		if(wg==default(LevelObject.QG)){
			if(Time.time >= nextIdleBreakTime){
				if(we.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.idol_idle")){
					we.SetTrigger("IdleBreak1");
					nextIdleBreakTime = Time.time + Random.Range(20f, 40f);
				}
			}
		}
		wg = LevelObject.QG.NoAction;
	}
	public void O(){
		GetComponent<Light2D>().enabled = true;
		lightParticle.gameObject.SetActive(true);
		snoringParticle.gameObject.SetActive(false);
		we.SetInteger("State",0);
	}
	public void P(){
		GetComponent<Light2D>().enabled = false;
		lightParticle.gameObject.SetActive(false);
		snoringParticle.gameObject.SetActive(true);
		we.SetInteger("State",1);
	}
	public override void G(){
		if(I()){
			return;
		}
		O();
	}
	public override void H(){
		if(!I()){
			return;
		}
		P();
	}
	public override bool I(){
		return we.GetInteger("State") != 1;
	}
	private ParticleSystem lightParticle;
	private ParticleSystem snoringParticle;
	public void Q(){
		if(lightParticle!=null){
			if(colour==GameLight.NG.None){
				lightParticle.Stop();
			}else{
				lightParticle.Play();
			}
			lightParticle.renderer.sharedMaterial = BuildParameters.instance.F(colour);
		}
	}
}
