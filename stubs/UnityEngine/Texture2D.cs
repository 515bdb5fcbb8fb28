// Stand-in for Unity's Texture2D: a size and its pixels (kept, never drawn).
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		private Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain)
		{
		}

		public void SetPixels32(Color32[] colors)
		{
			this.pixels = (Color32[])colors.Clone();
		}

		// Uploads to the GPU in Unity; here the pixels are already kept.
		public void Apply()
		{
		}

		// Width and height from a PNG's IHDR chunk.
		internal static void PngSize(byte[] data, out int w, out int h)
		{
			w = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			h = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
		}
	}
}
