/*
 * Plain holder for one theme's menu and game audio sources, their volumes and a fade modifier.
 */
using UnityEngine;

namespace A {
	public sealed class ThemeAudio {
		
		public ThemeSelect.ThemeId theme;
		
		public AudioSource menuSource;
		public AudioSource gameSource;
		
		public float menuVolume;
		public float gameVolume;
		public float fadeModifier;
	}
}
