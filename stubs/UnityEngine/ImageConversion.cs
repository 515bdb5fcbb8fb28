// Stand-in for Unity's ImageConversion: a PNG gives the texture its size (the pixels stay blank).

namespace UnityEngine
{
	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			int w, h;
			if (!Texture2D.PngSize(data, out w, out h))
			{
				return false;
			}
			tex.Resize(w, h);
			return true;
		}
	}
}
