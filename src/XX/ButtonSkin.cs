using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// Draws an aBtn. w and h are in units; the meshes live on the button's object (the first one)
	/// and under a MultiMeshRenderer on it (the others).
	/// </summary>
	public class ButtonSkin
	{
		// fine_continue_flags: the states in which Fine runs on every frame
		internal const uint FINE_HOVERED = 1U;
		internal const uint FINE_PUSHED = 2U;
		internal const uint FINE_NORMAL = 4U;
		internal const uint FINE_CHECKED = 8U;
		internal const uint FINE_LOCKED = 16U;

		public ButtonSkin(aBtn _B, float _w = 0, float _h = 0)
		{
			this.B = _B;
			this.w = _w;
			this.h = _h;
			this.title = _B.title;
		}
		protected aBtn B;
		protected MultiMeshRenderer MMRD;
		public string title = "";
		public string meshicon_name = "";
		public float w;
		public float h;
		public float swidth
		{
			get
			{
				return this.w * IN.ppu;
			}
		}
		public float sheight
		{
			get
			{
				return this.h * IN.ppu;
			}
		}
		public float alpha = 1f;
		public int af;
		public bool fine_flag = true;
		public uint fine_continue_flags;
		private List<Renderer> ARenderer = new List<Renderer>();
		public virtual ButtonSkin Fine()
		{
			this.fine_flag = false;
			return this;
		}
		// the mouse hits a button by its skin's w and h (aBtn); a skin that wants a collider makes
		// and switches its own
		public virtual void makeCollider()
		{
		}
		public virtual void enabledCollider(bool f)
		{
		}
		// the renderers of the meshes that makeMesh made
		public virtual bool isEnable()
		{
			return this.ARenderer[0].enabled;
		}
		protected virtual void setEnable(bool f)
		{
			for (int i = 0; i < this.ARenderer.Count; i++)
			{
				this.ARenderer[i].enabled = f;
			}
		}
		internal void setVisible(bool f)
		{
			if (this.isEnable() != f)
			{
				this.setEnable(f);
			}
			if (f)
			{
				this.fine_flag = true;
			}
		}
		public virtual ButtonSkin setTitle(string str)
		{
			this.title = str;
			this.fine_flag = true;
			return this;
		}
		/// <summary>
		/// The first mesh goes on the button's own object, later ones on children of the
		/// MultiMeshRenderer. A null material draws vertex colours only.
		/// </summary>
		protected MeshDrawer makeMesh(Material Mtr)
		{
			if (Mtr == null)
			{
				Mtr = MTRX.MtrMeshNormal;
			}
			GameObject Gob = this.B.gameObject;
			MeshDrawer Md;
			if (Gob.GetComponent<MeshRenderer>() == null)
			{
				Md = MeshDrawer.prepareMeshRenderer(Gob, Mtr, 0f, -1);
				this.ARenderer.Add(Gob.GetComponent<MeshRenderer>());
			}
			else
			{
				if (this.MMRD == null)
				{
					this.MMRD = Gob.AddComponent<MultiMeshRenderer>();
				}
				Md = this.MMRD.Make(Mtr);
				this.ARenderer.Add(this.MMRD.GetMeshRenderer(Md));
			}
			return Md;
		}
		protected void makeCollider2DComponent(ref BoxCollider2D Cl)
		{
			if (Cl == null)
			{
				Cl = this.B.gameObject.AddComponent<BoxCollider2D>();
			}
		}
		public bool isHovered()
		{
			return this.B.is_hovered;
		}
		public bool isPushed()
		{
			return this.B.is_pushed;
		}
		public bool isPushDown()
		{
			return this.B.is_pushed && this.B.is_hovered;
		}
		public bool isLocked()
		{
			return this.B.is_locked;
		}
		// the state bit of fine_continue_flags that holds now
		internal uint getStateFlag()
		{
			if (this.B.is_locked)
			{
				return FINE_LOCKED;
			}
			if (this.B.is_pushed)
			{
				return FINE_PUSHED;
			}
			if (this.B.is_hovered)
			{
				return FINE_HOVERED;
			}
			if (this.B.isChecked())
			{
				return FINE_CHECKED;
			}
			return FINE_NORMAL;
		}
		// c (0xAARRGGBB) with its alpha multiplied by the skin's alpha
		protected Color32 colA(uint c, float mul = 1f)
		{
			return MTRX.cola.Set(c).mulA(this.alpha * mul).C;
		}
	}
}
