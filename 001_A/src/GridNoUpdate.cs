/*
 * A UIGrid that lays out once on Start, then keeps itself disabled.
 */
using UnityEngine;

public class GridNoUpdate : UIGrid 
{
	protected override void Start () 
	{
		if (!mInitDone)
			Init();
		enabled = false;
	}
	
	protected override void Update () 
	{
		enabled = false;
	}
}
