// Stand-in for the Unity engine: the Animator's parameters; there is no animation controller, so no state plays unless one is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return stateName != null && stateName == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly HashSet<string> triggers = new HashSet<string>();
		string state;
		float stateStart;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		public void Play(string stateName) { state = stateName; stateStart = Time.time; }

		public void Rebind()
		{
			floats.Clear();
			bools.Clear();
			triggers.Clear();
			state = null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// normalizedTime here is the seconds since Play, not Unity's fraction of the clip's
			// length, so 1 means one second rather than one full loop.
			return new AnimatorStateInfo { stateName = state, normalizedTime = state == null ? 0 : Time.time - stateStart };
		}
	}
}
