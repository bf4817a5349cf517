// Stand-in for Unity's cameras and drawn things: Camera, renderers, Material, Shader, textures,
// Sprite, Mesh, TextMesh, ParticleSystem and CommandBuffer. Nothing is drawn; they hold only the
// state that is read back.
using System.Collections.Generic;
using UnityEngine.Hosting;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public enum FilterMode { Bilinear = 1 }
	public enum RenderTextureFormat { RGB565 = 4 }
	public enum MeshTopology { Lines = 3 }

	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		internal override void Added() { Host.cameras.Add(this); }

		// The enabled camera of the scene tagged (or named) MainCamera.
		public static Camera main
		{
			get
			{
				Host.cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in Host.cameras)
					if (c.isEnabled && c.gameObject.activeInHierarchy && c.gameObject.InScene && (c.tag == "MainCamera" || c.name == "MainCamera"))
						return c;
				return null;
			}
		}

		// A plain orthographic view: the camera's x and y, orthographicSize units to half the height.
		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		/// <summary>
		/// This always maps orthographically, even when orthographic is false, and ignores rect.
		/// Unity uses the camera's projection and viewport.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, 0f);
			return new Ray(transform.position + transform.rotation * p, transform.forward);
		}

		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
		public void RemoveAllCommandBuffers() { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		public Material material
		{
			get
			{
				// Unlike Unity, which makes and assigns a per-renderer copy of the shared
				// material, this returns sharedMaterial itself.
				if (sharedMaterial == null)
					sharedMaterial = new Material((Shader)null);
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Shader : Object
	{
		internal static Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>
		/// This always returns a new shader. Unity's Find gives null for a name it does not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
				ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader) { }

		public Texture mainTexture { get; set; }
		public void SetFloat(string name, float value) { }
		public void SetMatrix(string name, Matrix4x4 value) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	// Blank pixels; an encoded image holds only the size, so that LoadImage gets it back.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[8];
			System.BitConverter.GetBytes(width).CopyTo(data, 0);
			System.BitConverter.GetBytes(height).CopyTo(data, 4);
			return data;
		}

		public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8)
				return false;
			width = System.BitConverter.ToInt32(data, 0);
			height = System.BitConverter.ToInt32(data, 4);
			return true;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { }
		public void Optimize() { }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop(bool withChildren = true) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum CameraEvent { AfterForwardOpaque = 4 }

	// Nothing runs its commands, so none are kept.
	public class CommandBuffer
	{
		public void Clear() { }
		public void SetGlobalMatrix(int nameID, Matrix4x4 value) { }
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { }
		public void SetRenderTarget(int nameID) { }
		public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public void DrawRenderer(Renderer renderer, Material material) { }
		public void ReleaseTemporaryRT(int nameID) { }
	}
}
