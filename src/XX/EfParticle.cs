using System;
using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// A particle effect: a named definition (count, lifetime, spread, size, colours, shape and
	/// its functions), cloned for each run. A run is an EffectItem whose drawing places and draws
	/// every particle of it.
	/// </summary>
	public class EfParticle
	{
		public enum SHAPE
		{
			STAR,
			CIRCLE,
			RING,
			SPARK
		}
		private static Dictionary<string, EfParticle> ODef = new Dictionary<string, EfParticle>();
		private static C32 Cb = new C32();
		public static void Regist(EfParticle P)
		{
			EfParticle.ODef[P.key] = P;
		}
		public static EfParticle Get(string key)
		{
			EfParticle efParticle;
			EfParticle.ODef.TryGetValue(key, out efParticle);
			return efParticle;
		}
		public string key;
		public int cnt;
		/// <summary>
		/// Life of one particle in frames.
		/// </summary>
		public int maxt;
		/// <summary>
		/// The particles start at random within this many frames.
		/// </summary>
		public int delay;
		public float slen_min;
		public float slen_max;
		public float agR;
		public float agR_range = X.PI2;
		public float size_min;
		public float size_max;
		public float size_end = 1f;
		public float gravity;
		public float rotspd;
		public int fadein;
		public uint col0;
		public uint col1;
		public BLEND blend = BLEND.ADD;
		public EfParticle.SHAPE shape;
		/// <summary>
		/// Line width of outlined shapes; 0 fills them.
		/// </summary>
		public float thick;
		/// <summary>
		/// When more than 0, PtcST makes it an emitter started again every setter_intv frames (see
		/// EfParticleSetter), until cleared or while FnSetterContinue holds.
		/// </summary>
		public int setter_intv;
		public Func<bool> FnSetterContinue;
		public FnPtcInit FnInit;
		public FnPtcExpand FnExpand = new FnPtcExpand(EfParticle.fnExpandRadial);
		public FnPtcDraw FnDraw = new FnPtcDraw(EfParticle.fnDrawShape);
		public EfParticleVarContainer Vars;
		public float x;
		public float y;
		public float z;
		public float t;
		public float tz;
		public float px;
		public float py;
		public float agR_cur;
		public MeshDrawer Md;
		/// <summary>
		/// cnt particles living maxt frames each, flying slen_min..slen_max pixels, sized
		/// size_min..size_max, coloured from col0 to col1 (0xAARRGGBB).
		/// </summary>
		public EfParticle(string _key, int _cnt, int _maxt, float _slen_min, float _slen_max, float _size_min, float _size_max, uint _col0, uint _col1)
		{
			this.key = _key;
			this.cnt = _cnt;
			this.maxt = _maxt;
			this.slen_min = _slen_min;
			this.slen_max = _slen_max;
			this.size_min = _size_min;
			this.size_max = _size_max;
			this.col0 = _col0;
			this.col1 = _col1;
		}
		public EfParticle Clone()
		{
			return (EfParticle)base.MemberwiseClone();
		}
		/// <summary>
		/// The drawing of a run: each particle that is alive at E.af is placed and drawn.
		/// </summary>
		public bool runItem(EffectItem E)
		{
			this.Md = E.GetMesh(this.blend);
			for (int i = 0; i < this.cnt; i++)
			{
				uint ran = X.GETRAN2((int)(E.ran & 65535U) + i * 13, i + 3);
				this.t = E.af - ((this.delay > 0) ? (X.RAN(ran, 11) * (float)this.delay) : 0f);
				if (this.t >= 0f && this.t < (float)this.maxt)
				{
					this.tz = this.t / (float)this.maxt;
					float slen = X.NAIBUN_I(this.slen_min, this.slen_max, X.RAN(ran, 3)) * X.ZSIN(this.tz, 1f);
					if (this.FnExpand(E, this, slen, ran))
					{
						this.FnDraw(E, this, ran);
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Spreads the particles from the item's position at a random angle within agR_range
		/// around agR, sinking by gravity.
		/// </summary>
		public static bool fnExpandRadial(EffectItem E, EfParticle P, float slen, uint ran)
		{
			P.agR_cur = P.agR + (X.RAN(ran, 5) - 0.5f) * P.agR_range;
			P.px = E.px + X.Cos(P.agR_cur) * slen;
			P.py = E.py + X.Sin(P.agR_cur) * slen - P.gravity * P.tz * P.tz;
			return true;
		}
		/// <summary>
		/// Blends two 0xAARRGGBB colours.
		/// </summary>
		public static Color32 lerpColor(uint c0, uint c1, float t)
		{
			return EfParticle.Cb.Set(c0).blend(c1, t).C;
		}
		/// <summary>
		/// Colour of the current particle: col0 to col1 over its life, faded in over fadein frames.
		/// </summary>
		public Color32 getColor()
		{
			Color32 color = EfParticle.lerpColor(this.col0, this.col1, this.tz);
			if (this.fadein > 0)
			{
				color.a = (byte)X.IntR((float)color.a * X.ZLINE(this.t, (float)this.fadein));
			}
			return color;
		}
		public static bool fnDrawShape(EffectItem E, EfParticle P, uint ran)
		{
			float size = X.NAIBUN_I(P.size_min, P.size_max, X.RAN(ran, 7)) * X.NAIBUN_I(1f, P.size_end, P.tz);
			float rot = X.RAN(ran, 9) * X.PI2 + P.rotspd * P.tz;
			MeshDrawer md = P.Md;
			md.Col = P.getColor();
			switch (P.shape)
			{
			case EfParticle.SHAPE.STAR:
				md.Star(P.px, P.py, size, rot, 5, 0.5f, P.thick, false, 0f, 0f);
				break;
			case EfParticle.SHAPE.CIRCLE:
				md.Circle(P.px, P.py, size, P.thick, false, 0f, 0f);
				break;
			case EfParticle.SHAPE.RING:
				md.Circle(P.px, P.py, size * X.ZSIN(P.tz, 1f), X.Mx<float>(0.5f, P.thick * (1f - P.tz)), false, 0f, 0f);
				break;
			case EfParticle.SHAPE.SPARK:
			{
				float dx = X.Cos(P.agR_cur) * size;
				float dy = X.Sin(P.agR_cur) * size;
				md.Line(P.px - dx, P.py - dy, P.px + dx, P.py + dy, X.Mx<float>(1f, P.thick), false, 0f, 0f);
				break;
			}
			}
			return true;
		}
	}
}
