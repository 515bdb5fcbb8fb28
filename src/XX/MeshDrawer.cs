using System;
using System.Collections.Generic;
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

		private List<Vector3> AVer = new List<Vector3>();
		private List<Vector2> AUv = new List<Vector2>();
		private List<Color32> ACol = new List<Color32>();
		private List<int> ATri = new List<int>();
		private Color32[] AColUploaded;
		private float points_alpha = 1f;

		// affine transform in units: x' = m00 x + m01 y + m02, y' = m10 x + m11 y + m12
		private float m00 = 1f, m01, m02, m10, m11 = 1f, m12;

		private bool active;
		private bool is_bottom;
		private bool colorassign2mtr;

		internal void connectMesh(Mesh _Ms, Material _Mtr)
		{
			this.Ms = _Ms;
			this.setMtr(_Mtr);
		}

		// the material and, when it has a texture, the whole texture as the current image
		private void setMtr(Material _Mtr)
		{
			this.Mtr = _Mtr;
			if (_Mtr != null && _Mtr.mainTexture != null)
			{
				this.initForImg(_Mtr.mainTexture);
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
			this.setMtr(Mtr);
			this.is_bottom = f;
			this.colorassign2mtr = f2;
			this.setColors(Col, ColGrd);
			if (f2 && Mtr != null)
			{
				Mtr.SetColor("_Color", Col);
			}
			this.clearBuffer();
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
			this.setColors(Col, ColGrd);
			return true;
		}

		private void setColors(Color32 Col, C32 ColGrd)
		{
			this.Col = Col;
			if (ColGrd != null)
			{
				this.ColGrd = new C32(ColGrd.C);
			}
		}

		public void Draw(int top_layer, int bottom_layer, bool temporary, Camera Cam)
		{
			this.updateForMeshRenderer(false);
			this.active = false;
		}

		public void RedrawSameMesh(int top_layer, int bottom_layer, Camera Cam)
		{
			// The mesh of the last Draw is kept as it is and shown again.
		}
		#endregion

		#region buffer and mesh
		public void clear(bool a0 = false, bool a1 = false)
		{
			this.clearBuffer();
			this.Identity();
			if (this.Ms != null)
			{
				this.Ms.Clear();
				this.AColUploaded = null;
			}
		}

		private void clearBuffer()
		{
			this.AVer.Clear();
			this.AUv.Clear();
			this.ACol.Clear();
			this.ATri.Clear();
		}

		/// <summary>
		/// Writes the buffer into the mesh. The buffer then starts empty again unless keep_buffer
		/// asks to keep it (vertices are then rewritten in place with PosReset).
		/// </summary>
		public void updateForMeshRenderer(bool keep_buffer = false)
		{
			if (this.Ms == null)
			{
				this.Ms = new Mesh();
			}
			this.Ms.Clear();
			this.Ms.vertices = this.AVer.ToArray();
			this.Ms.uv = this.AUv.ToArray();
			this.AColUploaded = this.ACol.ToArray();
			this.Ms.colors32 = this.alphaApplied(this.AColUploaded);
			this.Ms.triangles = this.ATri.ToArray();
			if (!keep_buffer)
			{
				this.clearBuffer();
			}
		}

		public void setPointsAlpha(float a)
		{
			this.points_alpha = a;
			if (this.AColUploaded != null)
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
			Color32[] R = (Color32[])A.Clone();
			for (int i = 0; i < R.Length; i++)
			{
				R[i].a = (byte)Math.Round(A[i].a * this.points_alpha);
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
			this.initForImg(Tx);
			return this;
		}

		private void initForImg(Texture Tx)
		{
			this.initForImg(Tx, 0f, 0f, Tx.width, Tx.height);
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
			this.texture_width = Tx.width;
			this.texture_height = Tx.height;
			this.uvRect(x / this.texture_width, y / this.texture_height, w / this.texture_width, h / this.texture_height, false);
		}

		public void uvRect(float l, float t, float w, float h, bool f)
		{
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
			this.Rotate(r * X.PI2);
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
		private Vector3 calcV(float xu, float yu)
		{
			float tx = this.m00 * xu + this.m01 * yu + this.m02;
			float ty = this.m10 * xu + this.m11 * yu + this.m12;
			return new Vector3(this.base_x + this.base_px_x / this.ppu + tx, this.base_y + this.base_px_y / this.ppu + ty, this.base_z);
		}

		// xu, yu in units
		private int addV(float xu, float yu, Color32 c, float u, float v)
		{
			this.AVer.Add(this.calcV(xu, yu));
			this.AUv.Add(new Vector2(u, v));
			this.ACol.Add(c);
			return this.AVer.Count - 1;
		}

		private int addV(float xu, float yu, Color32 c)
		{
			return this.addV(xu, yu, c, this.uv_left, this.uv_top);
		}

		private void addTri(int a, int b, int c)
		{
			this.ATri.Add(a);
			this.ATri.Add(b);
			this.ATri.Add(c);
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
			this.ATri.Add(this.AVer.Count + i);
			return this;
		}

		/// <summary>
		/// Adds the points of a cubic bezier (pixels) from x0, y0 to x3, y3 with the control points
		/// x1, y1 and x2, y2, divided into steps parts; returns how many vertices were added.
		/// </summary>
		public int PosBezier(int x0, float y0, float x1, float y1, int x2, float y2, int x3, float y3, float steps, bool a9)
		{
			int div = (int)steps;
			for (int i = 0; i <= div; i++)
			{
				float t = (float)i / div;
				float it = 1f - t;
				float b0 = it * it * it;
				float b1 = 3f * it * it * t;
				float b2 = 3f * it * t * t;
				float b3 = t * t * t;
				float x = b0 * x0 + b1 * x1 + b2 * x2 + b3 * x3;
				float y = b0 * y0 + b1 * y1 + b2 * y2 + b3 * y3;
				this.addV(x / this.ppu, y / this.ppu, this.Col);
			}
			return div + 1;
		}
		#endregion

		#region shapes
		// quad of the current image from corner x, y along e (its width) and f (its height), in
		// units, mirrored by flipx, flipy; cb on the edge at x, y, ct on the opposite one
		private void quad(float x, float y, float ex, float ey, float fx, float fy, Color32 cb, Color32 ct, bool flipx = false, bool flipy = false)
		{
			float ul = flipx ? (this.uv_left + this.uv_width) : this.uv_left;
			float uw = flipx ? -this.uv_width : this.uv_width;
			float vb = flipy ? (this.uv_top + this.uv_height) : this.uv_top;
			float vh = flipy ? -this.uv_height : this.uv_height;
			int i = this.addV(x, y, cb, ul, vb);
			this.addV(x + fx, y + fy, ct, ul, vb + vh);
			this.addV(x + ex + fx, y + ey + fy, ct, ul + uw, vb + vh);
			this.addV(x + ex, y + ey, cb, ul + uw, vb);
			this.addTri(i, i + 1, i + 2);
			this.addTri(i, i + 2, i + 3);
		}

		// adds the vertices a and b (units), joined to the pair added just before when join
		private void pair(float ax, float ay, float bx, float by, Color32 c, bool join)
		{
			int p = this.addV(ax, ay, c);
			this.addV(bx, by, c);
			if (join)
			{
				this.addTri(p - 2, p, p + 1);
				this.addTri(p - 2, p + 1, p - 1);
			}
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
			this.quad(x / d, y / d, w / d, 0f, 0f, h / d, this.Col, this.Col);
		}

		// image rect in pixels with mirrored uv, used by FrameDrawer
		internal void RectBLFlip(float x, float y, float w, float h, bool flipx, bool flipy)
		{
			float d = this.ppu;
			this.quad(x / d, y / d, w / d, 0f, 0f, h / d, this.Col, this.Col, flipx, flipy);
		}

		/// <summary>
		/// TOP2BOTTOM: Col on the upper edge, ColGrd on the lower one.
		/// </summary>
		public void RectBLGradation(float x, float y, float w, float h, GRD grd)
		{
			float d = this.ppu;
			this.quad(x / d, y / d, w / d, 0f, 0f, h / d, this.ColGrd.C, this.Col);
		}

		/// <summary>
		/// Outline of a w x h rect centred on x, y, the line thick wide inside it.
		/// </summary>
		public void Box(float x, float y, float w, float h, float thick, bool f)
		{
			this.RectDoughnut(x, y, w, h, x, y, Math.Max(0f, w - thick * 2f), Math.Max(0f, h - thick * 2f), f);
		}

		/// <summary>
		/// Rect w x h centred on x, y with a hole hole_w x hole_h centred on hole_x, hole_y; pixels
		/// (units when f).
		/// </summary>
		public void RectDoughnut(float x, float y, float w, float h, float hole_x, float hole_y, float hole_w, float hole_h, bool f)
		{
			float d = f ? 1f : this.ppu;
			float ol = (x - w / 2f) / d, ob = (y - h / 2f) / d, or = (x + w / 2f) / d, ot = (y + h / 2f) / d;
			float il = (hole_x - hole_w / 2f) / d, ib = (hole_y - hole_h / 2f) / d, ir = (hole_x + hole_w / 2f) / d, it = (hole_y + hole_h / 2f) / d;
			// corners counterclockwise from bottom-left, outer and inner by pairs
			float[] A = new float[] { ol, ob, il, ib, or, ob, ir, ib, or, ot, ir, it, ol, ot, il, it };
			for (int k = 0; k <= 4; k++)
			{
				int j = k % 4 * 4;
				this.pair(A[j], A[j + 1], A[j + 2], A[j + 3], this.Col, k > 0);
			}
		}

		// segments of about 4 pixels, 12 to 96 for a whole turn
		private static int segCount(float r_px, float angle)
		{
			float turn = Math.Abs(angle) / X.PI2;
			int n = (int)Math.Ceiling(r_px * Math.Abs(angle) / 4f);
			n = Math.Max(n, (int)Math.Ceiling(12f * turn));
			n = Math.Min(n, (int)Math.Ceiling(96f * turn));
			return Math.Max(1, n);
		}

		// Outline around cx, cy (units) from angle start to end in n steps, the radius of step i ro0
		// when i is even and ro1 when odd: filled from the centre (in Col, the outline points in ce0
		// and ce1 likewise) when thick is 0, else a band thick wide inside the outline.
		private void radial(float cx, float cy, float ro0, float ro1, float thick, float start, float end, int n, Color32 ce0, Color32 ce1)
		{
			int c = (thick > 0f) ? -1 : this.addV(cx, cy, this.Col);
			for (int i = 0; i <= n; i++)
			{
				float a = start + (end - start) * i / n;
				float cs = (float)Math.Cos(a), sn = (float)Math.Sin(a);
				float ro = (i % 2 == 0) ? ro0 : ro1;
				if (c < 0)
				{
					float ri = Math.Max(0f, ro - thick);
					this.pair(cx + ro * cs, cy + ro * sn, cx + ri * cs, cy + ri * sn, this.Col, i > 0);
					continue;
				}
				int p = this.addV(cx + ro * cs, cy + ro * sn, (i % 2 == 0) ? ce0 : ce1);
				if (i > 0)
				{
					this.addTri(c, p - 1, p);
				}
			}
		}

		/// <summary>
		/// Filled circle, or a ring thick wide inside radius r (pixels).
		/// </summary>
		public void Circle(float x, float y, float r, float thick = 0, bool f = false, float a5 = 0, float a6 = 0)
		{
			float d = this.ppu;
			this.radial(x / d, y / d, r / d, r / d, (thick < r) ? (thick / d) : 0f, 0f, X.PI2, MeshDrawer.segCount(r, X.PI2), this.Col, this.Col);
		}

		/// <summary>
		/// Circle of radius r (pixels), a ring when inner_ratio (inner radius / r) is above 0;
		/// segments: how many segments (0: by size), start_deg the start angle in degrees.
		/// </summary>
		public void CircleB(int x, int y, float r, int segments, int start_deg, float inner_ratio)
		{
			float d = this.ppu;
			int n = (segments > 0) ? segments : MeshDrawer.segCount(r, X.PI2);
			float start = start_deg * 0.017453292f;
			this.radial(x / d, y / d, r / d, r / d, (inner_ratio > 0f) ? (r * (1f - inner_ratio) / d) : 0f, start, start + X.PI2, n, this.Col, this.Col);
		}

		/// <summary>
		/// Filled sector of radius r (pixels) from angle start to end (radians).
		/// </summary>
		public void Arc(int x, int y, float r, float start, float end)
		{
			float d = this.ppu;
			this.radial(x / d, y / d, r / d, r / d, 0f, start, end, MeshDrawer.segCount(r, end - start), this.Col, this.Col);
		}

		/// <summary>
		/// Segment thick wide (pixels).
		/// </summary>
		public void Line(float x0, float y0, float x1, float y1, float thick, bool f = false, float a6 = 0, float a7 = 0)
		{
			float d = this.ppu;
			x0 /= d; y0 /= d; x1 /= d; y1 /= d; thick /= d;
			float dx = x1 - x0, dy = y1 - y0;
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			float nx = 0f, ny = thick / 2f;
			if (len > 0f)
			{
				nx = -dy / len * thick / 2f;
				ny = dx / len * thick / 2f;
			}
			this.pair(x0 + nx, y0 + ny, x0 - nx, y0 - ny, this.Col, false);
			this.pair(x1 + nx, y1 + ny, x1 - nx, y1 - ny, this.Col, true);
		}

		/// <summary>
		/// Star of count points (pixels): outer radius r, inner radius r * inner_ratio, turned by r2
		/// radians (0: a point upward). Filled (centre and inner corners in Col, points in ColGrd), or
		/// its outline thick wide when thick is above 0.
		/// </summary>
		public void Star(float x, float y, float r, float r2, int count, float inner_ratio, float thick = 0, bool a7 = false, float a8 = 0, float a9 = 0)
		{
			float d = this.ppu;
			float start = 1.5707964f + r2;
			this.radial(x / d, y / d, r / d, r * inner_ratio / d, thick / d, start, start + X.PI2, count * 2, this.ColGrd.C, this.Col);
		}

		/// <summary>
		/// w x h rect centred on x, y filled with vertical stripes: one every width pixels, ratio of
		/// it filled, shifted by t (0..1) of a period.
		/// </summary>
		public void StripedRect(float x, float y, float w, float h, float t, float ratio, float width, bool f)
		{
			float d = this.ppu;
			this.stripes((x - w / 2f) / d, (y - h / 2f) / d, w / d, h / d, t, ratio, width / d);
		}

		public void StripedRectBL(float x, float y, float w, float h, float t, float ratio, int width)
		{
			float d = this.ppu;
			this.stripes(x / d, y / d, w / d, h / d, t, ratio, width / d);
		}

		private void stripes(float l, float b, float w, float h, float t, float ratio, float period)
		{
			float r = l + w;
			float sw = period * ratio;
			float ph = t - (float)Math.Floor(t);
			for (float s = l + (ph - 1f) * period; s < r; s += period)
			{
				float s0 = Math.Max(s, l), s1 = Math.Min(s + sw, r);
				if (s1 > s0)
				{
					this.quad(s0, b, s1 - s0, 0f, 0f, h, this.Col, this.Col);
				}
			}
		}

		/// <summary>
		/// w x h band centred on x, y in Col, its upper and lower edges (blur_tb) fading to ColGrd
		/// over blur pixels; callers never ask for the left and right ones (blur_lr).
		/// </summary>
		public void BluredCurtain(float x, float y, float w, float h, float blur, bool blur_tb, bool blur_lr)
		{
			float d = this.ppu;
			float l = (x - w / 2f) / d, r = (x + w / 2f) / d;
			float b = (y - h / 2f) / d, t = (y + h / 2f) / d;
			float by = Math.Min(blur / d, (t - b) / 2f);
			float[] AY = new float[] { b, b + by, t - by, t };
			for (int j = 0; j < 4; j++)
			{
				this.pair(l, AY[j], r, AY[j], (j == 0 || j == 3) ? this.ColGrd.C : this.Col, j > 0);
			}
		}

		/// <summary>
		/// Dashed outline of a w x h rect with rounded corners centred on x, y: count dashes, each
		/// half of its period, moved along the outline by t (0..1) of a period; thick wide.
		/// </summary>
		public void ButtonKadomaruDashed(float x, float y, float w, float h, float t, int count, float thick)
		{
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
				for (int k = 0; k <= n; k++)
				{
					float s = s0 + (s1 - s0) * k / n;
					float px, py, nx, ny;
					MeshDrawer.kadomaruPoint(s, w, h, rad, sw, sh, arc, L, out px, out py, out nx, out ny);
					float d = this.ppu, ht = thick / 2f;
					this.pair((x + px + nx * ht) / d, (y + py + ny * ht) / d, (x + px - nx * ht) / d, (y + py - ny * ht) / d, this.Col, k > 0);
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
			float st = (k == 1) ? -1.5707964f : ((k == 3) ? 0f : ((k == 5) ? 1.5707964f : X.PI));
			a = st + s / rad;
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
				this.radial(x / d, cy / d, ro / d, ro / d, th / d, 0f, X.PI, MeshDrawer.segCount(ro, X.PI), this.Col, this.Col);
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
			this.rotaGraph(x, y, 0.5f, 0.5f, scale, rot, Img);
		}

		/// <summary>
		/// Image turned by rot radians around its point px, py (0..1), which lies on x, y, scaled by scale.
		/// </summary>
		public void DrawRotaGraph2(int x, int y, float px, float py, float scale, float rot, Sprite Img)
		{
			this.rotaGraph(x, y, px, py, scale, rot, Img);
		}

		public void DrawRotaGraphSP(float x, float y, float scale, float rot, Sprite Img, bool f)
		{
			this.rotaGraph(x, y, 0.5f, 0.5f, scale, rot, Img);
		}

		private void rotaGraph(float x, float y, float px, float py, float scale, float rot, Sprite Img)
		{
			if (Img != null)
			{
				this.initForImg(Img);
			}
			float d = this.ppu;
			float w = this.img_w * scale / d, h = this.img_h * scale / d;
			float l = -w * px, b = -h * py;
			float c = (float)Math.Cos(rot), s = (float)Math.Sin(rot);
			this.quad(x / d + l * c - b * s, y / d + l * s + b * c, w * c, w * s, -h * s, h * c, this.Col, this.Col);
		}
		#endregion

		private static bool sameColor(Color32 a, Color32 b)
		{
			return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		}
	}
}
