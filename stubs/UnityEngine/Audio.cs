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
		public float volume = 1f;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
