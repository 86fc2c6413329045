/*
 * Holds an integer index and a float duration in a form Unity can serialize, store and edit.
 */
using UnityEngine;

[System.Serializable]
public class Ferr2D_Frame
{
	public int index;
	public float duration;
	
	public Ferr2D_Frame()
	{}
}
