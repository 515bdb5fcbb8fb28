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
			if (cur == pre)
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
			return this;
		}
		/// <summary>
		/// Places the buttons from the base (BasePx first): count a row spread over w (first to
		/// last centre), the rows over h.
		/// </summary>
		public BtnContainerRadio<T> BoundsPx(float w, float h, int count, bool a3)
		{
			this.Lay.BoundsPx(w, h, count);
			for (int i = 0; i < this.AB.Count; i++)
			{
				float x;
				float y;
				this.Lay.getPosPx(i, this.AB.Count, out x, out y);
				this.AB[i].transform.localPosition = new Vector3(x / IN.ppu, y / IN.ppu, this.base_z);
			}
			return this;
		}
		/// <summary>
		/// Writes the caption left of the first button.
		/// </summary>
		public void MakeCaption(MultiMeshRenderer Mmrd, string caption, float scale)
		{
			BMListChars Chr = MTRX.getChrs("ChrM");
			this.MdCaption = Mmrd.Make(BLEND.NORMAL, Chr.texture);
			this.MdCaption.Col = MTRX.ColWhite;
			float x;
			float y;
			this.Lay.getPosPx(0, this.AB.Count, out x, out y);
			Chr.DrawScaleStringTo(this.MdCaption, caption, x - this.AB[0].Skin.swidth * 0.5f - 16f, y, scale, scale, ALIGN.RIGHT, ALIGNY.MIDDLE, false, 0f, 0f, null);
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
