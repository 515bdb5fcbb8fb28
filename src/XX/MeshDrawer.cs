using System;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Builds a mesh from shapes and images given in pixels (divided by ppu into units). Vertices
	/// collect in a buffer that updateForMeshRenderer writes into the mesh.
	/// </summary>
	public class MeshDrawer
	{
		public MeshDrawer()
		{
			this.Col = new Color32(255, 255, 255, 255);
			this.ColGrd = new C32();
			this.AVer = new Vector3[64];
			this.AUv = new Vector2[64];
			this.ACol = new Color32[64];
			this.ATri = new int[96];
		}

		public static MeshFilter makeNormalMeshRendererAndFilter(GameObject Gob, Material Mtr)
		{
			MeshFilter Mf = Gob.GetComponent<MeshFilter>();
			if (Mf == null)
			{
				Mf = Gob.AddComponent<MeshFilter>();
			}
			MeshRenderer Mrd = Gob.GetComponent<MeshRenderer>();
			if (Mrd == null)
			{
				Mrd = Gob.AddComponent<MeshRenderer>();
			}
			Mrd.material = Mtr;
			if (Mf.mesh == null)
			{
				Mf.mesh = new Mesh();
			}
			return Mf;
		}

		public static MeshDrawer prepareMeshRenderer(GameObject Gob, Material Mtr, float z, int render_queue)
		{
			MeshFilter Mf = MeshDrawer.makeNormalMeshRendererAndFilter(Gob, Mtr);
			if (render_queue >= 0 && Mtr != null)
			{
				Mtr.renderQueue = render_queue;
			}
			MeshDrawer Md = new MeshDrawer();
			Md.base_z = z;
			Md.connectMesh(Mf.mesh, Mtr);
			return Md;
		}

		public Color32 Col;
		public C32 ColGrd;
		public float base_x;
		public float base_y;
		public float base_z;
		public float base_px_x;
		public float base_px_y;
		public float texture_height;
		public UV_SETTYPE uv_settype;
		// uv_top is the lower v edge of the image (uv grows upward), uv_height its extent.
		public float uv_left;
		public float uv_top;
		public float uv_width = 1f;
		public float uv_height = 1f;

		private float ppu = 64f;
		private float texture_width;
		internal Material Mtr;
		private Mesh Ms;

		private Vector3[] AVer;
		private Vector2[] AUv;
		private Color32[] ACol;
		private int[] ATri;
		private int ver_i;
		private int tri_i;
		private Color32[] AColUploaded;
		private float points_alpha = 1f;

		// affine transform in units: x' = m00 x + m01 y + m02, y' = m10 x + m11 y + m12
		private float m00 = 1f, m01, m02, m10, m11 = 1f, m12;

		private bool active;
		private bool is_bottom;
		private bool colorassign2mtr;
		private int drawn_layer = -1;

		internal void connectMesh(Mesh _Ms, Material _Mtr)
		{
			this.Ms = _Ms;
			this.Mtr = _Mtr;
			if (_Mtr != null && _Mtr.mainTexture != null)
			{
				Texture Tx = _Mtr.mainTexture;
				this.initForImg(Tx, 0f, 0f, (float)Tx.width, (float)Tx.height);
			}
		}

		public float get_ppu()
		{
			return this.ppu;
		}

		#region container
		public MeshDrawer activate(Material Mtr, bool f, Color32 Col, C32 ColGrd, bool f2)
		{
			this.active = true;
			this.Mtr = Mtr;
			this.is_bottom = f;
			this.colorassign2mtr = f2;
			this.Col = Col;
			if (ColGrd != null)
			{
				this.ColGrd = new C32(ColGrd.C);
			}
			if (f2 && Mtr != null)
			{
				Mtr.SetColor("_Color", Col);
			}
			if (Mtr != null && Mtr.mainTexture != null)
			{
				Texture Tx = Mtr.mainTexture;
				this.initForImg(Tx, 0f, 0f, (float)Tx.width, (float)Tx.height);
			}
			this.ver_i = this.tri_i = 0;
			this.Identity();
			return this;
		}

		/// <summary>
		/// A drawer not yet used since its last Draw takes any request; one in use takes only
		/// requests for the same material and layer (and colour, when it is put on the material).
		/// </summary>
		public bool activateIf(Material Mtr, bool f, Color32 Col, C32 ColGrd, bool f2)
		{
			if (!this.active)
			{
				this.activate(Mtr, f, Col, ColGrd, f2);
				return true;
			}
			if (this.Mtr != Mtr || this.is_bottom != f || this.colorassign2mtr != f2)
			{
				return false;
			}
			if (f2 && !MeshDrawer.sameColor(this.Col, Col))
			{
				return false;
			}
			this.Col = Col;
			if (ColGrd != null)
			{
				this.ColGrd = new C32(ColGrd.C);
			}
			return true;
		}

		public void Draw(int top_layer, int bottom_layer, bool temporary, Camera Cam)
		{
			this.drawn_layer = this.is_bottom ? bottom_layer : top_layer;
			this.updateForMeshRenderer(false);
			this.active = false;
		}

		public void RedrawSameMesh(int top_layer, int bottom_layer, Camera Cam)
		{
			// The mesh of the last Draw is shown again as it is.
			if (this.Ms == null)
			{
				this.Ms = new Mesh();
			}
			this.drawn_layer = this.is_bottom ? bottom_layer : top_layer;
		}
		#endregion

		#region buffer and mesh
		public void clear(bool a0 = false, bool a1 = false)
		{
			// a0 keeps what the mesh shows, a1 keeps the transform.
			this.ver_i = this.tri_i = 0;
			if (!a1)
			{
				this.Identity();
			}
			if (!a0 && this.Ms != null)
			{
				this.Ms.Clear();
				this.AColUploaded = null;
			}
		}

		/// <summary>
		/// Writes the buffer into the mesh. The buffer then starts empty again unless a0 asks to
		/// keep it (vertices are then rewritten in place with PosReset).
		/// </summary>
		public void updateForMeshRenderer(bool a0 = false)
		{
			if (this.Ms == null)
			{
				this.Ms = new Mesh();
			}
			Vector3[] aver = new Vector3[this.ver_i];
			Vector2[] auv = new Vector2[this.ver_i];
			Color32[] acol = new Color32[this.ver_i];
			int[] atri = new int[this.tri_i];
			Array.Copy(this.AVer, aver, this.ver_i);
			Array.Copy(this.AUv, auv, this.ver_i);
			Array.Copy(this.ACol, acol, this.ver_i);
			Array.Copy(this.ATri, atri, this.tri_i);
			this.Ms.Clear();
			this.Ms.vertices = aver;
			this.Ms.uv = auv;
			this.AColUploaded = acol;
			this.Ms.colors32 = this.alphaApplied(acol);
			this.Ms.triangles = atri;
			if (!a0)
			{
				this.ver_i = this.tri_i = 0;
			}
		}

		public void setPointsAlpha(float a)
		{
			this.points_alpha = a;
			if (this.Ms != null && this.AColUploaded != null)
			{
				this.Ms.colors32 = this.alphaApplied(this.AColUploaded);
			}
		}

		private Color32[] alphaApplied(Color32[] A)
		{
			if (this.points_alpha == 1f)
			{
				return A;
			}
			float a = Math.Max(0f, Math.Min(1f, this.points_alpha));
			Color32[] R = new Color32[A.Length];
			for (int i = 0; i < A.Length; i++)
			{
				R[i] = A[i];
				R[i].a = (byte)Math.Round(A[i].a * a);
			}
			return R;
		}

		public MeshDrawer setMtrColor(string key, Color32 c)
		{
			if (this.Mtr != null)
			{
				this.Mtr.SetColor(key, c);
			}
			return this;
		}

		public MeshDrawer setMtrFloat(string key, float v)
		{
			if (this.Mtr != null)
			{
				this.Mtr.SetFloat(key, v);
			}
			return this;
		}
		#endregion

		#region image
		public MeshDrawer initForImgAndTexture(string key, Texture Tx)
		{
			if (this.Mtr != null)
			{
				this.Mtr.SetTexture(key, Tx);
			}
			this.initForImg(Tx, 0f, 0f, (float)Tx.width, (float)Tx.height);
			return this;
		}

		public void initForImg(Sprite Img)
		{
			Rect R = Img.rect;
			this.initForImg(Img.texture, R.x, R.y, R.width, R.height);
		}

		/// <summary>
		/// Uses the pixel rect x, y, w, h (from the texture's bottom-left) as the current image.
		/// </summary>
		public void initForImg(Texture Tx, float x, float y, float w, float h)
		{
			float tw = (Tx != null && Tx.width > 0) ? (float)Tx.width : w;
			float th = (Tx != null && Tx.height > 0) ? (float)Tx.height : h;
			if (tw <= 0f) tw = 1f;
			if (th <= 0f) th = 1f;
			this.texture_width = tw;
			this.texture_height = th;
			this.uv_left = x / tw;
			this.uv_top = y / th;
			this.uv_width = w / tw;
			this.uv_height = h / th;
		}

		public void uvRect(float l, float t, float w, float h, bool f)
		{
			// f: the values are pixels of the current texture instead of uv.
			if (f)
			{
				l /= this.texture_width;
				w /= this.texture_width;
				t /= this.texture_height;
				h /= this.texture_height;
			}
			this.uv_left = l;
			this.uv_top = t;
			this.uv_width = w;
			this.uv_height = h;
		}

		private float img_w
		{
			get { return this.uv_width * this.texture_width; }
		}

		private float img_h
		{
			get { return this.uv_height * this.texture_height; }
		}
		#endregion

		#region colour and transform
		public void White()
		{
			this.Col = new Color32(255, 255, 255, 255);
		}

		public void Identity()
		{
			this.m00 = this.m11 = 1f;
			this.m01 = this.m02 = this.m10 = this.m12 = 0f;
		}

		private void premul(float a00, float a01, float a02, float a10, float a11, float a12)
		{
			float n00 = a00 * this.m00 + a01 * this.m10;
			float n01 = a00 * this.m01 + a01 * this.m11;
			float n02 = a00 * this.m02 + a01 * this.m12 + a02;
			float n10 = a10 * this.m00 + a11 * this.m10;
			float n11 = a10 * this.m01 + a11 * this.m11;
			float n12 = a10 * this.m02 + a11 * this.m12 + a12;
			this.m00 = n00; this.m01 = n01; this.m02 = n02;
			this.m10 = n10; this.m11 = n11; this.m12 = n12;
		}

		/// <summary>
		/// Rotates what is drawn afterwards by r radians (after the transforms set before).
		/// </summary>
		public MeshDrawer Rotate(float r)
		{
			float c = (float)Math.Cos(r);
			float s = (float)Math.Sin(r);
			this.premul(c, -s, 0f, s, c, 0f);
			return this;
		}

		public void Rotate01(float r)
		{
			this.Rotate(r * 6.2831855f);
		}

		public void Scale(float sx, float sy)
		{
			this.premul(sx, 0f, 0f, 0f, sy, 0f);
		}

		/// <summary>
		/// Moves what is drawn afterwards by x, y units.
		/// </summary>
		public void Translate(float x, float y)
		{
			this.premul(1f, 0f, x, 0f, 1f, y);
		}
		#endregion

		#region raw vertices
		private void growV()
		{
			if (this.ver_i >= this.AVer.Length)
			{
				int n = this.AVer.Length * 2;
				Array.Resize(ref this.AVer, n);
				Array.Resize(ref this.AUv, n);
				Array.Resize(ref this.ACol, n);
			}
		}

		private Vector3 calcV(float xu, float yu)
		{
			float tx = this.m00 * xu + this.m01 * yu + this.m02;
			float ty = this.m10 * xu + this.m11 * yu + this.m12;
			return new Vector3(this.base_x + this.base_px_x / this.ppu + tx, this.base_y + this.base_px_y / this.ppu + ty, this.base_z);
		}

		// xu, yu in units
		private int addV(float xu, float yu, Color32 c, float u, float v)
		{
			this.growV();
			this.AVer[this.ver_i] = this.calcV(xu, yu);
			this.AUv[this.ver_i] = new Vector2(u, v);
			this.ACol[this.ver_i] = c;
			return this.ver_i++;
		}

		private int addV(float xu, float yu, Color32 c)
		{
			return this.addV(xu, yu, c, this.uv_left, this.uv_top);
		}

		private void addTri(int a, int b, int c)
		{
			if (this.tri_i + 3 > this.ATri.Length)
			{
				Array.Resize(ref this.ATri, this.ATri.Length * 2);
			}
			this.ATri[this.tri_i++] = a;
			this.ATri[this.tri_i++] = b;
			this.ATri[this.tri_i++] = c;
		}

		/// <summary>
		/// Adds a vertex at x, y units, in C or the current colour.
		/// </summary>
		public MeshDrawer Pos(float x, float y, C32 C = null)
		{
			this.addV(x, y, (C != null) ? C.C : this.Col);
			return this;
		}

		/// <summary>
		/// Pos with x, y in pixels.
		/// </summary>
		public MeshDrawer PosD(float x, float y, C32 C)
		{
			return this.Pos(x / this.ppu, y / this.ppu, C);
		}

		/// <summary>
		/// Moves the already added vertex i (counted from the start of the buffer) to x, y units.
		/// </summary>
		public void PosReset(int i, float x, float y, C32 C)
		{
			this.AVer[i] = this.calcV(x, y);
			this.ACol[i] = (C != null) ? C.C : this.Col;
		}

		/// <summary>
		/// Adds a triangle index, relative to the next vertex to be added: 0 is that vertex, -1 the
		/// last one added.
		/// </summary>
		public MeshDrawer Tri(int i)
		{
			if (this.tri_i >= this.ATri.Length)
			{
				Array.Resize(ref this.ATri, this.ATri.Length * 2);
			}
			this.ATri[this.tri_i++] = this.ver_i + i;
			return this;
		}

		/// <summary>
		/// Adds the points of a cubic bezier (pixels) divided into a8 steps; returns how many
		/// vertices were added.
		/// </summary>
		public int PosBezier(int a0, float a1, float a2, float a3, int a4, float a5, int a6, float a7, float a8, bool a9)
		{
			float d = a9 ? 1f : this.ppu;
			int div = Math.Max(1, (int)a8);
			for (int i = 0; i <= div; i++)
			{
				float t = (float)i / (float)div;
				float it = 1f - t;
				float b0 = it * it * it;
				float b1 = 3f * it * it * t;
				float b2 = 3f * it * t * t;
				float b3 = t * t * t;
				float x = b0 * a0 + b1 * a2 + b2 * a4 + b3 * a6;
				float y = b0 * a1 + b1 * a3 + b2 * a5 + b3 * a7;
				this.addV(x / d, y / d, this.Col);
			}
			return div + 1;
		}
		#endregion

		#region shapes
		// quad from bottom-left x, y (units) with colours for its lower and upper edge
		private void quadU(float x, float y, float w, float h, Color32 cb, Color32 ct, float ul, float vb, float uw, float vh)
		{
			int i = this.addV(x, y, cb, ul, vb);
			this.addV(x, y + h, ct, ul, vb + vh);
			this.addV(x + w, y + h, ct, ul + uw, vb + vh);
			this.addV(x + w, y, cb, ul + uw, vb);
			this.addTri(i, i + 1, i + 2);
			this.addTri(i, i + 2, i + 3);
		}

		public void Rect(float x, float y, float w, float h, bool f = false)
		{
			this.RectBL(x - w / 2f, y - h / 2f, w, h, f);
		}

		/// <summary>
		/// Rect from its bottom-left corner, in pixels (units when f), mapped on the current image.
		/// </summary>
		public void RectBL(float x, float y, float w, float h, bool f = false)
		{
			float d = f ? 1f : this.ppu;
			this.quadU(x / d, y / d, w / d, h / d, this.Col, this.Col, this.uv_left, this.uv_top, this.uv_width, this.uv_height);
		}

		// image rect in pixels with mirrored uv, used by FrameDrawer
		internal void RectBLFlip(float x, float y, float w, float h, bool flipx, bool flipy)
		{
			float d = this.ppu;
			float ul = flipx ? (this.uv_left + this.uv_width) : this.uv_left;
			float uw = flipx ? -this.uv_width : this.uv_width;
			float vb = flipy ? (this.uv_top + this.uv_height) : this.uv_top;
			float vh = flipy ? -this.uv_height : this.uv_height;
			this.quadU(x / d, y / d, w / d, h / d, this.Col, this.Col, ul, vb, uw, vh);
		}

		/// <summary>
		/// TOP2BOTTOM: Col on the upper edge, ColGrd on the lower one.
		/// </summary>
		public void RectBLGradation(float x, float y, float w, float h, GRD grd)
		{
			float d = this.ppu;
			this.quadU(x / d, y / d, w / d, h / d, this.ColGrd.C, this.Col, this.uv_left, this.uv_top, this.uv_width, this.uv_height);
		}

		/// <summary>
		/// Outline of a w x h rect centred on x, y, the line thick wide inside it.
		/// </summary>
		public void Box(float x, float y, float w, float h, float thick, bool f)
		{
			float d = f ? 1f : this.ppu;
			x /= d; y /= d; w /= d; h /= d; thick /= d;
			float hw = w / 2f, hh = h / 2f;
			float iw = Math.Max(0f, hw - thick), ih = Math.Max(0f, hh - thick);
			this.frameRing(x - hw, y - hh, x + hw, y + hh, x - iw, y - ih, x + iw, y + ih);
		}

		// band between an outer and an inner rect (units), corners counterclockwise from bottom-left
		private void frameRing(float ol, float ob, float or, float ot, float il, float ib, float ir, float it)
		{
			int o = this.addV(ol, ob, this.Col);
			this.addV(or, ob, this.Col);
			this.addV(or, ot, this.Col);
			this.addV(ol, ot, this.Col);
			int n = this.addV(il, ib, this.Col);
			this.addV(ir, ib, this.Col);
			this.addV(ir, it, this.Col);
			this.addV(il, it, this.Col);
			for (int k = 0; k < 4; k++)
			{
				int k2 = (k + 1) % 4;
				this.addTri(o + k, o + k2, n + k2);
				this.addTri(o + k, n + k2, n + k);
			}
		}

		/// <summary>
		/// Rect w x h centred on a0, a1 with a hole a6 x a7 centred on a4, a5; a8: units.
		/// </summary>
		public void RectDoughnut(float a0, float a1, float a2, float a3, float a4, float a5, float a6, float a7, bool a8)
		{
			float d = a8 ? 1f : this.ppu;
			float x = a0 / d, y = a1 / d, hw = a2 / d / 2f, hh = a3 / d / 2f;
			float ix = a4 / d, iy = a5 / d, ihw = Math.Max(0f, a6 / d / 2f), ihh = Math.Max(0f, a7 / d / 2f);
			this.frameRing(x - hw, y - hh, x + hw, y + hh, ix - ihw, iy - ihh, ix + ihw, iy + ihh);
		}

		// segments of about 4 pixels, 12 to 96 for a whole turn
		private static int segCount(float r_px, float angle)
		{
			float turn = Math.Abs(angle) / 6.2831855f;
			int n = (int)Math.Ceiling(r_px * Math.Abs(angle) / 4f);
			n = Math.Max(n, (int)Math.Ceiling(12f * turn));
			n = Math.Min(n, (int)Math.Ceiling(96f * turn));
			return Math.Max(1, n);
		}

		// filled sector (units) as a fan from the centre
		private void fan(float cx, float cy, float r, float a0, float a1, int n, Color32 cc, Color32 ce)
		{
			int c = this.addV(cx, cy, cc);
			for (int i = 0; i <= n; i++)
			{
				float a = a0 + (a1 - a0) * i / n;
				this.addV(cx + r * (float)Math.Cos(a), cy + r * (float)Math.Sin(a), ce);
				if (i > 0)
				{
					this.addTri(c, c + i, c + i + 1);
				}
			}
		}

		// band between radii ri and ro (units) from angle a0 to a1
		private void ring(float cx, float cy, float ro, float ri, float a0, float a1, int n)
		{
			int s = this.ver_i;
			for (int i = 0; i <= n; i++)
			{
				float a = a0 + (a1 - a0) * i / n;
				float cs = (float)Math.Cos(a), sn = (float)Math.Sin(a);
				this.addV(cx + ro * cs, cy + ro * sn, this.Col);
				this.addV(cx + ri * cs, cy + ri * sn, this.Col);
				if (i > 0)
				{
					int p = s + (i - 1) * 2;
					this.addTri(p, p + 2, p + 3);
					this.addTri(p, p + 3, p + 1);
				}
			}
		}

		/// <summary>
		/// Filled circle, or a ring thick wide inside radius r; f: units. a5, a6 (edge smoothing) are
		/// not needed here.
		/// </summary>
		public void Circle(float x, float y, float r, float thick = 0, bool f = false, float a5 = 0, float a6 = 0)
		{
			float d = f ? 1f : this.ppu;
			int n = MeshDrawer.segCount(r * this.ppu / d, 6.2831855f);
			if (thick <= 0f || thick >= r)
			{
				this.fan(x / d, y / d, r / d, 0f, 6.2831855f, n, this.Col, this.Col);
				return;
			}
			this.ring(x / d, y / d, r / d, (r - thick) / d, 0f, 6.2831855f, n);
		}

		/// <summary>
		/// Circle of radius r (pixels), a ring when a5 (inner radius / r) is above 0; a3 segments (0:
		/// by size), a4 the start angle in degrees.
		/// </summary>
		public void CircleB(int x, int y, float r, int a3, int a4, float a5)
		{
			float d = this.ppu;
			int n = (a3 > 0) ? a3 : MeshDrawer.segCount(r, 6.2831855f);
			float a0 = a4 * 0.017453292f;
			if (a5 <= 0f)
			{
				this.fan(x / d, y / d, r / d, a0, a0 + 6.2831855f, n, this.Col, this.Col);
				return;
			}
			this.ring(x / d, y / d, r / d, r * a5 / d, a0, a0 + 6.2831855f, n);
		}

		/// <summary>
		/// Filled sector of radius r (pixels) from angle start to end (radians).
		/// </summary>
		public void Arc(int x, int y, float r, float start, float end)
		{
			float d = this.ppu;
			int n = MeshDrawer.segCount(r, end - start);
			this.fan(x / d, y / d, r / d, start, end, n, this.Col, this.Col);
		}

		/// <summary>
		/// Segment thick wide; f: units. a6, a7 (edge smoothing) are not needed here.
		/// </summary>
		public void Line(float x0, float y0, float x1, float y1, float thick, bool f = false, float a6 = 0, float a7 = 0)
		{
			float d = f ? 1f : this.ppu;
			x0 /= d; y0 /= d; x1 /= d; y1 /= d; thick /= d;
			float dx = x1 - x0, dy = y1 - y0;
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			float nx = 0f, ny = thick / 2f;
			if (len > 0f)
			{
				nx = -dy / len * thick / 2f;
				ny = dx / len * thick / 2f;
			}
			int i = this.addV(x0 + nx, y0 + ny, this.Col);
			this.addV(x1 + nx, y1 + ny, this.Col);
			this.addV(x1 - nx, y1 - ny, this.Col);
			this.addV(x0 - nx, y0 - ny, this.Col);
			this.addTri(i, i + 1, i + 2);
			this.addTri(i, i + 2, i + 3);
		}

		/// <summary>
		/// Star of count points: outer radius r, inner radius r * a5, turned by r2 radians (0: a point
		/// upward). Filled (centre and inner corners in Col, points in ColGrd), or its outline a6
		/// wide when a6 is above 0. a7: units; a8, a9 (edge smoothing) are not needed here.
		/// </summary>
		public void Star(float x, float y, float r, float r2, int count, float a5, float a6 = 0, bool a7 = false, float a8 = 0, float a9 = 0)
		{
			if (count < 2)
			{
				return;
			}
			float d = a7 ? 1f : this.ppu;
			x /= d; y /= d; r /= d;
			float thick = a6 / d;
			float ri = r * a5;
			int n = count * 2;
			float step = 3.1415927f / count;
			float a0 = 1.5707964f + r2;
			if (thick <= 0f)
			{
				int c = this.addV(x, y, this.Col);
				Color32 cg = this.ColGrd.C;
				for (int i = 0; i < n; i++)
				{
					float a = a0 + step * i;
					float rr = (i % 2 == 0) ? r : ri;
					this.addV(x + rr * (float)Math.Cos(a), y + rr * (float)Math.Sin(a), (i % 2 == 0) ? cg : this.Col);
					this.addTri(c, c + 1 + i, c + 1 + (i + 1) % n);
				}
				return;
			}
			int s = this.ver_i;
			for (int i = 0; i < n; i++)
			{
				float a = a0 + step * i;
				float rr = (i % 2 == 0) ? r : ri;
				float rin = Math.Max(0f, rr - thick);
				float cs = (float)Math.Cos(a), sn = (float)Math.Sin(a);
				this.addV(x + rr * cs, y + rr * sn, this.Col);
				this.addV(x + rin * cs, y + rin * sn, this.Col);
				int p = s + i * 2;
				int q = s + (i + 1) % n * 2;
				this.addTri(p, q, q + 1);
				this.addTri(p, q + 1, p + 1);
			}
		}

		/// <summary>
		/// w x h rect centred on x, y filled with vertical stripes: one every width pixels, ratio of
		/// it filled, shifted by t (0..1) of a period. f: units.
		/// </summary>
		public void StripedRect(float x, float y, float w, float h, float t, float ratio, float width, bool f)
		{
			float d = f ? 1f : this.ppu;
			this.stripes((x - w / 2f) / d, (y - h / 2f) / d, w / d, h / d, t, ratio, width / d);
		}

		public void StripedRectBL(float x, float y, float w, float h, float t, float ratio, int width)
		{
			float d = this.ppu;
			this.stripes(x / d, y / d, w / d, h / d, t, ratio, width / d);
		}

		private void stripes(float l, float b, float w, float h, float t, float ratio, float period)
		{
			if (period <= 0f || w <= 0f || ratio <= 0f)
			{
				return;
			}
			float r = l + w;
			float sw = period * Math.Min(1f, ratio);
			float ph = t - (float)Math.Floor(t);
			for (float s = l + (ph - 1f) * period; s < r; s += period)
			{
				float s0 = Math.Max(s, l), s1 = Math.Min(s + sw, r);
				if (s1 > s0)
				{
					this.quadU(s0, b, s1 - s0, h, this.Col, this.Col, this.uv_left, this.uv_top, this.uv_width, this.uv_height);
				}
			}
		}

		/// <summary>
		/// w x h band centred on a0, a1 in Col, its edges fading to ColGrd over a4 pixels: the upper
		/// and lower edges when a5, the left and right ones when a6.
		/// </summary>
		public void BluredCurtain(float a0, float a1, float a2, float a3, float a4, bool a5, bool a6)
		{
			float d = this.ppu;
			float l = (a0 - a2 / 2f) / d, r = (a0 + a2 / 2f) / d;
			float b = (a1 - a3 / 2f) / d, t = (a1 + a3 / 2f) / d;
			float bx = a6 ? Math.Min(a4 / d, (r - l) / 2f) : 0f;
			float by = a5 ? Math.Min(a4 / d, (t - b) / 2f) : 0f;
			float[] AX = (bx > 0f) ? new float[] { l, l + bx, r - bx, r } : new float[] { l, r };
			float[] AY = (by > 0f) ? new float[] { b, b + by, t - by, t } : new float[] { b, t };
			int nx = AX.Length, ny = AY.Length;
			Color32 cg = this.ColGrd.C;
			int s = this.ver_i;
			for (int j = 0; j < ny; j++)
			{
				bool edge_y = by > 0f && (j == 0 || j == ny - 1);
				for (int i = 0; i < nx; i++)
				{
					bool edge_x = bx > 0f && (i == 0 || i == nx - 1);
					this.addV(AX[i], AY[j], (edge_x || edge_y) ? cg : this.Col);
				}
			}
			for (int j = 0; j < ny - 1; j++)
			{
				for (int i = 0; i < nx - 1; i++)
				{
					int p = s + j * nx + i;
					this.addTri(p, p + nx, p + nx + 1);
					this.addTri(p, p + nx + 1, p + 1);
				}
			}
		}

		/// <summary>
		/// Dashed outline of a w x h rect with rounded corners centred on x, y: count dashes, each
		/// half of its period, moved along the outline by t (0..1) of a period; thick wide.
		/// </summary>
		public void ButtonKadomaruDashed(float x, float y, float w, float h, float t, int count, float thick)
		{
			if (count <= 0 || w <= 0f || h <= 0f)
			{
				return;
			}
			float rad = Math.Min(w, h) * 0.25f;
			float sw = w - rad * 2f, sh = h - rad * 2f;
			float arc = rad * 1.5707964f;
			float L = 2f * sw + 2f * sh + 4f * arc;
			float period = L / count;
			float ph = t - (float)Math.Floor(t);
			for (int i = 0; i < count; i++)
			{
				float s0 = (i + ph) * period;
				float s1 = s0 + period * 0.5f;
				int n = Math.Max(1, (int)Math.Ceiling((s1 - s0) / 4f));
				int vs = this.ver_i;
				for (int k = 0; k <= n; k++)
				{
					float s = s0 + (s1 - s0) * k / n;
					float px, py, nx, ny;
					MeshDrawer.kadomaruPoint(s, w, h, rad, sw, sh, arc, L, out px, out py, out nx, out ny);
					this.addV((x + px + nx * thick / 2f) / this.ppu, (y + py + ny * thick / 2f) / this.ppu, this.Col);
					this.addV((x + px - nx * thick / 2f) / this.ppu, (y + py - ny * thick / 2f) / this.ppu, this.Col);
					if (k > 0)
					{
						int p = vs + (k - 1) * 2;
						this.addTri(p, p + 2, p + 3);
						this.addTri(p, p + 3, p + 1);
					}
				}
			}
		}

		// point at distance s along the rounded outline (counterclockwise from the bottom edge's
		// left end), with its outward normal
		private static void kadomaruPoint(float s, float w, float h, float rad, float sw, float sh, float arc, float L, out float px, out float py, out float nx, out float ny)
		{
			s %= L;
			if (s < 0f) s += L;
			float hw = w / 2f, hh = h / 2f;
			float[] seg = new float[] { sw, arc, sh, arc, sw, arc, sh, arc };
			int k = 0;
			while (k < 7 && s > seg[k])
			{
				s -= seg[k];
				k++;
			}
			float a;
			switch (k)
			{
			case 0: px = -hw + rad + s; py = -hh; nx = 0f; ny = -1f; return;
			case 2: px = hw; py = -hh + rad + s; nx = 1f; ny = 0f; return;
			case 4: px = hw - rad - s; py = hh; nx = 0f; ny = 1f; return;
			case 6: px = -hw; py = hh - rad - s; nx = -1f; ny = 0f; return;
			}
			float cx = (k == 1 || k == 3) ? (hw - rad) : (-hw + rad);
			float cy = (k == 1 || k == 7) ? (-hh + rad) : (hh - rad);
			float st = (k == 1) ? -1.5707964f : ((k == 3) ? 0f : ((k == 5) ? 1.5707964f : 3.1415927f));
			a = st + ((rad > 0f) ? s / rad : 0f);
			nx = (float)Math.Cos(a);
			ny = (float)Math.Sin(a);
			px = cx + rad * nx;
			py = cy + rad * ny;
		}

		/// <summary>
		/// Mesh icon size pixels wide centred on x, y. "lock": a padlock.
		/// </summary>
		public void MIcon(float x, float y, float size, string key)
		{
			if (key == "lock")
			{
				float bw = size * 0.7f, bh = size * 0.5f;
				float bb = y - size * 0.45f;
				this.RectBL(x - bw / 2f, bb, bw, bh, false);
				float ro = size * 0.26f, th = size * 0.09f;
				float cy = bb + bh + size * 0.1f;
				this.RectBL(x - ro, bb + bh, th, cy - bb - bh, false);
				this.RectBL(x + ro - th, bb + bh, th, cy - bb - bh, false);
				float d = this.ppu;
				this.ring(x / d, cy / d, ro / d, (ro - th) / d, 0f, 3.1415927f, MeshDrawer.segCount(ro, 3.1415927f));
			}
		}
		#endregion

		#region images
		/// <summary>
		/// Draws the image (Img, or the current one) sx, sy times its size with its point px, py (0..1
		/// from the bottom-left) on x, y.
		/// </summary>
		public void DrawScaleGraph2(float x, float y, float px, float py, float sx, float sy, Sprite Img = null)
		{
			if (Img != null)
			{
				this.initForImg(Img);
			}
			float w = this.img_w * sx, h = this.img_h * sy;
			this.RectBL(x - w * px, y - h * py, w, h, false);
		}

		public void DrawScaleGraph(float x, float y, float sx, float sy, Sprite Img)
		{
			this.DrawScaleGraph2(x, y, 0.5f, 0.5f, sx, sy, Img);
		}

		public void DrawCen(float x, float y, Sprite Img = null)
		{
			this.DrawScaleGraph2(x, y, 0.5f, 0.5f, 1f, 1f, Img);
		}

		/// <summary>
		/// Draws the image with its bottom-left corner on x, y.
		/// </summary>
		public void DrawGraph(float x, float y, Sprite Img = null)
		{
			this.DrawScaleGraph2(x, y, 0f, 0f, 1f, 1f, Img);
		}

		public void DrawRotaGraph(float x, float y, float scale, float rot, Sprite Img, bool f)
		{
			this.rotaGraph(x, y, 0.5f, 0.5f, scale, rot, Img, f);
		}

		/// <summary>
		/// Image turned by a5 radians around its point a2, a3 (0..1), which lies on x, y; scale a4.
		/// </summary>
		public void DrawRotaGraph2(int x, int y, float a2, float a3, float a4, float a5, Sprite Img)
		{
			this.rotaGraph((float)x, (float)y, a2, a3, a4, a5, Img, false);
		}

		public void DrawRotaGraphSP(float x, float y, float scale, float rot, Sprite Img, bool f)
		{
			this.rotaGraph(x, y, 0.5f, 0.5f, scale, rot, Img, f);
		}

		private void rotaGraph(float x, float y, float px, float py, float scale, float rot, Sprite Img, bool flip)
		{
			if (Img != null)
			{
				this.initForImg(Img);
			}
			float w = this.img_w * scale, h = this.img_h * scale;
			float l = -w * px, r = w * (1f - px), b = -h * py, t = h * (1f - py);
			float c = (float)Math.Cos(rot), s = (float)Math.Sin(rot);
			float d = this.ppu;
			float ul = flip ? (this.uv_left + this.uv_width) : this.uv_left;
			float ur = flip ? this.uv_left : (this.uv_left + this.uv_width);
			float vb = this.uv_top, vt = this.uv_top + this.uv_height;
			int i = this.addV((x + l * c - b * s) / d, (y + l * s + b * c) / d, this.Col, ul, vb);
			this.addV((x + l * c - t * s) / d, (y + l * s + t * c) / d, this.Col, ul, vt);
			this.addV((x + r * c - t * s) / d, (y + r * s + t * c) / d, this.Col, ur, vt);
			this.addV((x + r * c - b * s) / d, (y + r * s + b * c) / d, this.Col, ur, vb);
			this.addTri(i, i + 1, i + 2);
			this.addTri(i, i + 2, i + 3);
		}
		#endregion

		private static bool sameColor(Color32 a, Color32 b)
		{
			return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		}
	}
}
