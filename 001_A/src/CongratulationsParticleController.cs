using UnityEngine;
using System.Collections;

//This script is used to controll the local space particle systems associated with the Congratulations panel as its elements are animated in
public class CongratulationsParticleController : MonoBehaviour 
{
	
	//The particle systems in the scene as seen in the hierarchy from top to bottom
	public ParticleSystem babyFirework;
	public ParticleSystem blueFirework1;
	public ParticleSystem blueFirework2;
	
    void OnEnable()
    {
		StartCoroutine(RocketCoRoutine(babyFirework));
		StartCoroutine(RocketCoRoutine(blueFirework1));
		StartCoroutine(RocketCoRoutine(blueFirework2));
    }
	
	IEnumerator RocketCoRoutine(ParticleSystem _fireworkRocket)
	{
		bool playing = _fireworkRocket.IsAlive(true);
		if(playing == false)
		{
			_fireworkRocket.Play(true);
							
			// wait until just before explosion to play sound				
			yield return new WaitForSeconds(_fireworkRocket.startDelay);			
			AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.fireworkLaunch);										
		}			
		
		//Wait until the firework has exploded
		do
		{						
			yield return new WaitForSeconds(0.1f);
		}while(_fireworkRocket.IsAlive(false));
		
		// play the sound of firework exploding
		AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.fireworkExplode);
		
		//Wait until all of the stars have expired
		do
		{			
			yield return new WaitForSeconds(0.1f);
		}while(_fireworkRocket.IsAlive());
	}
}
