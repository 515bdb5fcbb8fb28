/*
 * Meter button skin that draws the Adesc entry for the meter's current index in place of its
 * title, and gives a set title 5 more units of width.
 */
using PixelLiner;
using PixelLiner.PixelLinerLib;
using UnityEngine;

namespace XX
{
    public class ButtonSkinMeterCSetter : ButtonSkinMeterNormal
    {
        public string[] Adesc;

        public ButtonSkinMeterCSetter(aBtnMeter _B, float _w = 0, float _h = 0) : base(_B, _w, _h)
        {
        }

        public override ButtonSkin setTitle(string str)
        {
            base.setTitle(str);
            if (default_title_width > 0f)
            {
                default_title_width += 5f;
            }
            return this;
        }

        protected override void DrawTitleSprite(MeshDrawer MdSpr, float x, float y, float scale = 1)
        {
            // Nothing is drawn without DefaultTitleChr or Adesc, or when the index lies past the
            // last description.
            if (DefaultTitleChr != null && Adesc != null && (int)Meter.getCurrentIndex() < Adesc.Length)
            {
                var desc = Adesc[(int)Meter.getCurrentIndex()];
                DefaultTitleChr.DrawScaleStringTo(MdSpr, desc, x, y - DefaultTitleChr.ch * scale, scale, scale, ALIGN.CENTER, ALIGNY.BOTTOM, false, 0f, 0f, null);
            }
        }
    }
}
