/*
 * Defines a serializable MonoBehaviour whose public Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class LangDemoJS : MonoBehaviour
{
        public void Main () 
		{
			
		}
}
