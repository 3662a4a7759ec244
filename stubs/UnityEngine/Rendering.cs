// Stand-in for Unity's engine: renderers, materials, textures and text meshes that hold values (nothing is drawn).
using System;

namespace UnityEngine
{
	public enum PrimitiveType { Cube = 3 }
	public enum TextureFormat { ARGB32 = 5 }
	public enum FilterMode { Point = 0 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material material
		{
			get { return shared.Length > 0 ? Own(0) : null; }
			set { Replace(0, value); }
		}

		public Material[] materials
		{
			get { for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			if (shared[i] != null && shared[i].owner != this)
				Replace(i, new Material(shared[i]) { owner = this });
			return shared[i];
		}

		// Copy on write: a cloned renderer may still share the array with its original.
		void Replace(int i, Material m)
		{
			var copy = new Material[Math.Max(shared.Length, i + 1)];
			shared.CopyTo(copy, 0);
			copy[i] = m;
			shared = copy;
		}

		// Placeholder art: the object's own box; a text mesh's renderer draws nothing measurable.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 size = GetComponent<TextMesh>() != null ? Vector3.zero : new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
				return new Bounds(transform.position, size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class Material : Object
	{
		internal Renderer owner;

		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Vector2 mainTextureOffset;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		// Only the main colour and the main texture's properties are kept.
		public Color GetColor(string propertyName) => propertyName == "_Color" ? color : default(Color);
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// Blocks are read and written row by row from the bottom-left; pixels outside the texture are skipped.
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (Inside(x + i, y + j)) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (Inside(x + i, y + j)) pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}

		bool Inside(int px, int py) => px >= 0 && py >= 0 && px < width && py < height;

		public void Apply(bool updateMipmaps) { }
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public Color color;
	}
}
