// Stand-in for UnityEngine's audio types (AudioClip, AudioSource): written for this project from how the game's scripts use them.
// Nothing is heard: each sound started prints one line, and a source plays for its clip's length in game time.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float seconds;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return seconds; } }
		public bool isReadyToPlay { get { return true; } }
		AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, seconds = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		[NonSerialized] bool playing, seen;
		[NonSerialized] float startedAt, endsAt, oneShotsEnd;

		public bool isPlaying
		{
			get
			{
				Refresh();
				return (playing && Time.time >= startedAt && (loop && clip != null || Time.time < endsAt)) || Time.time < oneShotsEnd;
			}
		}
		public float time
		{
			get { return playing && clip != null && clip.length > 0f ? Mathf.Repeat((Time.time - startedAt) * Mathf.Abs(pitch), clip.length) : 0f; }
			set { startedAt = Time.time - value / Mathf.Max(Mathf.Abs(pitch), 0.0001f); }
		}

		// Plays on awake the first time the source is seen active, and stops when it is deactivated.
		internal void Refresh()
		{
			bool active = enabled && gameObject != null && gameObject.activeInHierarchy;
			if (active && !seen) { seen = true; if (playOnAwake && clip != null) Play(); }
			else if (!active && seen) { seen = false; playing = false; oneShotsEnd = 0f; }
		}
		bool Playable()
		{
			if (enabled && gameObject != null && gameObject.activeInHierarchy) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}
		static float Duration(AudioClip c, float pitch) { return c == null ? 0f : c.length / Mathf.Max(Mathf.Abs(pitch), 0.0001f); }

		public void Play() { Play(0UL); }
		public void Play(ulong delay)
		{
			if (!Playable()) return;
			seen = true;
			Engine.Print("sound", clip != null ? clip.name : name);
			playing = true;
			startedAt = Time.time + delay / 44100f;
			endsAt = startedAt + Duration(clip, pitch);
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null || !Playable()) return;
			Engine.Print("sound", clip.name);
			oneShotsEnd = Mathf.Max(oneShotsEnd, Time.time + Duration(clip, pitch));
		}
		public void Stop() { playing = false; oneShotsEnd = 0f; }
		public void Pause() { playing = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		/// <summary>
		/// Here only the clip's name is printed. Unity creates a temporary game object with an
		/// AudioSource at the position, plays the clip on it and destroys that object when the clip
		/// ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { if (clip != null) Engine.Print("sound", clip.name); }
	}
}
