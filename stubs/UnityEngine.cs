// A plain stand-in for the Unity engine: only the members that src/ and example/ call.
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type argument is ignored, so required components are not added automatically as
		/// Unity adds them.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public class GameObject {
		public static List<GameObject> all = new();
		public string name, tag;
		public Transform transform;
		List<Component> components = new();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only non-public instance methods are found, whereas Unity also calls public ones.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var component in components)
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, value == null ? null : new[] { value });
		}
		public static GameObject FindWithTag (string tag) => all.Find(o => o.tag == tag);
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		/// <summary>
		/// Position is a plain field, so a child does not move with its parent, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		public Transform Find (string name) => GameObject.all.Find(o => o.transform.parent == this && o.name == name)?.transform;
		public Transform FindChild (string name) => Find(name);
		public Vector3 TransformDirection (Vector3 v) => rotation * v;
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class Collision { }

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation, useGravity, isKinematic;
		/// <summary>
		/// Velocity changes at once and gravity is never applied, whereas Unity applies forces
		/// during its physics step.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += mode == ForceMode.VelocityChange ? force : force * (Time.deltaTime / mass);
		}
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> ignored = new();
		public static void IgnoreCollision (Collider a, Collider b, bool ignore = true) {
			foreach (var pair in new[] { (a, b), (b, a) })
				if (ignore) ignored.Add(pair); else ignored.Remove(pair);
		}
		public static bool GetIgnoreCollision (Collider a, Collider b) => ignored.Contains((a, b));
		/// <summary>
		/// Only the end point and the origin are tested against unit boxes, rather than the whole
		/// ray as in Unity.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) =>
			GameObject.all.Any(o => o.GetComponent<BoxCollider>() is { enabled: true } && Holds(o, origin + direction * maxDistance) && !Holds(o, origin));
		static bool Holds (GameObject o, Vector3 point) {
			var d = point - o.transform.position;
			return Math.Abs(d.x) <= 0.5f && Math.Abs(d.y) <= 0.5f && Math.Abs(d.z) <= 0.5f;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		float yaw;
		public static Quaternion LookRotation (Vector3 forward) => new() { yaw = MathF.Atan2(forward.x, forward.z) };
		public static Quaternion Slerp (Quaternion from, Quaternion to, float t) =>
			new() { yaw = from.yaw + MathF.IEEERemainder(to.yaw - from.yaw, 2 * MathF.PI) * Math.Min(t, 1) };
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float cos = MathF.Cos(q.yaw), sin = MathF.Sin(q.yaw);
			return new(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public struct Plane {
		float y;
		public Plane (Vector3 normal, Vector3 point) { y = point.y; }
		public bool Raycast (Ray ray, out float enter) {
			enter = (y - ray.origin.y) / ray.direction.y;
			return enter > 0;
		}
	}

	public class Camera {
		public static Camera main = new();
		public Ray ScreenPointToRay (Vector3 p) => new(new Vector3(p.x, 10, p.y), -Vector3.up);
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Dictionary<string, float> axes = new();
		public static List<object> pressed = new();
		public static Vector3 mousePosition;
		public static float GetAxis (string name) => axes.GetValueOrDefault(name);
		public static bool GetButton (string name) => pressed.Contains(name);
		/// <summary>
		/// Unlike Unity, this is true on every frame the button is held, not only the first.
		/// </summary>
		public static bool GetButtonDown (string name) => pressed.Contains(name);
		public static bool GetKey (KeyCode key) => pressed.Contains(key);
		public static bool GetMouseButtonDown (int button) => pressed.Contains(button);
	}

	public static class Screen {
		public static bool lockCursor;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Sqrt (float f) => MathF.Sqrt(f);
	}
}
