/*
 * Shared base for level objects. Start finds a child Animator and hides an optional finishing_glow
 * child, while the win, lose and finish calls set a state and show or hide that glow; the
 * remaining hooks are empty for subclasses.
 */
using UnityEngine;

//Base class for all level objects
public class LevelObject : MonoBehaviour
{
	//State of the level object
	public enum ObjectState
	{
		NoAction = 0,
		Lose,
		Win,
		FinishBreak,
		FinalWin,
	}
	
	protected Animator animator;
	protected GameObject finishGlow;
	protected ObjectState state;
	
	protected virtual void Start()
	{
		animator = GetComponentInChildren<Animator>();
		
		Transform finishGlowTransform = transform.FindChild("finishing_glow");
		if(finishGlowTransform != null)
		{
			finishGlow = finishGlowTransform.gameObject;
		}
		
		if(finishGlow != null)
		{
			finishGlow.SetActive(false);
		}
	}
	
	//Win
	public virtual void Win()
	{
		state = ObjectState.Win;
		if(finishGlow != null)
		{
			finishGlow.SetActive(true);
		}
	}
	
	//Lose
	public virtual void Lose()
	{
		state = ObjectState.Lose;
		if(finishGlow != null)
		{
			finishGlow.SetActive(false);
		}
	}
	
	public virtual void MarkFinish()
	{
		state = ObjectState.FinishBreak;
		
		if(finishGlow != null)
		{
			// The glow shows at a finish break only while LevelManager reports the main goals as
			// unchecked.
			finishGlow.SetActive(LevelManager.instance.mainGoalsUnchecked());
		}
	}
	
	public virtual void MarkComplete()
	{
		if(LevelManager.instance.mainGoalsUnchecked())
		{
			// Otherwise the state stays as it was.
			state = ObjectState.FinalWin;
		}
	}
	
	public virtual void Activate(){}
	
	public virtual void Deactivate(){}
	
	public virtual bool IsActivated()
	{
		return false;
	}
	
	public virtual void DestroyEffects(){}
}
