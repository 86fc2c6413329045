using UnityEngine;

public class EndOfLevelBar : MonoBehaviour
{
	public UnityEngine.Color initialColour = Color.blue;
	public UnityEngine.Color finalColour = Color.green;
	
	public Animator babyAnimator = null;
	public Animator pharaohAnimator = null;
	Animator animator = null;
	
	public GameObject background;
	GameObject star = null;
	bool createStar = false;
	
	AudioSource sound0 = null;
	AudioSource sound1 = null;
	AudioSource sound2 = null;
	
    bool victoryPlayed = false;

    int nameHash_UIStart = Animator.StringToHash("Base Layer.target_active");
	float timeStart = -1.0f;
	
    void OnEnable()
    {
		if(star == null)
		{
			star = Extensions.SpawnParticleEffect(transform.parent.FindChild("BabyHolder"), GameParameters.instance.endOfLevelBarStar, Vector3.zero).gameObject;
			star.layer = LayerMask.NameToLayer("NGUI");
			star.transform.localScale = Vector3.one;
			star.particleSystem.loop = true;
			star.SetActive(false);
		}
		
        victoryPlayed = false;
		createStar = true;
        timeStart = Time.time;
				
		//Disable the sliding characters
		babyAnimator.gameObject.SetActive(false);
	    pharaohAnimator.gameObject.SetActive(false);
	
	    //Set the active character
	    bool pharaohActive = BuildParameters.instance.IsPlayingChallengeLevel();
	    animator = (pharaohActive) ? pharaohAnimator : babyAnimator;
    }

    void Update()
    {
        //Keep resetting the start time while no level is being played
        if (UISwitchManager.instance.currentScene != UISwitchManager.Scene.PlayingLevel)
        {
            timeStart = Time.time;
			return;
        }
		
		//Start time is negative when the level is not running
		//Time until the end of level bar starts progressing
		//If the level has not started disable, the progress bar
        if (LevelManager.instance.findEndOfLevelSuccessTime() < 0)
        {
            if(renderer.enabled)
			{
				TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.ProgressBarHidden);
			}
			renderer.enabled = false;
            background.SetActive(false);
            animator.gameObject.SetActive(false);
			star.SetActive(false);
            if (sound0 != null || sound1 != null)
            {
                AudioManager.instance.RemoveAudioSource(sound0);
                sound0 = null;
                AudioManager.instance.RemoveAudioSource(sound1);
                sound1 = null;
             	AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.endOfLevelCut);
            }
        }
        else 
		{	
			
			if(LevelManager.instance.levelEndedCompletely)
			{
				// success	              
				if(!LevelManager.instance.mainGoalsLeft())
				{
                    renderer.material.SetFloat("_Cutoff", 0.0f);
                    renderer.material.SetColor("_Color", finalColour);
                    renderer.enabled = true;
                    background.SetActive(true);
                    animator.gameObject.SetActive(true);					
					star.SetActive(createStar);
				
					// play and release sounds
					if(sound0 != null)
					{
						AudioManager.instance.RemoveAudioSource( sound0);
						sound0 = null;
					}
					if(sound1 != null)
					{
						AudioManager.instance.RemoveAudioSource( sound1);
						sound1 = null;
					}
					// play success sound
					if(sound2 == null && victoryPlayed == false) {
						sound2 = AudioManager.instance.PlayOneShot(null, ThemeSelect.GetThemeSet().sfxSet.endOfLevelVictory);					
						victoryPlayed = true;
					}
					
					if(victoryPlayed == true)
						MusicController.instance.musicState = MusicController.MusicState.MUSIC_ENDOFLEVEL;
				}
				else
				{
					// because the we are going to fade out through script, we need to release sound immediately					
					if(sound0 != null)
					{
						AudioClipFade audioClipFade = gameObject.AddComponent<AudioClipFade>();
						audioClipFade.clipSound = sound0;
						audioClipFade.clipFade = true;			
						sound0 = null;
					}
					if(sound1 != null)
					{
						AudioClipFade audioClipFade = gameObject.AddComponent<AudioClipFade>();
						audioClipFade.clipSound = sound1;
						audioClipFade.clipFade = true;
						sound1 = null;
					}
				}
			}
			else if(!LevelManager.instance.mainGoalsLeft())
			{
				//Loading the start and end times from the game parameters 
				float limitedTimeStart = Mathf.Max(LevelManager.instance.findEndOfLevelSuccessTime(),timeStart);
				limitedTimeStart = Mathf.Max(limitedTimeStart,DragManager.instance.lastTouchTime);
				
				// Saving it in variable to avoid reference in float
				float fillDuration = Mathf.Clamp((Time.time - limitedTimeStart) / GameParameters.instance.EndOfLevelSuccessDelay, 0.0f, 1.0f);
				//Update the shader and colours of the End Of Level bar in order to animate
				float blendVal = fillDuration;
	            renderer.material.SetFloat("_Cutoff", 1.0f - blendVal);
                renderer.material.SetColor("_Color", Color.Lerp(initialColour, finalColour, blendVal));
				
				//Enable the end of level bar if the user has gone through any amount of it
				bool visible = blendVal > 0.0f;
				if(visible)
				{
					if(!renderer.enabled)
					{
						TutorialManager.instance.TutorialNotifier(TutorialEvent.Type.ProgressBarDisplayed);
					}
				}
				renderer.enabled = visible;
				background.SetActive(true);
				if((!animator.gameObject.activeInHierarchy))
	            {
	                animator.gameObject.SetActive(true);
					babyAnimator.renderer.material = LevelManager.instance.GetActivatedTargetMaterial();
	            }
				
				// animate character if appropriate
				int stateHash = (animator.GetCurrentAnimatorStateInfo(0).nameHash);
				if(stateHash != nameHash_UIStart)
				{			
					if(animator == babyAnimator)
					{
			            animator.SetTrigger("EndOfLevelFeedback");						 	
					}
		        }
				
				// play sound loop and bubbling indefinitely
				if(sound1 == null && fillDuration > 0.0f)
				{
					//Loop
					sound0 = AudioManager.instance.PlayOneShotLoop(gameObject, GameParameters.instance.endOfLevelLoop);
					// Bubbling
					sound1 = AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.endOfLevelStart);
				}
				else if(sound1 && fillDuration <= 0.0f)
				{
					AudioManager.instance.RemoveAudioSource( sound0);
					sound0 = null;
					AudioManager.instance.RemoveAudioSource( sound1);
					sound1 = null;
				}
			}
		}
    }
	
	//Used to hide the bar from view just before the Level Failed panel appears
	public void Hide()
	{
		createStar = false;
	}
}
