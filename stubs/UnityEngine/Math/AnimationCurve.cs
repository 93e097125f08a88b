// Stand-in for UnityEngine's AnimationCurve (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Keys sorted by time; Evaluate runs a cubic Hermite segment between the two keys around the
	// time, using the first key's out tangent and the second key's in tangent, and holds the end
	// values outside the keys.
	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// A copy; setting replaces all keys (sorted by time).
		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				SortKeys();
			}
		}

		public int length { get { return m_Keys.Count; } }

		public Keyframe this[int index] { get { return m_Keys[index]; } }

		// Adds a key with smooth tangents; -1 if a key already sits at that time.
		public int AddKey(float time, float value)
		{
			int index = AddKey(new Keyframe(time, value));
			if (index >= 0) SmoothTangents(index);
			return index;
		}

		public int AddKey(Keyframe key)
		{
			int index = 0;
			while (index < m_Keys.Count && m_Keys[index].time < key.time) index++;
			if (index < m_Keys.Count && m_Keys[index].time == key.time) return -1;
			m_Keys.Insert(index, key);
			return index;
		}

		public void RemoveKey(int index)
		{
			m_Keys.RemoveAt(index);
		}

		public float Evaluate(float time)
		{
			int count = m_Keys.Count;
			if (count == 0) return 0f;
			Keyframe first = m_Keys[0];
			Keyframe last = m_Keys[count - 1];
			if (count == 1 || time <= first.time) return first.value;
			if (time >= last.time) return last.value;

			int i = 0;
			while (i < count - 2 && time >= m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i];
			Keyframe k1 = m_Keys[i + 1];

			float dt = k1.time - k0.time;
			if (dt <= 0f) return k0.value;
			// An infinite tangent makes the segment a step holding the first value.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;

			float t = (time - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}

		// Tangent of the key at index from its neighbours: the mean of the slopes on either side,
		// the one slope at an end, flat for a lone key.
		void SmoothTangents(int index)
		{
			Keyframe key = m_Keys[index];
			bool hasPrev = index > 0;
			bool hasNext = index < m_Keys.Count - 1;
			float slope = 0f;
			if (hasPrev && hasNext)
			{
				Keyframe prev = m_Keys[index - 1];
				Keyframe next = m_Keys[index + 1];
				float s0 = (key.value - prev.value) / (key.time - prev.time);
				float s1 = (next.value - key.value) / (next.time - key.time);
				slope = 0.5f * (s0 + s1);
			}
			else if (hasPrev)
			{
				Keyframe prev = m_Keys[index - 1];
				slope = (key.value - prev.value) / (key.time - prev.time);
			}
			else if (hasNext)
			{
				Keyframe next = m_Keys[index + 1];
				slope = (next.value - key.value) / (next.time - key.time);
			}
			key.inTangent = slope;
			key.outTangent = slope;
			m_Keys[index] = key;
		}

		void SortKeys()
		{
			// Stable, so keys at the same time keep their order.
			m_Keys = m_Keys.OrderBy(k => k.time).ToList();
		}
	}
}
