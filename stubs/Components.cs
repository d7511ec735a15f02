// Stand-in for the Unity engine, not the engine itself: camera, rendering, animation and audio
// components. Nothing is drawn or heard; what they were told stays readable.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// An orthographic view centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		/// <summary>
		/// Both widths are ignored in this stub, unlike Unity, which sets the line's start and end
		/// widths.
		/// </summary>
		public void SetWidth(float start, float end)
		{
		}
	}

	public class ParticleSystem : Component
	{
	}

	public class GUITexture : Behaviour
	{
		public Color color;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public float GetFloat(string name) { float value; parameters.TryGetValue(name, out value); return value; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			// Only records the clip here, while Unity plays it.
			played.Add(clip);
		}

		/// <summary>
		/// Does nothing here; in Unity, Stop halts the source's playback.
		/// </summary>
		public void Stop()
		{
		}
	}
}
