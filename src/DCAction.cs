using System;

/// <summary>
/// An event holder. It is a struct so that a field that is never assigned (static fields, and the
/// NonSerialized fields of loaded save data) works from its default value: listeners are added
/// with OnAction += and removed with -=, and doAction without listeners does nothing.
/// </summary>
public struct DCAction
{
	public event Action OnAction;

	public void doAction()
	{
		if (OnAction != null)
			OnAction();
	}
}
