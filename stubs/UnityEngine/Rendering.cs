// Stand-in for the Unity engine (not rebuilt): renderers, materials, text, sound and the camera.
// Nothing is drawn or heard: a sound prints what plays, and the host prints the screen as text.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + gameObject.name + " plays " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying) { Console.WriteLine("sound: " + gameObject.name + " stops"); }
			isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public float aspect = 9f / 16f;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>Screen points are world points in this stand-in.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
