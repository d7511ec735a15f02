// Stand-in for the Unity engine, not the engine itself: objects, components and transforms, as far
// as the game's scripts and a host that lays out levels in code use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		public virtual string name { get; set; }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, the rotation is ignored and child objects are
			// left out. Unity also accepts a component, applies the rotation and copies the whole
			// hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: the clone's fields still point at the source's objects, where
				// Unity redirects references within the copied hierarchy to the copies.
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour)
				{
					((MonoBehaviour)clone).started = false;
				}
				copy.Add(clone);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		// A later call never delays an earlier one.
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
				Host.doomed.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				obj.Remove();
			}
		}

		internal virtual void Remove()
		{
			destroyed = true;
			Host.doomed.Remove(this);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable message is sent in this stub, unlike Unity.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).First(t => t != null);
			return Add((Component)Activator.CreateInstance(type));
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			Host.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T);
		}

		public static GameObject Find(string name)
		{
			return Host.Active().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Active().Where(g => g.tag == tag).ToArray();
		}

		internal override void Remove()
		{
			// No OnDestroy message reaches the scripts here, while Unity sends one.
			base.Remove();
			Host.objects.Remove(this);
			transform.parent = null;
			foreach (Component c in components.ToList())
			{
				c.Remove();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(this, routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Vector3 at;
		Transform up;
		List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		// Children keep their offset when the parent moves, and are destroyed with it.
		public Vector3 position
		{
			get { return at; }
			set
			{
				foreach (Transform child in children)
				{
					child.position += value - at;
				}
				at = value;
			}
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
				{
					up.children.Remove(this);
				}
				up = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles += eulers;
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Transform child in children.ToList())
			{
				DestroyImmediate(child.gameObject);
			}
		}
	}
}
