/*
 * Plays a UI sound on one chosen pointer event of this object, using the assigned clip or, when
 * none is set, the matching default from GameParameters.
 */
using UnityEngine;

public class PlayUISound : MonoBehaviour
{
	public AudioClipData audioClipData;
	
	public enum TriggerType
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
	
	public TriggerType trigger;
	
	void OnHover(bool isOver)
	{
		// Unity's message dispatch also reaches disabled components, so each handler checks
		// enabled itself.
		if(!enabled)
			return;
		
		// Hover-in and hover-out arrive as one message, split by isOver against the chosen
		// trigger; OnPress splits press and release the same way.
		if((isOver && trigger == TriggerType.OnMouseOver)||
			(!isOver && trigger == TriggerType.OnMouseOut))
		{
			if(isOver)
				AudioManager.instance.PlayOneShot(null, 
					audioClipData !=null ? audioClipData : GameParameters.instance.uiHoverOver);
			else
				AudioManager.instance.PlayOneShot(null, 
					audioClipData !=null ? audioClipData : GameParameters.instance.uiHoverOut);
		}
	}
	
	void OnPress(bool isPressed)
	{
		if(!enabled)
			return;
		
		if((isPressed && trigger == TriggerType.OnPress)||
			(!isPressed && trigger == TriggerType.OnRelease))
		{
			if(isPressed)
				AudioManager.instance.PlayOneShot(null,
					audioClipData !=null ? audioClipData : GameParameters.instance.uiPress);
			else
				AudioManager.instance.PlayOneShot(null, 
					audioClipData !=null ? audioClipData : GameParameters.instance.uiRelease);
		}
	}
	
	void OnClick()
	{
		if(!enabled)
			return;
		
		if(trigger == TriggerType.OnClick)
			AudioManager.instance.PlayOneShot(null,
				audioClipData !=null ? audioClipData : GameParameters.instance.uiClick);
	}



}
