// Stand-in for Unity's cameras and drawn things: Camera, renderers, Material, Shader, textures,
// Sprite, Mesh, TextMesh, ParticleSystem and CommandBuffer. Nothing is drawn; they hold their state.
using System.Collections.Generic;
using UnityEngine.Hosting;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4 }
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public sealed class Camera : Behaviour
	{
		internal List<KeyValuePair<CameraEvent, CommandBuffer>> buffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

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

		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { buffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer)); }
		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { buffers.RemoveAll(b => b.Key == evt && b.Value == buffer); }
		public void RemoveAllCommandBuffers() { buffers.Clear(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		public Material material
		{
			get
			{
				if (sharedMaterial == null)
					sharedMaterial = new Material((Shader)null);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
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
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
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
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Mesh : Object
	{
		Dictionary<int, int[]> indices = new Dictionary<int, int[]>();

		public Vector3[] vertices { get; set; }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { this.indices[submesh] = indices; }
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
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
	}
}

namespace UnityEngine.Rendering
{
	public enum CameraEvent { AfterForwardOpaque = 4 }

	// Records its commands; nothing runs them.
	public class CommandBuffer
	{
		List<string> commands = new List<string>();

		public void Clear() { commands.Clear(); }
		public void SetGlobalMatrix(int nameID, Matrix4x4 value) { commands.Add("SetGlobalMatrix " + nameID); }
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { commands.Add("GetTemporaryRT " + nameID); }
		public void SetRenderTarget(int nameID) { commands.Add("SetRenderTarget " + nameID); }
		public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { commands.Add("ClearRenderTarget"); }
		public void DrawRenderer(Renderer renderer, Material material) { commands.Add("DrawRenderer " + renderer.name); }
		public void ReleaseTemporaryRT(int nameID) { commands.Add("ReleaseTemporaryRT " + nameID); }
	}
}
