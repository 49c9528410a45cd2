// Stands in for the Unity engine: animation states and audio sources. No sound is made and nothing moves
// by the clips; their times are kept so that the scripts can wait for them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length;
		internal bool playing;

		public float normalizedTime
		{
			get => time / length;
			set => time = value * length;
		}
	}

	public class Animation : Behaviour
	{
		[SerializeField] string[] clipNames = new string[0];
		[SerializeField] float[] clipLengths = new float[0];
		Dictionary<string, AnimationState> states;

		/// <summary>For the host: a clip of that name and length in seconds.</summary>
		public void AddClip(string name, float length)
		{
			clipNames = [.. clipNames, name];
			clipLengths = [.. clipLengths, length];
			states = null;
		}

		Dictionary<string, AnimationState> States()
		{
			if (states == null)
			{
				states = new Dictionary<string, AnimationState>();
				for (int i = 0; i < clipNames.Length; i++)
					states[clipNames[i]] = new AnimationState { length = clipLengths[i] };
			}
			return states;
		}

		public AnimationState this[string name] => States().TryGetValue(name, out AnimationState state) ? state : null;

		/// <summary>Starts the state, from 0 if it was stopped; a playing state goes on as it is.</summary>
		public bool Play(string animation)
		{
			AnimationState chosen = this[animation];
			if (chosen == null)
				return false;
			if (!chosen.playing)
				chosen.time = 0;
			chosen.playing = true;
			return true;
		}

		/// <summary>As Play, and stops the others; the fade itself is left out.</summary>
		public void CrossFade(string animation, float fadeLength)
		{
			foreach (AnimationState state in States().Values)
				state.playing = state == this[animation] && state.playing;
			Play(animation);
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in States().Values)
				if (state.playing)
					state.time += deltaTime * state.speed;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		bool playing;
		double started;

		/// <summary>From Play until Stop, or until the clip's length has passed in game time.</summary>
		public bool isPlaying => playing && clip != null && Engine.time - started < clip.length;

		public void Play()
		{
			playing = true;
			started = Engine.time;
		}

		public void Stop() => playing = false;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}
}
