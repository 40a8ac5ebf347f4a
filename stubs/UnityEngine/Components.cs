// Stand-in for Unity's rendering, sound, light, camera and animation components: they keep state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); }
		public Texture mainTexture { get { return values.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { values["_MainTex"] = value; } }
		public Color color { get { return values.TryGetValue("_Color", out object c) ? (Color)c : Color.white; } set { values["_Color"] = value; } }
		public Vector2 mainTextureOffset;
		public void SetTexture(string property, Texture t) { values[property] = t; }
		public void SetFloat(string property, float f) { values[property] = f; }
		public void SetColor(string property, Color c) { values[property] = c; }
		public float GetFloat(string property) { return values.TryGetValue(property, out object f) ? (float)f : 0; }
		public bool HasProperty(string property) { return property == "_Color" || property == "_MainTex" || values.ContainsKey(property); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		/// <summary>
		/// Unlike Unity, where reading material gives the renderer its own copy of the shared
		/// material, material and sharedMaterial here are one object.
		/// </summary>
		public Material material { get { return shared; } set { shared = value; } }
		public Material sharedMaterial { get { return shared; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
		public float range = 10;
		public float spotAngle = 30;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Returns true even with no clip to play, where Unity returns false.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string name) { return true; }
		public void Stop() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 16;

		/// <summary>
		/// With no camera tagged MainCamera this makes one, where Unity returns null.
		/// </summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.Scene())
					if (go.tag == "MainCamera" && go.Own<Camera>() != null)
						return go.Own<Camera>();
				GameObject cam = new GameObject("Main Camera");
				cam.tag = "MainCamera";
				return cam.AddComponent<Camera>();
			}
		}

		// Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Camera rotation and perspective projection are ignored here, unlike Unity.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}
}
