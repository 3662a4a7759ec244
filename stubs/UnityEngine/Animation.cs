// Stand-in for Unity's engine: Animator and legacy Animation that hold what is set (nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }

		public float normalizedTime { get; }
	}

	public class Animator : Behaviour
	{
		public bool applyRootMotion;
		public bool animatePhysics;

		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		float stateStart;

		// A changed bool or integer starts a new state; every state lasts one second.
		public void SetBool(string name, bool value) { Set(name, value); }
		public void SetInteger(string name, int value) { Set(name, value); }
		public void SetFloat(string name, float value) { }

		void Set(string name, object value)
		{
			if (!Equals(parameters.GetValueOrDefault(name), value)) stateStart = Time.time;
			parameters[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Time.time - stateStart);
		public bool IsInTransition(int layerIndex) => false;

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) { }
		public void Stop() { }
	}
}
