// Stand-in for Unity's Animation (named states the host adds; no skeleton is posed), audio (no
// sound device: PlayOneShot plays nothing) and the legacy particle emitter.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationBlendMode
	{
		Blend,
		Additive
	}

	public enum WrapMode
	{
		Default,
		ClampForever
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;

		public int layer;

		public AnimationBlendMode blendMode;

		public WrapMode wrapMode;

		public bool enabled;

		public float weight;

		public float speed = 1f;

		public float normalizedTime;

		public void AddMixingTransform(Transform mix)
		{
		}
	}

	public class Animation : Component, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] => this.states.Find(s => s.name == name);

		public void AddClip(AnimationClip clip, string newName) => this.states.Add(new AnimationState { name = newName });

		public IEnumerator GetEnumerator() => this.states.GetEnumerator();

		/// <summary>Enables the state at weight 1 and stops the others on its layer.</summary>
		public void Play(string animation)
		{
			AnimationState state = this[animation];
			this.states.FindAll(s => s.layer == state.layer).ForEach(s => s.enabled = false);
			state.enabled = true;
			state.weight = 1f;
		}

		public void CrossFade(string animation) => this.Play(animation);

		public void Stop() => this.states.ForEach(s => s.enabled = false);

		public bool IsPlaying(string name) => this[name].enabled;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}
}
