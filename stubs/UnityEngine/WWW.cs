// Stand-in for UnityEngine.WWW (engine not available here): the address is not contacted; the request is done at once with a blank 8x8 texture, as Unity gives for a failed image.
using System;
using System.Collections;

namespace UnityEngine
{
	public class WWW : IDisposable, IEnumerator
	{
		public WWW(string url) { }

		public Texture2D texture { get { return new Texture2D(8, 8); } }

		public void Dispose() { }

		// Yielding the request in a coroutine resumes it at once.
		object IEnumerator.Current { get { return null; } }
		bool IEnumerator.MoveNext() { return false; }
		void IEnumerator.Reset() { }
	}
}
