// A plain stand-in for the Unity engine, which is the host and is not on this machine: only the members
// that the game's scripts call, and what the example and the tests need to drive it (Time.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only null gives false here; in Unity a destroyed object gives false too.
		/// </summary>
		public static implicit operator bool (Object o){
			return o != null;
			}

		public static Object FindObjectOfType (Type type){
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
			}
		}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject (string name){
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
			}

		public static GameObject Find (string name){
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
			}

		public void SetActive (bool value){
			activeSelf = value;
			}

		public Component AddComponent (Type type){
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
			}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
			}

		public Component GetComponent (Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
			}

		public Component GetComponent (string type){
			return components.FirstOrDefault(c => c.GetType().Name == type);
			}

		// Calls the named method on every script of this object that has one, as the engine's messages do.
		public void SendMessage (string methodName){
			foreach (var component in components.ToArray())
				component.GetType().GetMethod(methodName, Type.EmptyTypes)?.Invoke(component, null);
			}
		}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return (T)gameObject.GetComponent(typeof(T));
			}

		public Component GetComponent (string type){
			return gameObject.GetComponent(type);
			}

		public void SendMessage (string methodName){
			gameObject.SendMessage(methodName);
			}
		}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
		}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine){
			Time.Resume(new Time.Routine { body = routine });
			}
		}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
			}

		public static Vector3 operator * (Vector3 v, float f){
			return new Vector3(v.x * f, v.y * f, v.z * f);
			}
		}

	public static class Time {
		public static float deltaTime = 0.02f;

		internal class Routine { public IEnumerator body; public float wait; }
		static readonly List<Routine> routines = new List<Routine>();

		internal static void Resume (Routine routine){
			routines.Remove(routine);
			if (!routine.body.MoveNext()) return;
			routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add(routine);
			}

		// Runs one frame: every running routine moves on by one yield, once its wait is over.
		// Says whether any routine is still running.
		public static bool Frame (){
			foreach (var routine in routines.ToArray())
				if ((routine.wait -= deltaTime) < 0.0001f) Resume(routine);
			return routines.Count > 0;
			}
		}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
			}
		}

	public class WaitForFixedUpdate { }

	public static class Application {
		public static int loadedLevel;

		// Leaves the scene as the engine does: its scripts' OnDestroy runs and its objects are gone.
		public static void LoadLevel (int index){
			Console.WriteLine("Loaded level " + index);
			loadedLevel = index;
			foreach (var gameObject in GameObject.scene.ToArray())
				gameObject.SendMessage("OnDestroy");
			GameObject.scene.Clear();
			}

		/// <summary>
		/// Only prints here; in a Unity player this ends the application.
		/// </summary>
		public static void Quit (){
			Console.WriteLine("Quit");
			}
		}

	public static class Debug {
		public static void Log (object message){
			Console.WriteLine(message);
			}

		public static void LogError (object message){
			Console.Error.WriteLine(message);
			}
		}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip){
			Console.WriteLine("Played sound " + clip?.name);
			}
		}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
		}
	}
