namespace XX
{
	/// <summary>
	/// The slide-in layout of a BtnContainer's buttons by their carr_index, in pixels. The first
	/// row sits on the base (x is the row's centre); BoundsPx spreads count buttons a row over w
	/// (first to last centre) and the rows over h, IntvPx steps by x and y. Button i starts
	/// Delay * i frames after the first and slides in from the StartShiftPx offset over t frames.
	/// </summary>
	public class ObjCarrierCon
	{
		private const int LAYOUT_NONE = 0;
		private const int LAYOUT_BOUNDS = 1;
		private const int LAYOUT_INTV = 2;

		private float base_x;
		private float base_y;
		private int layout;
		private float lay_x;
		private float lay_y;
		private int lay_count = 1;
		private float delay;
		private float shift_x;
		private float shift_y;
		private int shift_t;

		public void BasePx(float x, float y)
		{
			this.base_x = x;
			this.base_y = y;
		}
		public ObjCarrierCon BoundsPx(float w, float h, int count)
		{
			this.layout = ObjCarrierCon.LAYOUT_BOUNDS;
			this.lay_x = w;
			this.lay_y = h;
			this.lay_count = count;
			return this;
		}
		public ObjCarrierCon IntvPx(float x, float y, int count)
		{
			this.layout = ObjCarrierCon.LAYOUT_INTV;
			this.lay_x = x;
			this.lay_y = y;
			this.lay_count = count;
			return this;
		}
		public ObjCarrierCon Delay(float t)
		{
			this.delay = t;
			return this;
		}
		public ObjCarrierCon StartShiftPx(float x, float y, int t, string a3 = "")
		{
			this.shift_x = x;
			this.shift_y = y;
			this.shift_t = t;
			return this;
		}
		/// <summary>
		/// Arrival (0..1) of the button at index, t frames after the start.
		/// </summary>
		internal float getTz(float t, int index)
		{
			return X.ZSIN(t - this.delay * index, this.shift_t);
		}
		/// <summary>
		/// Place of the button at index among count slots, in pixels.
		/// </summary>
		internal void getPosPx(int index, int count, out float x, out float y)
		{
			x = this.base_x;
			y = this.base_y;
			int col = index % this.lay_count;
			int row = index / this.lay_count;
			if (this.layout == ObjCarrierCon.LAYOUT_BOUNDS)
			{
				int rows = (count + this.lay_count - 1) / this.lay_count;
				if (this.lay_count > 1)
				{
					x += -this.lay_x * 0.5f + this.lay_x * col / (this.lay_count - 1);
				}
				if (rows > 1)
				{
					y += this.lay_y * row / (rows - 1);
				}
			}
			else if (this.layout == ObjCarrierCon.LAYOUT_INTV)
			{
				x += this.lay_x * (col - (this.lay_count - 1) * 0.5f);
				y += this.lay_y * row;
			}
		}
		internal float shiftPxX(float tz)
		{
			return this.shift_x * (1f - tz);
		}
		internal float shiftPxY(float tz)
		{
			return this.shift_y * (1f - tz);
		}
	}
}
