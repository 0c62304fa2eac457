// Engine stand-in (not Unity): renderers, sprites, textures, the camera and the screen. Nothing is
// drawn; sizes, colours and pixels are kept so that the scripts read back what they wrote.
using System;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] int m_SortingOrder;
		[SerializeField] ShadowCastingMode m_CastShadows;
		[SerializeField] bool m_ReceiveShadows;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public ShadowCastingMode shadowCastingMode { get { return m_CastShadows; } set { m_CastShadows = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }

		/// <summary>World bounds: the sprite's size in units times the world scale, centred on the object.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = m_Sprite == null ? Vector3.zero : new Vector3(Math.Abs(m_Sprite.rect.width / Sprite.pixelsPerUnit * s.x), Math.Abs(m_Sprite.rect.height / Sprite.pixelsPerUnit * s.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class Sprite : Object
	{
		internal const float pixelsPerUnit = 100;
		[NonSerialized] Texture2D tex;
		[NonSerialized] internal Rect rect;

		public Texture2D texture { get { return tex; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { tex = texture, rect = rect, name = texture.name };
		}
	}

	/// <summary>Real pixels. A new texture starts light grey, (205, 205, 205, 205), as Unity's do.</summary>
	public class Texture2D : Object
	{
		[NonSerialized] readonly Color[] pixels;
		[NonSerialized] public readonly int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			Array.Fill(pixels, new Color(205 / 255f, 205 / 255f, 205 / 255f, 205 / 255f));
		}

		/// <summary>Coordinates outside the texture are clamped to its edge.</summary>
		public Color GetPixel(int x, int y)
		{
			return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		}

		/// <summary>Coordinates outside the texture are ignored.</summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }

		/// <summary>Uploads to the graphics card in Unity; there is none here.</summary>
		public void Apply() { }
	}

	public class TextAsset : Object
	{
		[NonSerialized] internal string content;

		public string text { get { return content; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The first enabled camera of an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * h * aspect, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2;
			return new Vector3(((p.x - c.x) / (h * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public static class Screen
	{
		internal static int w = 1920, h = 1080;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public class Display
	{
		public static Display main { get; } = new Display();

		public int renderingWidth { get { return Screen.width; } }
		public int renderingHeight { get { return Screen.height; } }
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>World bounds: the size times the world scale, centred on the object.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		[NonSerialized] internal bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour { }

	public class Canvas : Behaviour { }
}
