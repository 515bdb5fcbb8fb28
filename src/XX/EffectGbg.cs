using UnityEngine;
namespace XX
{
	/// <summary>
	/// An Effect that draws into a Color32 bitmap (the background of GBG) instead of meshes.
	/// </summary>
	public class EffectGbg : Effect
	{
		public BM BmBuffer;
		public bool auto_clear;
		public float base_pos_x;
		public float base_pos_y;
		public float ppu;
		public int bmw;
		public int bmh;
		private unsafe Color32* Pt;
		public override void initEffect(Camera Cam)
		{
			base.initEffect(Cam);
			this.BmBuffer = new BM();
		}
		public bool isActive()
		{
			return this.AItem.Count > 0;
		}
		/// <summary>
		/// With convert_pos, x and y are world units turned into bitmap pixels from base_pos.
		/// </summary>
		public EffectItem setEGbg(string etype, float x, float y, float z, int time, int saf, bool convert_pos)
		{
			if (convert_pos)
			{
				x = (x - this.base_pos_x) * this.ppu;
				y = (y - this.base_pos_y) * this.ppu;
			}
			return base.setDef(EffectItemGbg.ODef, etype, x, y, z, time, saf);
		}
		/// <summary>
		/// Draws every item into the bmw x bmh bitmap at P (row 0 at the bottom), advancing them by
		/// progress frames; auto_clear empties the bitmap first.
		/// </summary>
		public unsafe void runDrawPointer(Color32* P, int progress)
		{
			this.BmBuffer.setPointer(P, this.bmw, this.bmh);
			this.Pt = P;
			if (this.auto_clear)
			{
				int len = this.bmw * this.bmh;
				for (int i = 0; i < len; i++)
				{
					P[i] = default(Color32);
				}
			}
			base.runItems((float)progress);
		}
		/// <summary>
		/// Lays C over one pixel (outside the bitmap nothing happens).
		/// </summary>
		public unsafe void Dot(int x, int y, Color32 C)
		{
			if (x >= 0 && y >= 0 && x < this.bmw && y < this.bmh)
			{
				BM.blendPixel(this.Pt + (y * this.bmw + x), C, false);
			}
		}
	}
}
