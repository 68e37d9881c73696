// Stand-in of the Unity engine (not Unity): device and renderer parts only record what they are asked.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { EngineHost.Record("sound: " + clip.name); }
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last asked to play.</summary>
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		/// <summary>How many times Emit was called.</summary>
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera of the first active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindWithTag("MainCamera");
				Camera camera = found ? found.GetComponent<Camera>() : null;
				return camera && camera.enabled ? camera : null;
			}
		}
	}

	public class Collider : Component { }

	public class NavMeshAgent : Behaviour { }

	/// <summary>A screen button; HitTest checks a screen point against its pixel rectangle.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float current;
		/// <summary>Kept between 0 and 1, as the slider's default range.</summary>
		public float value { get { return current; } set { current = Math.Clamp(value, 0f, 1f); } }
	}
}
