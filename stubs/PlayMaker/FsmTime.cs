// Stand-in for PlayMaker's HutongGames.PlayMaker.FsmTime (PlayMaker not available here).
namespace HutongGames.PlayMaker
{
	public static class FsmTime
	{
		public static float RealtimeSinceStartup
		{
			get { return UnityEngine.Time.realtimeSinceStartup; }
		}
	}
}
