// Stand-in for Unity's WWW: only EscapeURL (form encoding: a space becomes "+").
using System.Net;

namespace UnityEngine
{
	public sealed class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
