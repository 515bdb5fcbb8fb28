// Stand-in for Unity's ImageConversion: a PNG gives the texture its size (the pixels stay blank).

namespace UnityEngine
{
	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			int w, h;
			Texture2D.PngSize(data, out w, out h);
			tex.width = w;
			tex.height = h;
			return true;
		}
	}
}
