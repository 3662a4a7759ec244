// Stand-in for Unity's engine: Animator and legacy Animation that hold what is set (nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }

		public float normalizedTime { get; }
	}

	public class Animator : Behaviour
	{
		public bool applyRootMotion = true;
		public bool animatePhysics;

		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Vector3[] ikPositions = new Vector3[4];
		readonly float[] ikPositionWeights = new float[4], ikRotationWeights = new float[4];
		float stateStart;

		// A changed bool or integer starts a new state; every state lasts one second.
		public void SetBool(string name, bool value) { Set(name, value, true); }
		public void SetInteger(string name, int value) { Set(name, value, true); }
		public void SetFloat(string name, float value) { Set(name, value, false); }

		void Set(string name, object value, bool changesState)
		{
			if (changesState && !Equals(parameters.GetValueOrDefault(name), value)) stateStart = Time.time;
			parameters[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Time.time - stateStart);
		public bool IsInTransition(int layerIndex) => false;

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[(int)goal] = goalPosition; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[(int)goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[(int)goal] = value; }
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool isPlaying => playing != null;

		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
	}
}
