//Stand-in for the Unity engine (UnityEngine), so that the menu runs outside it: only what the menu calls, plus the
//engine's own part for a scene: making objects, adding components, calling a script's methods by name and holding a key
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class GameObject {
		public string name;
		//The objects below this one in the scene
		public readonly List<GameObject> children = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
		}
		public bool activeSelf {
			get { return active; }
		}
		public void SetActive(bool value) {
			active = value;
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() {
			foreach (Component item in components) {
				if (item is T found) {
					return found;
				}
			}
			return default(T);
		}
		//Looks at the object itself, then its children
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int a = 0; found == null && a < children.Count; a++) {
				found = children[a].GetComponentInChildren<T>();
			}
			return found;
		}
		//Calls the method of that name, private ones too, on each script of the object, as the engine does for Start,
		//Update and a button's onClick; an exception in it is logged and the engine goes on
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (Component item in components) {
				MethodInfo method = item is MonoBehaviour ? item.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (method == null) {
					continue;
				}
				received = true;
				try {
					method.Invoke(item, value == null ? null : new[] { value });
				} catch (TargetInvocationException e) {
					Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				} catch (Exception) {
					Debug.Log("Failed to call function " + methodName + " of class " + item.GetType().Name + " with " + (value ?? "no argument"));
				}
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}
	public class MonoBehaviour : Component {
	}

	//Saved values, kept for the run
	public static class PlayerPrefs {
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0) {
			return values.TryGetValue(key, out object value) && value is float number ? number : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}
		public static void SetInt(string key, int value) {
			values[key] = value;
		}
		public static void SetFloat(string key, float value) {
			values[key] = value;
		}
		public static void SetString(string key, string value) {
			values[key] = value;
		}
		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}
		public static void DeleteAll() {
			values.Clear();
		}
	}

	public enum KeyCode {
		Escape
	}
	public static class Input {
		//The keys held down this frame
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return heldKeys.Contains(key);
		}
	}

	public static class Application {
		public static event Action quitting;

		//Tells who listens that the game quits, without ending the process
		public static void Quit() {
			Console.WriteLine("[Unity] Application.Quit");
			quitting?.Invoke();
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}
	public class AudioSource : Component {
		public bool mute;
	}
	public class Camera : Component {
		//The camera made last is the main one
		public static Camera main { get; private set; }

		public Camera() {
			main = this;
		}
	}

	public static class QualitySettings {
		private static int level;

		public static void SetQualityLevel(int index) {
			level = index;
		}
		public static int GetQualityLevel() {
			return level;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	//Hands each call to the active platform
	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}
		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}
		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}
		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		//No other scene is in this build: says which one the game asks for
		public static void LoadScene(string sceneName) {
			Console.WriteLine("[Unity] SceneManager.LoadScene(" + sceneName + ")");
		}
	}
}
