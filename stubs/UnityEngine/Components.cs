// Stand-in for the Unity engine: the built-in components and assets that the scripts use. It
// draws nothing and plays nothing; the state that drawing or playing would show is kept.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		// Advanced by Host.RunFrame while playing.
		public float time;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Camera : Behaviour
	{
		// The first active camera.
		public static Camera main
		{
			get
			{
				return Host.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Rigidbody : Component
	{
		public float drag;

		public Vector3 velocity;

		public Vector3 angularVelocity;
	}

	public class Collider : Component
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);

		public Shader shader;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public readonly int width;

		public readonly int height;

		readonly Color[] pixels;

		// Blank until painted.
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Coordinates outside the texture are clamped to its edge.
		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		int Index(int x, int y)
		{
			return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
		}
	}

	public class Sprite : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public Texture texture;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static Color color = new Color(1, 1, 1);

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var pivot = new System.Numerics.Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix.m = System.Numerics.Matrix4x4.CreateRotationZ(angle * Mathf.PI / 180, pivot) * GUI.matrix.m;
		}
	}

	public static class Resources
	{
		// Prefabs and art are not here: a blank asset named after the path's last part.
		public static Object Load(string path)
		{
			return new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
		}
	}

	public static class Application
	{
		// The stand-in's own: the last address asked for.
		public static string openedURL { get; private set; }

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
