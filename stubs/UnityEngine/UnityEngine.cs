// A plain stand-in for the Unity engine, which can't be had here: only what the scripts and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : System.Attribute {}

	public class Object {
		public string name;
		public static void Destroy(GameObject obj){ obj.destroyed = true; }
		/// <summary>
		/// The rotation is ignored here, unlike Unity, which applies it to the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject clone = original.Clone(null);
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag;
		internal bool activeSelf = true;
		internal bool destroyed;
		public Transform transform = new();
		internal List<Component> components = new();
		public GameObject(string name){
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}
		GameObject parent => transform.parent?.gameObject;
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
		internal bool gone => destroyed || (parent != null && parent.gone);
		public void SetActive(bool value){ activeSelf = value; }
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() {
			T component = new T{ gameObject = this };
			components.Add(component);
			return component;
		}
		internal GameObject Clone(Transform parent){
			GameObject clone = new(name){ tag = tag, activeSelf = activeSelf };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			// Components are shallow copies, so fields pointing into the original keep pointing
			// there. Unity instead redirects such references to the clone's own parts.
			clone.components = components.Select(c => c.Copy(clone)).ToList();
			Engine.objects.Where(o => o.transform.parent == transform).ToList().ForEach(o => o.Clone(clone.transform));
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy(GameObject owner){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		/// <summary>
		/// Coroutines here keep running after their object is destroyed or deactivated, until a
		/// level load clears them. Unity stops them in both cases.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){ Engine.Resume(routine); }
	}

	public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

	public class Transform {
		internal GameObject gameObject;
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value + parent.position * -1; }
		}
		public void Translate(Vector3 translation){ localPosition = localPosition + translation; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new();
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Quaternion { public static Quaternion identity; }

	public static class Time { public static float deltaTime; }

	public static class Input { public static bool anyKeyDown; }

	public static class Random {
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for one run, unlike Unity, which keeps them on disk between
		/// runs.
		/// </summary>
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value){ ints[key] = value; }
	}

	public static class Application {
		public static int loadedLevel;
		internal static int? levelToLoad;
		public static void LoadLevel(int index){ levelToLoad = index; }
		/// <summary>
		/// Prints the address where Unity would open it.
		/// </summary>
		public static void OpenURL(string url){ System.Console.WriteLine("open " + url); }
	}

	public struct Bounds { public Vector3 size; }

	public class Renderer : Component { public Bounds bounds; }

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Sprite : Object {}

	// no animations here
	public class Animator : Behaviour {
		public void SetTrigger(string name){}
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector3 velocity;
		// a force acts for one step
		public void AddForce(Vector2 force){ velocity = velocity + new Vector3(force.x, force.y, 0) * Time.deltaTime; }
		internal void Step(float step){
			velocity.y -= 9.81f * gravityScale * step;
			transform.Translate(velocity * step);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new(1, 1);
		internal bool Touches(Collider2D other){
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public class BoxCollider2D : Collider2D {}

	public class Collision2D { public GameObject gameObject; }

	public enum AudioRolloffMode { Linear }

	public class AudioClip : Object {}

	// no sound device: Play prints the clip's name; a blank clip ends at once unless it loops
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, playOnAwake, isPlaying;
		public float volume;
		public AudioRolloffMode rolloffMode;
		public void Play(){
			isPlaying = loop;
			System.Console.WriteLine("sound: " + clip.name);
		}
		public void Pause(){ isPlaying = false; }
	}

	// what Unity does between frames
	public static class Engine {
		public static List<GameObject> objects = new();
		public static Dictionary<int, System.Action> levels = new();
		static List<(IEnumerator routine, float until)> routines = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();
		static float time;
		public static void Frame(float step){
			time += step;
			Time.deltaTime = step;
			if(Application.levelToLoad is int level){
				Application.levelToLoad = null;
				objects.Clear();
				routines.Clear();
				Application.loadedLevel = level;
				levels[level]();
			}
			Run("Start");
			Run("FixedUpdate");
			foreach(Rigidbody2D body in Live<Rigidbody2D>()){
				body.Step(step);
			}
			Collide();
			Run("Update");
			foreach(var waiting in routines.Where(r => r.until <= time).ToList()){
				routines.Remove(waiting);
				Resume(waiting.routine);
			}
			objects.RemoveAll(o => o.gone);
			Input.anyKeyDown = false;
		}
		internal static void Resume(IEnumerator routine){
			if(routine.MoveNext()){
				routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}
		static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		// Start once, the others once started
		static void Run(string method){
			// Awake and OnEnable are never called here, unlike Unity, which calls them before
			// Start.
			foreach(MonoBehaviour script in Live<MonoBehaviour>().Where(s => s.enabled && s.started != (method == "Start"))){
				script.started = true;
				Call(script, method);
			}
		}
		static void Call(MonoBehaviour script, string method, params object[] args){
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}
		// once when a pair starts touching, on the scripts of both objects
		static void Collide(){
			// Colliders here never push each other apart and report contacts even without a
			// Rigidbody2D. Unity blocks solid colliders and needs a Rigidbody2D for these
			// messages.
			List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Collider2D a = colliders[i], b = colliders[j];
					if(a.gameObject != b.gameObject && a.Touches(b) && now.Add((a, b)) && !touching.Contains((a, b))){
						Send(a, b);
						Send(b, a);
					}
				}
			}
			touching = now;
		}
		static void Send(Collider2D to, Collider2D other){
			bool trigger = to.isTrigger || other.isTrigger;
			foreach(MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList()){
				Call(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D{ gameObject = other.gameObject });
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call){ calls += call; }
		public void Invoke(){ calls?.Invoke(); }
	}

	public class UnityEvent<T0> {
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call){ calls += call; }
		public void Invoke(T0 arg0){ calls?.Invoke(arg0); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Button : Behaviour { public UnityEvent onClick = new(); }

	public class Toggle : Behaviour {
		public UnityEvent<bool> onValueChanged = new();
		bool value = true;
		public bool isOn {
			get => value;
			set { if(this.value != value){ this.value = value; onValueChanged.Invoke(value); } }
		}
	}

	public class Image : Behaviour { public Sprite sprite; }

	public class Text : Behaviour { public string text; }
}
