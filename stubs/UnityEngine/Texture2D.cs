// Stand-in for Unity's Texture2D: a size and its pixels (kept, never drawn).
using System;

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

		// The pixels, bottom row first; a new texture is transparent.
		public Color32[] GetPixels32()
		{
			return (Color32[])this.Pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			Color32[] p = this.Pixels;
			Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
		}

		// Uploads to the GPU in Unity; here the pixels are already where GetPixels32 reads them.
		public void Apply()
		{
		}

		private Color32[] Pixels
		{
			get
			{
				int n = Math.Max(0, this.width * this.height);
				if (this.pixels == null || this.pixels.Length != n)
				{
					this.pixels = new Color32[n];
				}
				return this.pixels;
			}
		}

		internal void Resize(int w, int h)
		{
			this.width = w;
			this.height = h;
			this.pixels = null;
		}

		// Width and height from a PNG's IHDR chunk.
		internal static bool PngSize(byte[] data, out int w, out int h)
		{
			w = h = 0;
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
			{
				return false;
			}
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}
}
