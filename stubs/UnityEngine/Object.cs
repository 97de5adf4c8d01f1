// Stand-in for the Unity engine's scene objects (UnityEngine), not the engine: objects, components and
// the transform tree, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null and tests false, as in Unity.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies a GameObject with its children and components, placed at the root.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// The original is cast to GameObject, so passing a component throws here, while Unity
			// clones the component's whole object and returns the cloned component.
			GameObject copy = Copy(((GameObject)original).transform, null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				Host.Activated(copy);
			return copy;
		}

		static GameObject Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = source.gameObject, copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPos = source.localPos;
			copy.transform.localRot = source.localRot;
			foreach (Component c in g.components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.children)
				Copy(child, copy.transform, map);
			return copy;
		}

		// Fields that point into the copied tree point at the copy.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// Every instance field not marked NonSerialized is copied, private ones included, and
			// arrays, lists and objects outside the copied tree are shared by reference; Unity
			// copies only serialized fields and gives the clone its own arrays and lists.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.ContainsKey(o)) v = map[o];
					f.SetValue(to, v);
				}
		}

		/// <summary>
		/// Destruction takes effect at once and calls neither OnDisable nor OnDestroy; Unity defers
		/// it to the end of the current frame and calls both.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.parent = null;
				Host.objects.Remove(g);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
			if (obj != null) obj.destroyed = true;
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			// Deactivating calls no OnDisable here, unlike Unity.
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Activated(this);
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (activeInHierarchy) Host.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + className)); }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Calls the named method on every behaviour of this object, with the value if it takes one.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options are ignored: with RequireReceiver Unity logs an error when no behaviour
			// has the method, while this stub stays silent.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Host.Call(b, methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName, value, options);
		}

		/// <summary>An active object of that name.</summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { owner.SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null) { owner.SendMessageUpwards(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>Calls the named method of this behaviour after that many seconds.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Due { target = this, method = methodName, time = Time.time + time }); }
	}

	/// <summary>A parent/child tree: a child follows its parent (no scale).</summary>
	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = new Quaternion((parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value).N); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		/// <summary>A direct child of that name, active or not.</summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
