// Stand-in for Scaleform GFx for Unity (Movie, SFManager, SFMovieCreationParams, ScaleModeType, Value);
// not the library. Scaleform is a renderer and is not rebuilt: movies are created and logged, they play
// nothing; Value.Invoke logs the ActionScript call and returns an empty Value.
using UnityEngine;

namespace Scaleform
{
	public class SFManager
	{
	}

	public enum ScaleModeType
	{
		SM_ShowAll
	}

	public class SFMovieCreationParams
	{
		public string MovieName;
		public ScaleModeType TheScaleModeType;
		public bool IsInitFirstFrame;
	}

	public class Value
	{
		private object value;

		public Value(object value)
		{
			this.value = value;
		}

		public Value Invoke(string method, params Value[] args)
		{
			Debug.Log("Scaleform (stand-in): invoke " + method + "(" + string.Join<Value>(", ", args) + ")");
			return new Value(null);
		}

		public override string ToString()
		{
			return value == null ? "null" : value.ToString();
		}
	}

	public class Movie
	{
		private string name;

		public SFManager SFMgr { get; set; }

		public Movie(SFManager manager, SFMovieCreationParams creationParams)
		{
			SFMgr = manager;
			name = creationParams == null ? null : creationParams.MovieName;
			Debug.Log("Scaleform (stand-in): movie " + name + " created");
		}

		public void SetFocus(bool focus)
		{
		}

		public void Destroy()
		{
			Debug.Log("Scaleform (stand-in): movie " + name + " destroyed");
		}
	}
}
