// Stand-in for the Unity engine's built-in components and assets: Camera, Rigidbody, Collider,
// MeshRenderer, Material, ParticleSystem, TrailRenderer, AudioSource, Animator, Texture2D and Sprite.
// They hold state only: nothing is rendered, heard or simulated. The camera projects for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		// The camera tagged MainCamera.
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

		// Perspective projection to pixels; z is the distance along the camera's forward axis.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = 1 / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((p.x * f / aspect / p.z + 1) * 0.5f * Screen.width, (p.y * f / p.z + 1) * 0.5f * Screen.height, p.z);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			// A null camera throws here, while Unity treats a null camera as a screen-space
			// overlay and returns the world point's x and y unchanged.
			return cam.WorldToScreenPoint(worldPoint);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public class Collider : Component
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		internal Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
		}

		public Color GetColor(string name)
		{
			m_Colors.TryGetValue(name, out Color color);
			return color;
		}

		public void SetColor(string name, Color value) { m_Colors[name] = value; }
	}

	public class MeshRenderer : Behaviour
	{
		internal Material[] m_Materials = new Material[0];
		bool m_Instanced;

		public bool receiveShadows { get; set; }

		// The first read gives the renderer its own copies, named "X (Instance)".
		public Material[] materials {
			get {
				if (!m_Instanced) {
					m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
					m_Instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); m_Instanced = false; }
		}

		public Material material {
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new[] { value }; }
		}
	}

	public class ParticleSystem : Component
	{
		Gradient m_ColorOverLifetime;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule { m_System = this }; } }

		public struct ColorOverLifetimeModule
		{
			internal ParticleSystem m_System;

			public Gradient color {
				get { return m_System.m_ColorOverLifetime; }
				set { m_System.m_ColorOverLifetime = value; }
			}
		}
	}

	public class TrailRenderer : Component
	{
		public float time { get; set; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; }
		public float volume { get; set; } = 1;
		public float panStereo { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public float normalizedTime { get; internal set; }

		public bool IsName(string name) { return m_Name == name; }
	}

	// SetTrigger starts the state of that name, which runs for one second; before any the state is
	// Idle. m_Clips stands in for the clips' keys: each state shows its object and hides the others'.
	public class Animator : Behaviour
	{
		internal Dictionary<string, GameObject> m_Clips = new Dictionary<string, GameObject>();
		string m_State = "Idle";
		float m_StartedAt;

		public void SetTrigger(string name)
		{
			m_State = name;
			m_StartedAt = Time.time;
			foreach (KeyValuePair<string, GameObject> clip in m_Clips) {
				clip.Value.SetActive(clip.Key == name);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State, normalizedTime = Time.time - m_StartedAt };
		}
	}

	public class Sprite : Object
	{
	}

	// Blank pixels; EncodeToPNG writes a real PNG of them.
	public class Texture2D : Object
	{
		readonly int m_Width, m_Height;

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		/// <summary>
		/// Copies nothing here, so the texture stays blank, while Unity reads the given rectangle
		/// of the active render target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + m_Width * 4];
				for (int y = 0; y < m_Height; y++) {
					z.Write(row, 0, row.Length);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			foreach (int v in new[] { m_Width, m_Height }) {
				header.Write(BigEndian(v), 0, 4);
			}
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static byte[] BigEndian(int v) { return BigEndian((uint)v); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
				}
			}
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(body, 0, body.Length);
			s.Write(BigEndian(~crc), 0, 4);
		}
	}
}
