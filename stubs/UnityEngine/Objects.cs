// A plain stand-in for the Unity engine (not the engine): objects, components and the transform
// hierarchy. No sound is made and no physics is simulated; the components keep their state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (original as Component)?.gameObject ?? (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var c in source.components)
			{
				// Copies only the object's own components, and shallowly: children are not copied,
				// reference fields keep pointing at the original's targets, and the started flag
				// is copied too, so a clone of a started script never gets Start, unlike Unity.
				var cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Event?.Invoke("created " + copy.name + " at " + position);
			return original is Transform ? copy.transform : copy;
		}

		/// <summary>
		/// Only a GameObject can be passed. A component gives an InvalidCastException, where Unity
		/// would remove just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		public string tag;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// The Transform is not in components, so asking for typeof(Transform) gives null here,
		/// unlike Unity.
		/// </summary>
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public GUITexture guiTexture => GetComponent(typeof(GUITexture)) as GUITexture;
		public GUIText guiText => GetComponent(typeof(GUIText)) as GUIText;
		public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;

		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public GUITexture guiTexture => gameObject.guiTexture;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get => parentTransform;
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition.x, localPosition.y, localPosition.z);
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);
		public void Translate(float x, float y, float z) => position = TransformPoint(x, y, z);
		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
		public void Rotate(float x, float y, float z, Space space) =>
			rotation = space == Space.World ? Quaternion.Euler(x, y, z) * rotation : rotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => LookAt(target, new Vector3(0, 1, 0));
		public void LookAt(Transform target, Vector3 up) => rotation = Quaternion.LookRotation(target.position - position, up);
	}

	public enum Space { World, Self }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) => Engine.Log?.Invoke(message?.ToString());
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		// Its rectangle on screen, in pixels with the origin at the bottom left.
		public Rect pixelInset;
		public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUISkin : Object { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class HideInInspector : Attribute { }
}
