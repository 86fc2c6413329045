using UnityEngine;

public class HintScript : MonoBehaviour
{
	//List of all hints
	public GameObject[] hintObjects;
	private GameObject hintsInstance;
	
	private bool hintsShown;
	
	void Start()
	{
		//Set hints to inactive
		foreach(GameObject hintObject in hintObjects)
		{
			hintObject.SetActive(false);
		}
		
		//Add self to list of hints
		HintManager.instance.RegisterHint(this);
	}
	
	public bool HintVisible()
	{
		return (hintsInstance != null) ? hintsInstance.activeSelf : false;
	}

	public bool HasHints()
	{
		return (hintObjects.Length > 0);
	}
	
	public bool Hidden()
	{
		return !hintsShown;
	}
	
	//Enable hints
	public void ShowHints()
	{
		hintsShown = true;
		
		//Set hints to active
		foreach(GameObject hintObject in hintObjects)
		{
			hintObject.SetActive(true);
		}
	}
	
	public void ShowOverride(GameObject target)
	{
		if(hintsInstance == null)
		{
			//Load and instantiate override then set parent to self 
			hintsInstance = Instantiate(target) as GameObject;
			hintsInstance.transform.parent = transform;
			hintsInstance.transform.localPosition = Vector3.zero;
		}
		
		if(hintsInstance != null)
		{
			hintsInstance.SetActive(HasHints() && Hidden());
		}
	}
	
	public void HideOverride()
	{
		if(hintsInstance != null)
		{
			hintsInstance.SetActive(false);
		}
	}
	
	//Hint brightness (focus)
	public void Highlight(bool state)
	{
		foreach(GameObject hint in hintObjects)
		{
			SpriteRenderer baseRenderer = hint.GetComponent<SpriteRenderer>();
			
			//Set base colour
			if(baseRenderer != null)
			{
				baseRenderer.color = (state) ? HintManager.instance.highlightColour : HintManager.instance.lowlightColour;
			}
			
			//Set children colours
			SpriteRenderer[] childrenRenderer = hint.GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer child in childrenRenderer)
			{
				child.color = (state) ? HintManager.instance.highlightColour : HintManager.instance.lowlightColour;
			}
			
			UILabel[] childrenLabels = hint.GetComponentsInChildren<UILabel>();
			//Set children colours
			foreach(UILabel child in childrenLabels)
			{
				child.color = (state) ? HintManager.instance.highlightColour : HintManager.instance.lowlightColour;
			}
		}
	}
}
