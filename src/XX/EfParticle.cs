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
			SPARK,
			RECT
		}
		private static Dictionary<string, EfParticle> ODef = new Dictionary<string, EfParticle>();
		public static EfParticle Regist(EfParticle P)
		{
			EfParticle.ODef[P.key] = P;
			return P;
		}
		public static EfParticle Get(string key)
		{
			EfParticle efParticle;
			if (!EfParticle.ODef.TryGetValue(key, out efParticle))
			{
				return null;
			}
			return efParticle;
		}
		public string key;
		public int cnt = 8;
		/// <summary>
		/// Life of one particle in frames.
		/// </summary>
		public int maxt = 30;
		/// <summary>
		/// The particles start at random within this many frames.
		/// </summary>
		public int delay;
		public float slen_min;
		public float slen_max = 60f;
		public float agR;
		public float agR_range = 6.2831855f;
		public float size_min = 3f;
		public float size_max = 6f;
		public float size_end = 1f;
		public float gravity;
		public float rotspd;
		public int fadein;
		public uint col0 = 0xFFFFFFFFU;
		public uint col1 = 0x00FFFFFFU;
		public BLEND blend = BLEND.ADD;
		public EfParticle.SHAPE shape;
		/// <summary>
		/// Line width of outlined shapes; 0 fills them.
		/// </summary>
		public float thick;
		public bool is_bottom = true;
		/// <summary>
		/// When more than 0, PtcST makes it an emitter started again every setter_intv frames (see
		/// EfParticleSetter), for setter_maxt frames (0: until cleared) while FnSetterContinue holds.
		/// </summary>
		public int setter_intv;
		public int setter_maxt;
		public Func<bool> FnSetterContinue;
		public FnPtcInit FnInit;
		public FnPtcExpand FnExpand = new FnPtcExpand(EfParticle.fnExpandRadial);
		public FnPtcDraw FnDraw = new FnPtcDraw(EfParticle.fnDrawShape);
		public EffectItem Item;
		public EfParticleVarContainer Vars;
		public float x;
		public float y;
		public float z;
		public int time;
		public int saf;
		public int index;
		public float t;
		public float tz;
		public float px;
		public float py;
		public float agR_cur;
		public MeshDrawer Md;
		public EfParticle(string _key)
		{
			this.key = _key;
		}
		public EfParticle Clone()
		{
			EfParticle efParticle = (EfParticle)base.MemberwiseClone();
			efParticle.Item = null;
			efParticle.Md = null;
			return efParticle;
		}
		public int getTotalTime()
		{
			return this.maxt + this.delay;
		}
		/// <summary>
		/// The drawing of a run: each particle that is alive at E.af is placed and drawn.
		/// </summary>
		public bool runItem(EffectItem E)
		{
			this.Md = E.GetMesh(this.blend, this.is_bottom);
			for (int i = 0; i < this.cnt; i++)
			{
				uint num = X.GETRAN2((int)(E.ran & 65535U) + i * 13, i + 3);
				this.index = i;
				this.t = E.af - ((this.delay > 0) ? (X.RAN(num, 11) * (float)this.delay) : 0f);
				if (this.t >= 0f && this.t < (float)this.maxt)
				{
					this.tz = this.t / (float)this.maxt;
					float num2 = X.NAIBUN_I(this.slen_min, this.slen_max, X.RAN(num, 3)) * X.ZSIN(this.tz, 1f);
					if (this.FnExpand(E, this, num2, num))
					{
						this.FnDraw(E, this, num);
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
			Color32 result = default(Color32);
			result.a = (byte)X.IntR(X.NAIBUN_I((float)(c0 >> 24), (float)(c1 >> 24), t));
			result.r = (byte)X.IntR(X.NAIBUN_I((float)((c0 >> 16) & 255U), (float)((c1 >> 16) & 255U), t));
			result.g = (byte)X.IntR(X.NAIBUN_I((float)((c0 >> 8) & 255U), (float)((c1 >> 8) & 255U), t));
			result.b = (byte)X.IntR(X.NAIBUN_I((float)(c0 & 255U), (float)(c1 & 255U), t));
			return result;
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
			float num = X.NAIBUN_I(P.size_min, P.size_max, X.RAN(ran, 7)) * X.NAIBUN_I(1f, P.size_end, P.tz);
			float num2 = X.RAN(ran, 9) * 6.2831855f + P.rotspd * P.tz;
			MeshDrawer md = P.Md;
			md.Col = P.getColor();
			switch (P.shape)
			{
			case EfParticle.SHAPE.STAR:
				md.Star(P.px, P.py, num, num2, 5, 0.5f, P.thick, false, 0f, 0f);
				break;
			case EfParticle.SHAPE.CIRCLE:
				md.Circle(P.px, P.py, num, P.thick, false, 0f, 0f);
				break;
			case EfParticle.SHAPE.RING:
				md.Circle(P.px, P.py, num * X.ZSIN(P.tz, 1f), X.Mx<float>(0.5f, P.thick * (1f - P.tz)), false, 0f, 0f);
				break;
			case EfParticle.SHAPE.SPARK:
			{
				float num3 = X.Cos(P.agR_cur) * num;
				float num4 = X.Sin(P.agR_cur) * num;
				md.Line(P.px - num3, P.py - num4, P.px + num3, P.py + num4, X.Mx<float>(1f, P.thick), false, 0f, 0f);
				break;
			}
			case EfParticle.SHAPE.RECT:
				md.Rect(P.px, P.py, num, num, false);
				break;
			}
			return true;
		}
	}
}
