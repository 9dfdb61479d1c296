// Stand-in for Unity's built-in components and assets: colliders, Rigidbody, Renderer, Material, Shader, Mesh, MeshFilter,
// ParticleEmitter, AudioSource, Camera, Texture, TextAsset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126 }

	public enum ForceMode { Force, Acceleration }

	/// <summary>
	/// Nothing moves the body in this stub. AddForce ignores the mode, unlike Unity, which divides
	/// by mass for ForceMode.Force.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;

		// One fixed step of Unity's default 0.02 s.
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * 0.02f; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// This stub returns a new shader for any name, unlike Unity, which returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { shader = source.shader; name = source.name; values = new Dictionary<string, object>(source.values); }

		public void SetColor(string property, Color color) { values[property] = color; }
		public Color GetColor(string property) { return values.ContainsKey(property) ? (Color)values[property] : Color.white; }
		public void SetFloat(string property, float value) { values[property] = value; }
		public float GetFloat(string property) { return values.ContainsKey(property) ? (float)values[property] : 0; }
		public void SetTextureOffset(string property, Vector2 offset) { values[property + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string property) { return values.ContainsKey(property + "_Offset") ? (Vector2)values[property + "_Offset"] : new Vector2(0, 0); }
		public void SetTextureScale(string property, Vector2 scale) { values[property + "_Scale"] = scale; }
		public Vector2 GetTextureScale(string property) { return values.ContainsKey(property + "_Scale") ? (Vector2)values[property + "_Scale"] : new Vector2(1, 1); }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		Material current;
		bool instanced;

		public Material sharedMaterial { get { return current; } set { current = value; instanced = false; } }

		// Like Unity, the first use of .material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced) { current = current == null ? new Material() : new Material(current); instanced = true; }
				return current;
			}
		}

		internal override void Cloned() { instanced = false; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission, minEnergy, maxEnergy;
		public Vector3 localVelocity;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int timesPlayed;
		public void Play() { timesPlayed++; }
	}

	// Orthographic, looking along +z; orthographicSize is half the view's height in world units.
	public class Camera : Behaviour
	{
		public float orthographicSize = 25;
		public float nearClipPlane = 0.3f;
		float customAspect;

		/// <summary>
		/// This stub returns the first object with any Camera, unlike Unity, which wants an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in PlayerLoop.objects)
					if (go.camera != null) return go.camera;
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return customAspect > 0 ? customAspect : pixelWidth / (float)pixelHeight; } set { customAspect = value; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, eye.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, eye.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), new Vector3(0, 0, 1)); }
		public Ray ViewportPointToRay(Vector3 p) { return ScreenPointToRay(new Vector3(p.x * pixelWidth, p.y * pixelHeight, 0)); }
	}
}
