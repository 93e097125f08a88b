using System;

/// <summary>
/// One-argument form of DCAction; works from its default value.
/// </summary>
public struct DCAction<T>
{
	public event Action<T> OnAction;

	public void doAction(T arg)
	{
		if (OnAction != null)
			OnAction(arg);
	}
}
