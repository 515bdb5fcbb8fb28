using UnityEngine;

namespace XX
{
	/// <summary>
	/// Frame made of a corner sprite (BL, mirrored for the other corners), a horizontal piece
	/// stretched along the lower and upper edges and a vertical piece along the left and right ones.
	/// </summary>
	public class FrameDrawer
	{
		public FrameDrawer(Texture2D Tx)
		{
			this.texture = Tx;
		}

		public Texture2D texture;
		private Sprite ImgBL;
		private Sprite ImgH;
		private Sprite ImgV;

		public FrameDrawer BL(Sprite Img)
		{
			this.ImgBL = Img;
			return this;
		}

		public FrameDrawer H(Sprite Img)
		{
			this.ImgH = Img;
			return this;
		}

		public void V(Sprite Img)
		{
			this.ImgV = Img;
		}

		/// <summary>
		/// Draws the frame of a w x h rect centred on x, y (pixels) into Md.
		/// </summary>
		public void DrawTo(MeshDrawer Md, int x, int y, float w, float h)
		{
			float l = x - w / 2f, b = y - h / 2f, r = x + w / 2f, t = y + h / 2f;
			float cw = this.ImgBL.rect.width, chh = this.ImgBL.rect.height;
			Md.initForImg(this.ImgBL);
			Md.RectBLFlip(l, b, cw, chh, false, false);
			Md.RectBLFlip(r - cw, b, cw, chh, true, false);
			Md.RectBLFlip(l, t - chh, cw, chh, false, true);
			Md.RectBLFlip(r - cw, t - chh, cw, chh, true, true);
			float hh = this.ImgH.rect.height;
			Md.initForImg(this.ImgH);
			Md.RectBLFlip(l + cw, b, w - cw * 2f, hh, false, false);
			Md.RectBLFlip(l + cw, t - hh, w - cw * 2f, hh, false, true);
			float vw = this.ImgV.rect.width;
			Md.initForImg(this.ImgV);
			Md.RectBLFlip(l, b + chh, vw, h - chh * 2f, false, false);
			Md.RectBLFlip(r - vw, b + chh, vw, h - chh * 2f, true, false);
		}
	}
}
