/*
 * Builds a centered TextMesh on a child GameObject, then exposes chainable setters that each
 * return the same TextArea. Alignment is kept as two fields, alignx and aligny, and FineAlignment
 * combines them into one TextAnchor, so Align and AlignY can be called in either order. Size
 * converts a size value into the object's local scale instead of changing fontSize.
 */
using UnityEngine;

namespace XX
{
	public class TextArea
	{
		public TextArea(GameObject _Gob, string text = null)
		{
			this.Gob = IN.CreateGob(_Gob, "-textarea");
			this.Tm = this.Gob.AddComponent<TextMesh>();
			this.Mf = this.Gob.GetComponent<MeshRenderer>();
			this.Tm.font = MTRX.FontLogoTypeGoghic;
			// Mtr is the font's own material, so Queue's renderQueue change reaches every text
			// drawn with that material.
			this.Mtr = this.Tm.font.material;
			this.Mf.materials = new Material[] { this.Mtr };
			this.Tm.fontSize = 100;
			this.Tm.lineSpacing = 1.4f;
			this.Tm.anchor = TextAnchor.MiddleCenter;
			this.Tm.alignment = TextAlignment.Center;
			// A fontSize of 100 with Size(12) gives a scale of about 0.0267 on x and y.
			this.Size(12f);
			if (text != null)
			{
				this.Txt(text);
			}
		}
		public TextArea Queue(int i)
		{
			this.Mtr.renderQueue = i;
			this.Mf.materials = new Material[] { this.Mtr };
			return this;
		}
		public TextArea Txt(string i)
		{
			this.Tm.text = i;
			return this;
		}
		public TextArea LineSpacing(float f)
		{
			this.Tm.lineSpacing = f;
			return this;
		}
		public TextArea Align(ALIGN i)
		{
			this.alignx = i;
			return this.FineAlignment();
		}
		public TextArea AlignY(ALIGNY i)
		{
			this.aligny = i;
			return this.FineAlignment();
		}
		/// <summary>
		/// An aligny other than MIDDLE or TOP falls to the Lower anchors; an alignx other than LEFT
		/// or CENTER picks Right.
		/// </summary>
		public TextArea FineAlignment()
		{
			if (this.aligny == ALIGNY.MIDDLE)
			{
				this.Tm.anchor = ((this.alignx == ALIGN.LEFT) ? TextAnchor.MiddleLeft : ((this.alignx == ALIGN.CENTER) ? TextAnchor.MiddleCenter : TextAnchor.MiddleRight));
			}
			else if (this.aligny == ALIGNY.TOP)
			{
				this.Tm.anchor = ((this.alignx == ALIGN.LEFT) ? TextAnchor.UpperLeft : ((this.alignx == ALIGN.CENTER) ? TextAnchor.UpperCenter : TextAnchor.UpperRight));
			}
			else
			{
				this.Tm.anchor = ((this.alignx == ALIGN.LEFT) ? TextAnchor.LowerLeft : ((this.alignx == ALIGN.CENTER) ? TextAnchor.LowerCenter : TextAnchor.LowerRight));
			}
			return this;
		}
		public TextArea Size(float i)
		{
			// Example: Size(12) multiplies to about 0.0267 and sets scale (0.0267, 0.0267, 1); z
			// stays 1.
			i *= 0.0022222223f;
			this.Gob.transform.localScale = new Vector3(i, i, 1f);
			return this;
		}
		public TextArea Alpha(float tz)
		{
			// Only the alpha byte is replaced; red, green and blue keep their current values.
			Color32 c = this.Tm.color;
			c.a = (byte)X.MMX(0f, 255f * tz, 255f);
			this.Tm.color = c;
			return this;
		}
		private TextMesh Tm;
		private MeshRenderer Mf;
		private Material Mtr;
		private GameObject Gob;
		public Transform transform
		{
			get
			{
				return this.Gob.transform;
			}
		}
		private ALIGN alignx;
		private ALIGNY aligny;

		/// <summary>
		/// Toggles only the MeshRenderer, hiding or showing the text while the TextMesh and
		/// GameObject stay as they are.
		/// </summary>
		public bool enabled
		{
			get
			{
				return this.Mf.enabled;
			}
			set
			{
				this.Mf.enabled = value;
			}
		}
	}
}
