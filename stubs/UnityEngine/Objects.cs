// Stand-in for the Unity engine: objects, components and the parts of a scene the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
			// Copies go straight into the list, so no Awake runs for them, where Unity calls Awake
			// on an instantiated active object.
			foreach (var c in from.components.Skip(1))
				copy.components.Add(c.Copy(copy));
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Removes the object at once and ignores a component argument. Unity destroys after
			// the current update loop and can remove a single component.
			if (obj is GameObject gameObject)
				Application.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		// A new object belongs to the loaded scene.
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			component.Send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			var received = false;
			foreach (var component in components.ToArray())
				received |= component.Send(methodName, value);
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, where Unity throws.
			return Application.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		// Calls this component's method of that name, private ones included, with the value when it
		// takes one; false when it has none.
		internal bool Send(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			var parameters = method.GetParameters();
			if (parameters.Length == 0)
				method.Invoke(this, null);
			else
				method.Invoke(this, new[] { parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) });
			return true;
		}

		internal Component Copy(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour)
			{
				behaviour.started = false;
				behaviour.routines = new List<MonoBehaviour.Routine>();
			}
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal class Routine {
			public IEnumerator body;
			public float wait;
		}

		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Resume(new Routine { body = routine });
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			StartCoroutine(routine);
		}

		void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext())
				return;
			routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
			routines.Add(routine);
		}

		// WaitForSeconds counts scaled time, so a time scale of 0 holds the routines.
		internal void StepCoroutines()
		{
			foreach (var routine in routines.ToArray())
				if ((routine.wait -= Time.deltaTime) <= 0)
					Resume(routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		Transform parent_;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// A new parent keeps the world pose.
		public Transform parent {
			get { return parent_; }
			set { var p = position; var r = rotation; parent_ = value; position = p; rotation = r; }
		}

		public Vector3 position {
			// Ignores the parent's scale, which Unity's world position includes.
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}

		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { value = value.normalized; localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class Rigidbody : Component {
		public float angularDrag = 0.05f;
		public Vector3 angularVelocity;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class AudioClip : Object {
		public float length;
	}

	// Prints "play CLIP" and "stop CLIP" as a player would hear them; a clip plays for its length.
	public class AudioSource : Component {
		public AudioClip clip;
		float end = -1;

		public bool isPlaying { get { return Time.realtimeSinceStartup < end; } }

		public void Play()
		{
			end = Time.realtimeSinceStartup + clip.length;
			Console.WriteLine("play " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("stop " + clip.name);
			end = -1;
		}
	}

	// Bools by name and the current state; enters is the controller's table of the state that a
	// bool enters when it is set true.
	public class Animator : Component {
		public string state = "";
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, string> enters = new Dictionary<string, string>();

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			string next;
			if (value && enters.TryGetValue(name, out next))
				Play(next);
		}

		public void Play(string stateName)
		{
			state = stateName.Contains('.') ? stateName : "Base Layer." + stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName(string name)
		{
			// Matches only the full "Base Layer." path, where Unity's IsName also accepts the bare
			// state name.
			return name == state;
		}
	}
}
