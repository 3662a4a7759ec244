// Stand-in for Unity's engine: audio clips and sources that hold values (no sound is played).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume;
		public bool playOnAwake;

		public void Play() { }
		public void Stop() { }
	}
}
