// Stand-in for PlayMaker's HutongGames.PlayMaker.FsmEvent (PlayMaker not available here): a named event.
namespace HutongGames.PlayMaker
{
	public class FsmEvent
	{
		public string Name { get; private set; }

		public FsmEvent(string name)
		{
			Name = name;
		}
	}
}
