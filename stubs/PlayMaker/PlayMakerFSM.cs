// Stand-in for PlayMaker's PlayMakerFSM component (PlayMaker not available here): the graph is scene data, so the host sets the state and reads the events.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	private readonly Fsm fsm = new Fsm();

	/// <summary>Every event sent to this FSM, by SendEvent or by an action's Fsm.Event, in order.</summary>
	public List<string> sentEvents
	{
		get { return fsm.sentEvents; }
	}

	public Fsm Fsm
	{
		get { return fsm; }
	}

	/// <summary>The host plays the graph: setting the name enters that state (with no actions).</summary>
	public string ActiveStateName
	{
		get { return fsm.ActiveStateName; }
		set { fsm.SetState(value); }
	}

	public void SendEvent(string eventName)
	{
		fsm.sentEvents.Add(eventName);
	}

	private void Update()
	{
		fsm.UpdateActions();
	}
}
