// Stand-in for UnityEngine's Animator, AvatarIKGoal, Animation and AnimationState (engine not available here): the state last played is kept, nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		LeftFoot = 0,
		RightFoot = 1,
		LeftHand = 2,
		RightHand = 3
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, string> playing = new Dictionary<int, string>();

		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { playing[layer < 0 ? 0 : layer] = stateName; }

		// The state last played on a layer, or null.
		public string GetPlayingState(int layer)
		{
			string name;
			return playing.TryGetValue(layer, out name) ? name : null;
		}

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

		public bool isPlaying { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) { state = new AnimationState(); states[name] = state; }
				return state;
			}
		}

		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}
}
