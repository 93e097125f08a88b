/*
 * Registers itself in a static field on Awake; the last one awakened wins.
 */
using UnityEngine;

public class IntroCamHandler : MonoBehaviour
{
	private void Awake()
	{
		IntroCamHandler.Instance = this;
	}

	public static IntroCamHandler Instance;
}
