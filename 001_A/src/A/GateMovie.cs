/*
 * Wraps a Scaleform movie, keeps the most recently created instance in a static field, and
 * forwards gate open and close requests to the ActionScript object passed in through Interop.
 */
using UnityEngine;
using Scaleform;
using A;

namespace A
{
	public sealed class GateMovie : Movie
	{
		protected Value sf = null;
		
		public static  GateMovie instance;
		
		public GateMovie(SFManager man, SFMovieCreationParams param) : base(man, param)
		{			
			SFMgr = man;
			SetFocus(true);
			
			instance = this;
		}

		public void Interop (Value obj) 
		{
			sf = obj;		
		}
		
		/// <summary>
		/// Interop must have run first, because sf starts as null.
		/// </summary>
		public void MethodToInvoke()
		{
			sf.Invoke("openGate",new Value(0));
		}

		public void CloseGate()
		{
			sf.Invoke("closeGate",new Value(0));
		}
	}
}
