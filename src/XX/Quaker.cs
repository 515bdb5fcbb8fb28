using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Screen shake: each Vib or SinV adds a shake of a level in pixels that lasts time frames,
	/// weakening linearly to its end level. run moves the attached Transform by the summed offset
	/// (x, y, in units) and takes the previous offset back first.
	/// </summary>
	public class Quaker
	{
		private class QuakeItem
		{
			public bool sin;
			public float level;
			public float end_level;
			public float time;
			public float t;
			public float delay;
		}

		private const float SINV_PERIOD = 20f;

		private Transform Tr;
		private readonly List<QuakeItem> AItem = new List<QuakeItem>();
		public float x;
		public float y;

		public Quaker(Transform Tr)
		{
			this.Tr = Tr;
		}

		public void AttachTransform(Transform Tr)
		{
			this.applyOffset(-this.x, -this.y);
			this.Tr = Tr;
			this.applyOffset(this.x, this.y);
		}

		private void applyOffset(float dx, float dy)
		{
			if (this.Tr == null || (dx == 0f && dy == 0f))
			{
				return;
			}
			Vector3 localPosition = this.Tr.localPosition;
			localPosition.x += dx;
			localPosition.y += dy;
			this.Tr.localPosition = localPosition;
		}

		public void clear()
		{
			this.AItem.Clear();
			this.applyOffset(-this.x, -this.y);
			this.x = 0f;
			this.y = 0f;
		}

		public void run(int fcnt = 1)
		{
			float x = 0f;
			float y = 0f;
			for (int i = this.AItem.Count - 1; i >= 0; i--)
			{
				QuakeItem quakeItem = this.AItem[i];
				if (quakeItem.delay > 0f)
				{
					quakeItem.delay -= fcnt;
					continue;
				}
				quakeItem.t += fcnt;
				if (quakeItem.t >= quakeItem.time)
				{
					this.AItem.RemoveAt(i);
					continue;
				}
				float lvl = X.NAIBUN_I(quakeItem.level, quakeItem.end_level, X.ZLINE(quakeItem.t, quakeItem.time)) / IN.ppu;
				if (quakeItem.sin)
				{
					y += lvl * X.SINI(quakeItem.t, SINV_PERIOD);
				}
				else
				{
					x += lvl * X.XORSPS();
					y += lvl * X.XORSPS();
				}
			}
			this.applyOffset(x - this.x, y - this.y);
			this.x = x;
			this.y = y;
		}

		private Quaker add(bool sin, float level, float time, float end_level, int delay)
		{
			this.AItem.Add(new QuakeItem
			{
				sin = sin,
				level = level,
				end_level = ((end_level < 0f) ? 0f : end_level),
				time = time,
				delay = delay
			});
			return this;
		}

		/// <summary>
		/// A random shake of level pixels for time frames, weakening to end_level (0 when
		/// negative), after delay frames.
		/// </summary>
		public Quaker Vib(float level, float time, float end_level = -1, int delay = 0)
		{
			return this.add(false, level, time, end_level, delay);
		}

		/// <summary>
		/// A vertical sine swing, otherwise as Vib.
		/// </summary>
		public void SinV(float level, int time, float end_level, int delay)
		{
			this.add(true, level, time, end_level, delay);
		}
	}
}
