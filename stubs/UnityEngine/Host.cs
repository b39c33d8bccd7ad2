// Stand-in for the Unity engine: the host's side, which Unity itself and a scene file would do.
// Host is the stand-in's own small API, not Unity's: load a scene built in code, run a frame,
// set the screen, press the mouse or a key, pause or resume the app, drop every object of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

		static double now;

		static bool loading;

		// Builds a scene the way Unity loads one: every object is in place before the first Awake.
		public static void Load(Action build)
		{
			Clear();
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
						Wake(mb);
		}

		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			invokes.Clear();
			Input.EndFrame();
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void PressMouse(Vector2 position)
		{
			Input.mousePosition = position;
			Input.mouseDown = true;
		}

		public static void MoveMouse(Vector2 position)
		{
			Input.mousePosition = position;
		}

		public static void ReleaseMouse(Vector2 position)
		{
			Input.mousePosition = position;
			Input.mouseUp = true;
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		// The app goes to the background or comes back: Unity tells every running behaviour.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Running<MonoBehaviour>())
				mb.Call("OnApplicationPause", paused);
		}

		// One frame: Start, Update, due invokes, LateUpdate, OnGUI, then the one-frame input is cleared.
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach (AudioSource audio in Running<AudioSource>())
				if (audio.isPlaying)
					audio.time += deltaTime;
			foreach (MonoBehaviour mb in Running<MonoBehaviour>())
				if (!mb.started)
				{
					mb.started = true;
					mb.Call("Start");
				}
			foreach (MonoBehaviour mb in Running<MonoBehaviour>())
				mb.Call("Update");
			foreach (var invoke in invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToArray())
			{
				invokes.Remove(invoke);
				invoke.owner.Call(invoke.method);
			}
			foreach (MonoBehaviour mb in Running<MonoBehaviour>())
				mb.Call("LateUpdate");
			foreach (MonoBehaviour mb in Running<MonoBehaviour>())
				mb.Call("OnGUI");
			Input.EndFrame();
		}

		public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds; t += deltaTime)
				RunFrame(deltaTime);
		}

		static T[] Running<T>() where T : Behaviour
		{
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<T>())
				.Where(b => b.enabled && !b.destroyed && (b is not MonoBehaviour mb || mb.awoken)).ToArray();
		}

		// Awake once, then OnEnable, when a behaviour first becomes active outside a scene load.
		internal static void Wake(MonoBehaviour mb)
		{
			if (loading)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				mb.Call("Awake");
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy)
				mb.Call("OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				Wake(mb);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static void Remove(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform)
				Remove(child.gameObject);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add((owner, method, now + time));
		}

		internal static void CancelInvokes(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => i.owner == owner);
		}
	}
}
