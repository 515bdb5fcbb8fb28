using UnityEngine;
namespace XX
{
	public class EffectItem
	{
		/// <summary>
		/// A named definition: its draw function and how long it lasts in frames (0: the time the
		/// caller gives; a time of 0 lasts until the item is cleared).
		/// </summary>
		public sealed class Def
		{
			public FnEffectRun Fn;
			public int maxt;
			public Def(FnEffectRun _Fn, int _maxt)
			{
				this.Fn = _Fn;
				this.maxt = _maxt;
			}
		}
		public Effect EF;
		public string title;
		public float x;
		public float y;
		public float z;
		public int time;
		/// <summary>
		/// Frames run; negative while it still waits for its start.
		/// </summary>
		public float af;
		public int maxt;
		public uint ran;
		public FnEffectRun FnDef;
		private bool started;
		public EffectItem(Effect _EF, string _title, FnEffectRun _FnDef, float _x, float _y, float _z, int _time, int _saf, int _maxt)
		{
			this.EF = _EF;
			this.title = _title;
			this.FnDef = _FnDef;
			this.x = _x;
			this.y = _y;
			this.z = _z;
			this.time = _time;
			this.af = (float)(-_saf);
			this.maxt = _maxt;
			this.ran = X.xors();
		}
		/// <summary>
		/// Advances by fcnt frames (not on its first run, so frame 0 is drawn too) and draws; false
		/// once it has finished.
		/// </summary>
		public bool run(float fcnt)
		{
			if (this.started)
			{
				this.af += fcnt;
			}
			this.started = true;
			if (this.af < 0f)
			{
				return true;
			}
			if (this.maxt > 0 && this.af >= (float)this.maxt)
			{
				return false;
			}
			return this.FnDef(this);
		}
		/// <summary>
		/// Progress 0..1 over maxt.
		/// </summary>
		public float tz
		{
			get
			{
				return (this.maxt > 0) ? X.ZLINE(this.af, (float)this.maxt) : 0f;
			}
		}
		public float px
		{
			get
			{
				return this.x * IN.ppu;
			}
		}
		public float py
		{
			get
			{
				return this.y * IN.ppu;
			}
		}
		public MeshDrawer GetMesh(Material Mtr)
		{
			return this.EF.getMeshDrawer(Mtr);
		}
		public MeshDrawer GetMesh(BLEND blend)
		{
			return this.EF.getMeshDrawer(MTRX.blend2MtrMesh(blend));
		}
	}
}
