// Stand-in for Unity's engine, not Unity itself: lights, cameras, sounds, particles and the
// attributes the scripts carry. Each keeps the values the scripts set, for the host to print.
using System;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
