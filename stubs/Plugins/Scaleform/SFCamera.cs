// Stand-in for Scaleform GFx for Unity's SFCamera component; not the library. It renders nothing: it keeps
// the SFManager that movies are created with and makes creation parameters from a movie name.
using System.Collections;
using UnityEngine;

namespace Scaleform
{
	public class SFCamera : MonoBehaviour
	{
		private SFManager manager;

		public static void SF_SetTextureCount(int count)
		{
		}

		public static SFMovieCreationParams CreateMovieCreationParams(string swfName, int depth)
		{
			SFMovieCreationParams creationParams = new SFMovieCreationParams();
			creationParams.MovieName = swfName;
			return creationParams;
		}

		public SFManager GetSFManager()
		{
			if (manager == null)
				manager = new SFManager();
			return manager;
		}

		protected void Awake()
		{
			GetSFManager();
		}

		public IEnumerator Start()
		{
			yield break;
		}

		protected void Update()
		{
		}
	}
}
