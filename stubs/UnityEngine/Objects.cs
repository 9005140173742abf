// Stand-in for the Unity engine (not the engine): objects, components and behaviours, with the
// frame loop, scenes, Invoke timers and coroutines that the start (example/) and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destroyed;

		/// <summary>
		/// This takes effect at once, unlike Unity, which destroys an object after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy (Object target)
		{
			if (target is GameObject gameObject) {
				gameObject.DestroyTree ();
			} else if (target is Component component) {
				component.gameObject.components.Remove (component);
				component.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T> ()
		{
			return Engine.Live ().SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept;

		// A user interface object gets a RectTransform, as in the engine.
		public GameObject (string name, GameObject parent = null, bool ui = false)
		{
			this.name = name;
			transform = ui ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			if (parent != null) {
				transform.parent = parent.transform;
				parent.transform.children.Add (transform);
			}
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public string path {
			get { return transform.parent == null ? name : transform.parent.gameObject.path + "/" + name; }
		}

		/// <summary>
		/// This only sets the flag, unlike Unity, which runs Awake and OnEnable at once when an
		/// object first becomes active. Here Awake waits for the next Step.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component
		{
			T component = (T)Activator.CreateInstance (typeof(T), true);
			component.gameObject = this;
			components.Add (component);
			if (!Engine.building && component is MonoBehaviour behaviour && activeInHierarchy)
				Engine.Awake (behaviour);
			return component;
		}

		// Among live, active objects; a path such as "cone_top1/hurdle" names the end of an object's path.
		public static GameObject Find (string name)
		{
			return Engine.Live ().FirstOrDefault (o => ("/" + o.path).EndsWith ("/" + name));
		}

		// Calls the method on each behaviour that has it, with the value turned into its parameter's
		// type; a method that returns IEnumerator starts as a coroutine. Says whether any had it.
		public bool SendMessage (string method, object value = null)
		{
			bool found = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				MethodInfo info = behaviour.GetType ().GetMethod (method, Engine.methods);
				if (info == null)
					continue;
				found = true;
				object[] args = info.GetParameters ().Select (p => p.ParameterType.IsInstanceOfType (value) ? value : Convert.ChangeType (value, p.ParameterType)).ToArray ();
				if (Engine.Call (behaviour, info, args) is IEnumerator routine)
					behaviour.StartCoroutine (routine);
			}
			return found;
		}

		internal void DestroyTree ()
		{
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.DestroyTree ();
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
			transform.parent?.children.Remove (transform);
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Only the parents' positions are added, unlike Unity, which also applies each
			// parent's rotation and scale. The rotation field above is likewise plain and is not
			// combined with the parents' rotations.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class RectTransform : Transform
	{
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void Invoke (string method, float time)
		{
			InvokeRepeating (method, time, 0f);
		}

		public void InvokeRepeating (string method, float time, float repeatRate)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = method, due = Time.time + time, repeat = repeatRate, frame = Engine.frame });
		}

		public void CancelInvoke ()
		{
			Engine.timers.RemoveAll (t => t.owner == this && t.method != null);
		}

		// Runs the coroutine to its first yield at once.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (new Engine.Timer { owner = this, routine = routine });
		}
	}

	// The engine's part that the start plays: scene builders, the frame step and the tap.
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
			public int frame;
		}

		internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Timer> timers = new List<Timer> ();
		internal static bool building, tapped;
		internal static int frame;
		internal static string scene, nextScene;
		internal static AsyncOperation loading;

		public static IEnumerable<GameObject> Live ()
		{
			return objects.Where (o => o.activeInHierarchy).ToList ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return Live ().SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		public static void Tap ()
		{
			tapped = true;
		}

		// One frame: a pending scene loads, the clock and physics move on, behaviours get Start
		// once and Update, then due Invokes and coroutines run.
		public static void Step ()
		{
			if (loading != null && loading.allowSceneActivation) {
				Load (loading.scene);
				loading.progress = 1f;
				loading.isDone = true;
				loading = null;
			}
			if (nextScene != null)
				Load (nextScene);
			frame++;
			Time.time = frame * Time.deltaTime;
			Input.mouseDown = tapped;
			tapped = false;
			// Bodies move once per Step, before Update, and collide with nothing. Unity moves them
			// in fixed steps of their own with collisions. Here triggers come only from the "hit"
			// and "leave" commands.
			foreach (Rigidbody body in Live ().Select (o => o.GetComponent<Rigidbody> ()).Where (b => b != null)) {
				body.velocity.y += Rigidbody.gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<MonoBehaviour> behaviours = Behaviours ();
			foreach (MonoBehaviour behaviour in behaviours) {
				Awake (behaviour);
				if (!behaviour.started && !behaviour.destroyed) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
				Call (behaviour, "Update");
			foreach (Timer timer in timers.Where (t => t.due <= Time.time && t.frame < frame).ToList ()) {
				if (timer.owner.destroyed || !timers.Contains (timer)) {
					timers.Remove (timer);
				} else if (timer.routine != null) {
					Resume (timer);
				} else {
					timer.due += timer.repeat;
					timer.frame = frame;
					if (timer.repeat <= 0f)
						timers.Remove (timer);
					Call (timer.owner, timer.method);
				}
			}
			Input.mouseDown = false;
		}

		static void Load (string name)
		{
			nextScene = null;
			foreach (GameObject o in objects.Where (o => o.transform.parent == null && !o.kept).ToList ())
				o.DestroyTree ();
			scene = name;
			building = true;
			scenes [name] ();
			building = false;
			foreach (MonoBehaviour behaviour in Behaviours ())
				Awake (behaviour);
		}

		internal static void Awake (MonoBehaviour behaviour)
		{
			if (!behaviour.awoken && !behaviour.destroyed) {
				behaviour.awoken = true;
				Call (behaviour, "Awake");
			}
		}

		internal static void Resume (Timer timer)
		{
			timers.Remove (timer);
			try {
				if (!timer.routine.MoveNext ())
					return;
			} catch (Exception e) {
				Console.WriteLine (e);
				return;
			}
			timer.frame = frame;
			timer.due = Time.time + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0f);
			timers.Add (timer);
		}

		static void Call (MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.destroyed ? null : behaviour.GetType ().GetMethod (method, methods, Type.EmptyTypes);
			if (info != null)
				Call (behaviour, info, null);
		}

		// As in the engine, an exception in a script is written out and the game goes on.
		internal static object Call (MonoBehaviour behaviour, MethodInfo info, object[] args)
		{
			try {
				return info.Invoke (behaviour, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
				return null;
			}
		}
	}
}
