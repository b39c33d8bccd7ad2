// Stand-in for the Unity engine: the UI, scene and event-system parts that the scripts use.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;

		// A UI object is made with a RectTransform: new GameObject(name, typeof(RectTransform)).
		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The stand-in's own: the last scene asked for; loading it is the host's part.
		public static string loadedScene { get; private set; }

		public static void LoadScene(string sceneName)
		{
			loadedScene = sceneName;
			Console.WriteLine("LoadScene: " + sceneName);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		public GameObject currentSelectedGameObject;

		private void OnEnable()
		{
			current = this;
		}
	}
}
