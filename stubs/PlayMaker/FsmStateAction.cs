// Stand-in for PlayMaker's HutongGames.PlayMaker.FsmStateAction (PlayMaker not available here): the base of custom state actions.
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		/// <summary>Sets the default field values, as the editor does when the action is added.</summary>
		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }

		public void Finish()
		{
			Finished = true;
		}
	}
}
