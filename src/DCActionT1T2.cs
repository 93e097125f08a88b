using System;

/// <summary>
/// Two-argument form of DCAction; works from its default value.
/// </summary>
public struct DCAction<T1, T2>
{
	public event Action<T1, T2> OnAction;

	public void doAction(T1 arg1, T2 arg2)
	{
		if (OnAction != null)
			OnAction(arg1, arg2);
	}
}
