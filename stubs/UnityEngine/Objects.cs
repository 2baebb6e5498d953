// Stand-in for the Unity engine, written for these scripts: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones the object, its children and components; references inside point to the clone's own parts
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject clone = cloneTree (original, copies);
			foreach (KeyValuePair<object, object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					copyFields (pair.Key, pair.Value, copies);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.awake (Engine.tree (clone));
			return clone;
		}

		static GameObject cloneTree (GameObject source, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			copies [source] = copy;
			copies [source.transform] = copy.transform;
			foreach (Component component in source.components)
				if (!(component is Transform))
					copies [component] = copy.AddComponent (component.GetType ());
			foreach (Transform child in source.transform.children)
				cloneTree (child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		// Copies the inspector and private values of a component, as the engine serializes them
		static void copyFields (object source, object copy, Dictionary<object, object> copies)
		{
			for (Type type = source.GetType (); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (source);
					field.SetValue (copy, value != null && copies.ContainsKey (value) ? copies [value] : value);
				}
		}

		// Destroys at the end of the frame
		public static void Destroy (GameObject obj)
		{
			Engine.destroyed.Add (obj);
		}

		public static void DontDestroyOnLoad (GameObject obj)
		{
			Engine.kept.Add (obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value)
		{
			// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the
			// object's behaviours at once.
			activeSelf = value;
		}

		public bool active { get { return activeInHierarchy; } }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			// Unlike Unity, which calls Awake inside AddComponent on an active object, this stub
			// leaves Awake to Engine's next awake pass.
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		// Searches this object, then its active children, depth first
		public T GetComponentInChildren<T> ()
		{
			return Engine.tree (this).Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.scene ().FirstOrDefault (o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
			return Engine.scene ().Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here; in Unity, setting enabled also calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Calls the named method of this behaviour after time seconds
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add ((this, methodName, Engine.time + time));
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (call => call.target == this);
		}
	}

	// Position and scale follow the parent's; rotation is about z only
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Quaternion localRotation = Quaternion.identity;

		// Keeps the local position
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position and changes the local one; here the
			// local values stay and the world position moves.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * scale (parent.lossyScale, localPosition, false); }
			set { localPosition = parent == null ? value : scale (parent.lossyScale, Quaternion.inverse (parent.rotation) * (value - parent.position), true); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 lossyScale { get { return parent == null ? localScale : scale (parent.lossyScale, localScale, false); } }

		static Vector3 scale (Vector3 by, Vector3 v, bool divide)
		{
			return divide ? new Vector3 (v.x / by.x, v.y / by.y, v.z / by.z) : new Vector3 (v.x * by.x, v.y * by.y, v.z * by.z);
		}

		// Moves along this transform's own axes
		public void Translate (float x, float y, float z)
		{
			position += rotation * new Vector3 (x, y, z);
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
