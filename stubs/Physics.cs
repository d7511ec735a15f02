// Stand-in for the Unity engine's 2D physics, not the engine itself, and plain: each step moves
// every body by its velocity, with no gravity and no collision response. Box colliders report
// trigger contacts and answer line casts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float angularVelocity;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Force over mass over the step.
		public void AddForce(Vector2 force)
		{
			velocity += force * (Time.deltaTime / mass);
		}

		public void AddTorque(float torque)
		{
			angularVelocity += torque * Time.deltaTime / mass;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 d = transform.position - other.transform.position;
			// Ignores the transform's scale and rotation and has no offset, all of which Unity
			// applies to a box collider.
			return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}

		internal bool Crosses(Vector2 start, Vector2 end)
		{
			Vector3 from = (Vector3)start - transform.position;
			float enter = 0, leave = 1;
			return Clip(from.x, end.x - start.x, size.x / 2, ref enter, ref leave) && Clip(from.y, end.y - start.y, size.y / 2, ref enter, ref leave);
		}

		// Narrows [enter, leave] to where from + t * delta lies within the half size on one axis.
		static bool Clip(float from, float delta, float half, ref float enter, ref float leave)
		{
			if (delta == 0)
			{
				return Math.Abs(from) <= half;
			}
			float a = (-half - from) / delta, b = (half - from) / delta;
			enter = Math.Max(enter, Math.Min(a, b));
			leave = Math.Min(leave, Math.Max(a, b));
			return enter <= leave;
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// Returns a bool here. Unity's Linecast returns a RaycastHit2D, which converts to true
		/// when something was hit.
		/// </summary>
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return Colliders().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Crosses(start, end));
		}

		static List<BoxCollider2D> Colliders()
		{
			return Host.Active().SelectMany(g => g.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToList();
		}

		internal static void Step()
		{
			foreach (Rigidbody2D body in Host.Active().SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
			{
				body.position += body.velocity * Time.deltaTime;
			}
			List<BoxCollider2D> colliders = Colliders();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					// Any overlapping pair with a trigger reports here, with or without a
					// Rigidbody2D, and no OnTriggerStay2D is sent. Unity needs a rigidbody on one
					// side and sends Stay each frame.
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
					{
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			var before = touching;
			touching = now;
			foreach (var pair in now.Where(p => !before.Contains(p)).ToList())
			{
				Tell(pair.Item1, pair.Item2, "OnTriggerEnter2D");
			}
			foreach (var pair in before.Where(p => !now.Contains(p)))
			{
				Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
			}
		}

		// Both sides hear of the contact, each with the other's collider.
		static void Tell(Collider2D a, Collider2D b, string message)
		{
			foreach (var (to, other) in new[] { (a, b), (b, a) })
			{
				foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (to != null && other != null)
					{
						Host.Send(script, message, other);
					}
				}
			}
		}
	}

	// Layer names come from the game's project settings.
	public struct LayerMask
	{
		static Dictionary<string, int> layers;

		public static int NameToLayer(string layerName)
		{
			layers = layers ?? File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
				.Select(line => Regex.Match(line, @"Layer (\d+): (\S+)")).Where(m => m.Success)
				.ToDictionary(m => m.Groups[2].Value, m => int.Parse(m.Groups[1].Value));
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
