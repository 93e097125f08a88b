// Stand-in for UnityEngine's Animator, AvatarIKGoal, Animation and AnimationState (engine not available here): nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Calls do nothing, and an unknown clip name gets a new zero-length state where Unity returns
	/// null.
	/// </summary>
	public enum AvatarIKGoal
	{
		LeftHand = 2,
		RightHand = 3
	}

	public class Animator : Behaviour
	{
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void Play(string stateName) { }
		public void Play(string stateName, int layer, float normalizedTime) { }

		public void SetFloat(int id, float value) { }
		public void SetLayerWeight(int layerIndex, float weight) { }

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
	}

	public class AnimationState
	{
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return 0f; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) { state = new AnimationState(); states[name] = state; }
				return state;
			}
		}

		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}
}
