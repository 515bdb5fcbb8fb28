namespace XX
{
	public class SORT<T>
	{
		public delegate int FnSort(T a, T b);

		private SORT<T>.FnSort FnDefault;

		public SORT(SORT<T>.FnSort Fn)
		{
			this.FnDefault = Fn;
		}

		/// <summary>
		/// Sorts A in place, ascending by Fn (or the comparison given to the constructor when Fn is
		/// null).
		/// </summary>
		public void qSort(T[] A, SORT<T>.FnSort Fn)
		{
			if (Fn == null)
			{
				Fn = this.FnDefault;
			}
			System.Array.Sort(A, (a, b) => Fn(a, b));
		}
	}
}
