// Stand-in for PlayMaker's HutongGames.PlayMaker.Fsm (PlayMaker not available here): current and previous state, the running state's actions, events recorded.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		internal readonly List<string> sentEvents = new List<string>();
		private readonly List<FsmStateAction> actions = new List<FsmStateAction>();
		private bool finishedSent;

		public string ActiveStateName { get; private set; }
		private string PreviousActiveStateName { get; set; }

		/// <summary>
		/// Enters a state: the previous state's actions stop, the given ones get OnEnter, then
		/// OnUpdate each frame of the owning PlayMakerFSM until they call Finish. When all have
		/// finished, "FINISHED" is recorded once, as PlayMaker does.
		/// </summary>
		public void SetState(string stateName, params FsmStateAction[] stateActions)
		{
			PreviousActiveStateName = ActiveStateName;
			ActiveStateName = stateName;
			actions.Clear();
			finishedSent = false;
			foreach (FsmStateAction action in stateActions)
			{
				action.Fsm = this;
				action.Finished = false;
				actions.Add(action);
			}
			foreach (FsmStateAction action in actions.ToArray())
			{
				action.OnEnter();
			}
			CheckFinished();
		}

		public void GotoPreviousState()
		{
			if (PreviousActiveStateName != null)
			{
				SetState(PreviousActiveStateName);
			}
		}

		/// <summary>Records the event; a null event does nothing.</summary>
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
			{
				sentEvents.Add(fsmEvent.Name);
			}
		}

		internal void UpdateActions()
		{
			foreach (FsmStateAction action in actions.ToArray())
			{
				if (!action.Finished)
				{
					action.OnUpdate();
				}
			}
			CheckFinished();
		}

		private void CheckFinished()
		{
			if (finishedSent || actions.Count == 0 || actions.Exists(a => !a.Finished))
			{
				return;
			}
			finishedSent = true;
			sentEvents.Add("FINISHED");
		}
	}
}
