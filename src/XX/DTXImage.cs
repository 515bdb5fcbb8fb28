/*
 * Holds one queued draw from DTX: a screen rectangle, a normalized source rectangle, a tint and a
 * material. Set fills it, and Draw hands it to Graphics.DrawTexture.
 */
using UnityEngine;

namespace XX
{
	public class DTXImage
	{
        private Rect drawRc;
        private Rect srcRc;
		private Texture2D Tx;
        private Color32 Col;
        private Material Mtr;
        public DTXImage Set(DTX Base, int screen_pixel_x, int screen_pixel_y, Texture2D _Tx, int srcx, int srcy, int srcw, int srch, float scalex = 1, float scaley = 1){
            drawRc.x = screen_pixel_x;
            drawRc.y = screen_pixel_y;
            drawRc.width = srcw * scalex;
            drawRc.height = srch * scaley;

			this.Tx = _Tx;

            // DrawTexture expects the source in 0–1 texture coordinates, so srcx 64 on a 256-wide
            // texture becomes 0.25.
            srcRc.x = (float)srcx/Tx.width;
            srcRc.y = (float)srcy/Tx.height;

            srcRc.width = (float)srcw/Tx.width;
            srcRc.height = (float)srch/Tx.height;


            Col = Base.Col;
            Mtr = Base.Mtr;
            return this;
		}
		public void Draw(){
            Graphics.DrawTexture(drawRc, Tx, srcRc, 0, 0, 0, 0,
                Col, Mtr
            );
		}
	}
}
