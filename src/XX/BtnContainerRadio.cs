using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// Radio buttons (skin "radio" unless Make names one): one of them, the value, is checked.
	/// Clicking another runs the changed callbacks (container, old index, new index); a false
	/// return keeps the old value.
	/// </summary>
	public class BtnContainerRadio<T> : BtnContainer<T> where T : aBtn
	{
		public delegate bool FnRadioBindings(BtnContainerRadio<T> _B, int pre_value, int cur_value);
		public BtnContainerRadio(GameObject Gob, int default_value, int alloc) : base(Gob, alloc)
		{
			this.value = default_value;
			this.default_skin = "radio";
		}
		private int value;
		private List<FnRadioBindings> AFnChanged = new List<FnRadioBindings>();
		private ObjCarrierCon Lay = new ObjCarrierCon();
		private float lay_w;
		private bool caption_left;
		private MeshDrawer MdCaption;

		public void addChangedFn(BtnContainerRadio<T>.FnRadioBindings Fn)
		{
			this.AFnChanged.Add(Fn);
		}
		protected override void initMadeButton(T B)
		{
			B.SetChecked(this.AB.Count - 1 == this.value, false);
		}
		protected override void onClicked(T B)
		{
			int cur = this.AB.IndexOf(B);
			int pre = this.value;
			if (cur < 0 || cur == pre)
			{
				return;
			}
			bool r = true;
			for (int i = 0; i < this.AFnChanged.Count; i++)
			{
				r = this.AFnChanged[i](this, pre, cur) && r;
			}
			if (!r)
			{
				return;
			}
			this.value = cur;
			for (int i = 0; i < this.AB.Count; i++)
			{
				this.AB[i].SetChecked(i == cur, false);
			}
		}
		public BtnContainerRadio<T> BasePx(float x, float y)
		{
			this.Lay.BasePx(x, y);
			this.relayout();
			return this;
		}
		/// <summary>
		/// count buttons a row spread over w (first to last centre), the rows over h. caption_left:
		/// MakeCaption writes the caption left of the first row (else above it).
		/// </summary>
		public BtnContainerRadio<T> BoundsPx(float w, float h, int count, bool caption_left)
		{
			this.Lay.BoundsPx(w, h, count);
			this.lay_w = w;
			this.caption_left = caption_left;
			this.relayout();
			return this;
		}
		private void relayout()
		{
			for (int i = 0; i < this.AB.Count; i++)
			{
				float x;
				float y;
				this.Lay.getPosPx(i, this.AB.Count, out x, out y);
				this.AB[i].transform.localPosition = new Vector3(x / IN.ppu, y / IN.ppu, this.base_z);
			}
		}
		public void MakeCaption(MultiMeshRenderer Mmrd, string caption, float scale)
		{
			BMListChars Chr = MTRX.getChrs("ChrM");
			if (this.MdCaption == null)
			{
				this.MdCaption = Mmrd.Make(BLEND.NORMAL, Chr.texture);
			}
			this.MdCaption.clear(false, false);
			this.MdCaption.Col = MTRX.ColWhite;
			float x;
			float y;
			this.Lay.getPosPx(0, this.AB.Count, out x, out y);
			if (this.caption_left)
			{
				T B = this.Get(0);
				float bw = (B != null) ? (B.get_Skin().w * IN.ppu) : 0f;
				Chr.DrawScaleStringTo(this.MdCaption, caption, x - bw * 0.5f - 16f, y, scale, scale, ALIGN.RIGHT, ALIGNY.MIDDLE, false, 0f, 0f, null);
			}
			else
			{
				Chr.DrawScaleStringTo(this.MdCaption, caption, x + this.lay_w * 0.5f, y + 12f, scale, scale, ALIGN.CENTER, ALIGNY.BOTTOM, false, 0f, 0f, null);
			}
			this.MdCaption.updateForMeshRenderer(false);
		}
		public override void Destroy()
		{
			base.Destroy();
			if (this.MdCaption != null)
			{
				this.MdCaption.clear(false, false);
				this.MdCaption.updateForMeshRenderer(false);
			}
		}
	}
}
