using System;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// A w x h px view centred on this object over an inner content of inner_w x inner_h px, whose
	/// local origin is the content's top-left corner. Dragging BView scrolls it; the scroll level
	/// (0..1, 0 = left / top) is kept when the sizes change. PatternSprite is tiled over the view
	/// at pattern_w_px x pattern_h_px, moving with the content.
	/// </summary>
	public class ScrollBox : MonoBehaviour
	{
		public aBtnScrollableArea BView;
		public Sprite PatternSprite;
		public float pattern_w_px;
		public float pattern_h_px;
		public int stencil_ref;
		private Transform Inner;
		private MeshDrawer MdPattern;
		private float w_px;
		private float h_px;
		private float inner_w_px;
		private float inner_h_px;
		private float level_x = 0.5f;
		private float level_y = 0.5f;

		private void Awake()
		{
			this.BView = IN.CreateGob(this, "-view").AddComponent<aBtnScrollableArea>();
			this.BView.addStateInitFn(new FnScrollableAreaBindings(this.fnScrollInit));
			this.BView.addChangedFn(new FnScrollableAreaBindings(this.fnScrollChanged));
			this.Inner = IN.CreateGob(this, "-inner").transform;
		}
		public Vector3 getCenterPos()
		{
			return new Vector3(this.inner_w_px * 0.5f / IN.ppu, -this.inner_h_px * 0.5f / IN.ppu, 0f);
		}
		/// <summary>
		/// Puts Tr into the content at Pos (units from its top-left). When Tr holds this box, the box
		/// first moves up beside Tr so that the content can take it.
		/// </summary>
		public void AssignToInnerAt(Transform Tr, Vector3 Pos)
		{
			for (Transform T = base.transform.parent; T != null; T = T.parent)
			{
				if (T == Tr)
				{
					base.transform.SetParent(Tr.parent, true);
					break;
				}
			}
			Tr.SetParent(this.Inner, false);
			Tr.localPosition = Pos;
		}
		public void setScrollLevelTo(float x, float y)
		{
			this.level_x = x;
			this.level_y = y;
			this.fineScroll();
		}
		public ScrollBox WHAllPx(float w, float h, float inner_w, float inner_h)
		{
			this.w_px = w;
			this.h_px = h;
			this.inner_w_px = inner_w;
			this.inner_h_px = inner_h;
			ButtonSkin Skin = this.BView.Skin;
			Skin.w = w / IN.ppu;
			Skin.h = h / IN.ppu;
			Skin.makeCollider();
			this.fineScroll();
			return this;
		}
		// half the scrollable range in pixels
		private float rangeX()
		{
			return X.Mx<float>(0f, this.inner_w_px - this.w_px) * 0.5f;
		}
		private float rangeY()
		{
			return X.Mx<float>(0f, this.inner_h_px - this.h_px) * 0.5f;
		}
		// the view's centre in the content, from the content's centre, in units (y up)
		private float getScrollX()
		{
			return (this.level_x * 2f - 1f) * this.rangeX() / IN.ppu;
		}
		private float getScrollY()
		{
			return (1f - this.level_y * 2f) * this.rangeY() / IN.ppu;
		}
		private bool fnScrollInit(aBtnScrollableArea _B, aBtnScrollableArea.STATE state)
		{
			if (state == aBtnScrollableArea.STATE.GRAB)
			{
				_B.GrabInitXy = new Vector2(this.getScrollX(), this.getScrollY());
			}
			return true;
		}
		private bool fnScrollChanged(aBtnScrollableArea _B, aBtnScrollableArea.STATE state)
		{
			if (state == aBtnScrollableArea.STATE.GRAB)
			{
				float rx = this.rangeX();
				float ry = this.rangeY();
				this.level_x = (rx > 0f) ? X.MMX<float>(0f, (_B.changed_x * IN.ppu + rx) / (2f * rx), 1f) : 0.5f;
				this.level_y = (ry > 0f) ? X.MMX<float>(0f, (ry - _B.changed_y * IN.ppu) / (2f * ry), 1f) : 0.5f;
				this.fineScroll();
			}
			return true;
		}
		private void fineScroll()
		{
			this.Inner.localPosition = new Vector3(-this.inner_w_px * 0.5f / IN.ppu - this.getScrollX(), this.inner_h_px * 0.5f / IN.ppu - this.getScrollY(), 0f);
			this.redrawPattern();
		}
		private void redrawPattern()
		{
			// before WHAllPx the view has no size
			if (this.PatternSprite == null || this.w_px <= 0f)
			{
				return;
			}
			if (this.MdPattern == null)
			{
				MultiMeshRenderer MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
				MMRD.base_z = 0.01f;
				this.MdPattern = MMRD.Make(BLEND.NORMAL, this.PatternSprite);
				this.MdPattern.setMtrFloat("_StencilRef", this.stencil_ref);
			}
			this.MdPattern.clear(false, false);
			float sw = this.PatternSprite.rect.width;
			float sh = this.PatternSprite.rect.height;
			float pw = this.pattern_w_px;
			float ph = this.pattern_h_px;
			// the content's top-left corner in view pixels; tiles line up on it
			float ox = this.Inner.localPosition.x * IN.ppu;
			float oy = this.Inner.localPosition.y * IN.ppu;
			float left = -this.w_px * 0.5f;
			float top = this.h_px * 0.5f;
			float x0 = ox + (float)Math.Floor((left - ox) / pw) * pw;
			float y0 = oy - (float)Math.Floor((oy - top) / ph) * ph;
			this.MdPattern.Col = MTRX.ColWhite;
			for (float y = y0; y > -top; y -= ph)
			{
				for (float x = x0; x < -left; x += pw)
				{
					this.MdPattern.DrawScaleGraph(x + pw * 0.5f, y - ph * 0.5f, pw / sw, ph / sh, this.PatternSprite);
				}
			}
			this.MdPattern.updateForMeshRenderer(false);
		}
	}
}
