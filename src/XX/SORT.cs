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
			if (A.Length > 1)
			{
				this.qSortInner(A, 0, A.Length - 1, Fn);
			}
		}

		private void qSortInner(T[] A, int left, int right, SORT<T>.FnSort Fn)
		{
			while (left < right)
			{
				T pivot = A[(left + right) / 2];
				int i = left;
				int j = right;
				while (i <= j)
				{
					while (Fn(A[i], pivot) < 0)
					{
						i++;
					}
					while (Fn(A[j], pivot) > 0)
					{
						j--;
					}
					if (i <= j)
					{
						T t = A[i];
						A[i] = A[j];
						A[j] = t;
						i++;
						j--;
					}
				}
				if (j - left < right - i)
				{
					this.qSortInner(A, left, j, Fn);
					left = i;
				}
				else
				{
					this.qSortInner(A, i, right, Fn);
					right = j;
				}
			}
		}
	}
}
