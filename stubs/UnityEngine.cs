// Stand-in for the Unity engine (namespace UnityEngine), which can't run here: only the members the game calls.
// It keeps a scene of objects, sends Unity's messages and runs coroutines; nothing is rendered, and scenes are
// not written: the host (example/, the tests) makes their objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		private static int waking;
		private static List<Object> dying = new List<Object>();
		
		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}
		
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (!a && !b);
		}
		
		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
		
		/// <summary>
		/// Only component types are copied, each made anew with default fields, and the transform's
		/// values are not; Unity copies field values and children too.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach(Component component in source.components)
			{
				copy.AddComponent(component.GetType());
			}
			return copy;
		}
		
		//As in Unity, an object destroyed while it wakes goes at the end of that frame, after its OnEnable
		public static void Destroy(Object obj)
		{
			if(waking > 0)
			{
				dying.Add(obj);
			}
			else
			{
				// Outside a wake the object goes at once, unlike Unity, which always delays
				// destruction until after the current Update loop.
				obj.Remove();
			}
		}
		
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
		
		internal virtual void Remove()
		{
			destroyed = true;
		}
		
		internal static void Send(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(component, null);
			}
		}
		
		internal static void Wake(Component component)
		{
			waking++;
			if(!component.awake)
			{
				component.awake = true;
				Send(component, "Awake");
			}
			Send(component, "OnEnable");
			waking--;
			if(waking == 0)
			{
				List<Object> due = dying;
				dying = new List<Object>();
				foreach(Object obj in due)
				{
					obj.Remove();
				}
			}
		}
	}
	
	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		private bool active;
		public string tag;
		public Transform transform;
		
		public GameObject(string name) : this(name, true)
		{
		}
		
		//A prefab that Resources loads is not in the scene and stays inactive
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			active = inScene;
			if(inScene)
			{
				scene.Add(this);
			}
		}
		
		public static GameObject Find(string name)
		{
			return scene.Find(go => go.active && go.name == name);
		}
		
		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined simply matches nothing here, unlike Unity, which throws.
			return scene.Find(go => go.active && go.tag == tag);
		}
		
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
		
		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if(active)
			{
				Wake(component);
			}
			return component;
		}
		
		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}
		
		public void SetActive(bool value)
		{
			if(value == active)
			{
				return;
			}
			active = value;
			foreach(Component component in components.ToArray())
			{
				if(value)
				{
					Wake(component);
				}
				else
				{
					Send(component, "OnDisable");
				}
			}
		}
		
		/// <summary>
		/// Components get OnDisable but never OnDestroy, which Unity sends to each of them when an
		/// object is destroyed.
		/// </summary>
		internal override void Remove()
		{
			SetActive(false);
			foreach(Component component in components)
			{
				component.destroyed = true;
			}
			destroyed = true;
			scene.Remove(this);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake;
		
		public Transform transform
		{
			get { return gameObject.transform; }
		}
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}
	
	public class MonoBehaviour : Component
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}
		
		private static float time;
		private static List<Routine> routines = new List<Routine>();
		
		public void StartCoroutine(IEnumerator routine)
		{
			Step(this, routine);
		}
		
		private static void Step(MonoBehaviour owner, IEnumerator body)
		{
			if(body.MoveNext())
			{
				WaitForSeconds wait = body.Current as WaitForSeconds;
				// Any yield other than WaitForSeconds, null included, is due at once, so the
				// routine resumes within the same AdvanceTime call rather than a frame later as in
				// Unity.
				routines.Add(new Routine { owner = owner, body = body, due = time + (wait != null ? wait.seconds : 0) });
			}
		}
		
		//Not a Unity name: the host's frame loop. Advances game time and runs, in time order, the coroutines that come due;
		//those of destroyed objects are dropped, as in Unity
		public static void AdvanceTime(float seconds)
		{
			float end = time + seconds;
			while(true)
			{
				Routine next = null;
				foreach(Routine routine in routines)
				{
					if(routine.due <= end && (next == null || routine.due < next.due))
					{
						next = routine;
					}
				}
				if(next == null)
				{
					break;
				}
				routines.Remove(next);
				time = Math.Max(time, next.due);
				// Only destruction stops a coroutine here; Unity also stops the coroutines of an
				// object that is deactivated.
				if(next.owner)
				{
					Step(next.owner, next.body);
				}
			}
			time = end;
		}
		
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}
	
	public class WaitForSeconds
	{
		public float seconds;
		
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
	
	public class Transform : Component
	{
		/// <summary>
		/// A plain field: setting it neither lists the object under the parent nor ties its
		/// activity to the parent's, as Unity's hierarchy does.
		/// </summary>
		public Transform parent;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition;
	}
	
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	
	public class AudioSource : Component
	{
	}
	
	public class AudioListener : Component
	{
	}
	
	public class TextMesh : Component
	{
		public string text;
	}
	
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
	
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
	
	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer
	}
	
	public static class Application
	{
		//The host sets it, as a device would
		public static RuntimePlatform platform;
		public static string loadedLevelName = string.Empty;
		
		//A loaded scene is empty but for the objects kept by DontDestroyOnLoad
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach(GameObject go in GameObject.scene.ToArray())
			{
				if(!go.kept)
				{
					go.Remove();
				}
			}
		}
	}
	
	//Held in memory for the run
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();
		
		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}
		
		public static string GetString(string key)
		{
			object value;
			prefs.TryGetValue(key, out value);
			return value as string ?? string.Empty;
		}
		
		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}
		
		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}
		
		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}
		
		public static void Save()
		{
		}
		
		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}
	
	//Loads the prefabs that the game ships as Resources/<name>.prefab beside the built game: one component class name a line
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			if(!File.Exists(file))
			{
				return null;
			}
			GameObject prefab = new GameObject(path, false);
			foreach(string line in File.ReadAllLines(file))
			{
				if(line.Trim().Length > 0)
				{
					prefab.AddComponent(Type.GetType(line.Trim(), true));
				}
			}
			return prefab;
		}
		
		public static void UnloadUnusedAssets()
		{
		}
	}
	
	public static class SystemInfo
	{
		//This machine's unless the host sets another, as a device would
		public static string operatingSystem = RuntimeInformation.OSDescription;
	}
	
	[Flags]
	public enum NotificationType
	{
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}
	
	public class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
		public bool hasAction;
	}
	
	public static class NotificationServices
	{
		public static NotificationType enabledNotificationTypes;
		public static List<LocalNotification> scheduledLocalNotifications = new List<LocalNotification>();
		
		public static void RegisterForNotificationTypes(NotificationType notificationTypes)
		{
			enabledNotificationTypes = notificationTypes;
		}
		
		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			scheduledLocalNotifications.Add(notification);
		}
		
		public static void CancelAllLocalNotifications()
		{
			scheduledLocalNotifications.Clear();
		}
	}
	
	//Game Center through Unity's Social API
	public class LocalUser
	{
		public bool authenticated;
		
		/// <summary>
		/// Sign-in always succeeds at once here; Unity's goes through the platform and may report
		/// failure.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
	
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		//Not a Unity name: the progress reported for each achievement
		public static Dictionary<string, double> reported = new Dictionary<string, double>();
		
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reported[achievementID] = progress;
			callback(true);
		}
	}
}
