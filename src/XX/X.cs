/*
 * Static helpers used across the game: clamping and rounding, interpolation and easing curves,
 * trigonometry in radians or in shares of a period, random numbers, text formatting and in-place
 * array editing. XORSP, XORSPS, ranNm and shuffle draw from one xorshift state held in four static
 * fields; the static constructor and init1 reset it, so the same sequence follows each reset,
 * while GETRAN2 and RAN are stateless hashes. Many array helpers treat default(T) as an empty slot
 * and expect filled items packed from index 0; emptyIndex finds that boundary for the *Empty
 * helpers. The easing curves all get their 0..1 level from Z01.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace XX
{
	public static class X
	{
		public static bool D = true;
		public static bool DEBUG;
		public static bool DEBUG_PLAYER;
		public static bool DEBUGNOSND;
		public static int AF = 1;
		public static float PI = 3.1415927f;
		public static float PI2 = 6.2831855f;
		public static IN _stage;

		/// <summary>
		/// xors advances these four words and initXors sets their fixed start, so every caller
		/// shares one sequence and any extra draw shifts all later ones.
		/// </summary>
		private static uint xs_x;
		private static uint xs_y;
		private static uint xs_z;
		private static uint xs_w;

		static X()
		{
			X.initXors();
		}

		public static void init1()
		{
			X.D = true;
			X.AF = 1;
			X.initXors();
		}

		private static void initXors()
		{
			X.xs_x = 123456789U;
			X.xs_y = 362436069U;
			X.xs_z = 521288629U;
			X.xs_w = 88675123U;
		}

		public static void de(string s, object o = null)
		{
			Debug.Log(s);
		}

		public static void dl(string s, bool b = false)
		{
			Debug.Log(s);
		}

		// numbers
		public static float Abs(float v)
		{
			return (v < 0f) ? (-v) : v;
		}

		public static float absmin(float v, float max)
		{
			if (v > max)
			{
				return max;
			}
			if (v < -max)
			{
				return -max;
			}
			return v;
		}

		/// <summary>
		/// Floors, so negatives go down: -0.5 gives -1, where a plain (int) cast gives 0.
		/// </summary>
		public static int Int(float v)
		{
			return (int)Math.Floor(v);
		}

		public static int IntC(float v)
		{
			return (int)Math.Ceiling(v);
		}

		/// <summary>
		/// Rounds halves up: 2.5 gives 3 and -2.5 gives -2.
		/// </summary>
		public static int IntR(float v)
		{
			return (int)Math.Floor(v + 0.5);
		}

		public static T Mn<T>(T a, T b)
		{
			return (Comparer<T>.Default.Compare(b, a) < 0) ? b : a;
		}

		public static T Mx<T>(T a, T b)
		{
			return (Comparer<T>.Default.Compare(b, a) > 0) ? b : a;
		}

		/// <summary>
		/// If min &gt; max, max wins: MMX(5, 3, 1) gives 1.
		/// </summary>
		public static T MMX<T>(T min, T v, T max)
		{
			return X.Mn(X.Mx(min, v), max);
		}

		public static bool BTW(float min, float v, float max)
		{
			return min <= v && v < max;
		}

		public static bool BTWW(float min, float v, float max)
		{
			return min <= v && v <= max;
		}

		/// <summary>
		/// Ranges that only touch do not overlap: 0..2 and 2..4 with extend 0 give false.
		/// </summary>
		public static bool isCovering(int a0, int a1, int b0, int b1, float extend)
		{
			return a0 - extend < b1 && b0 < a1 + extend;
		}

		public static bool isContaining(int a0, int a1, int b0, int b1, float extend)
		{
			return a0 - extend <= b0 && b1 <= a1 + extend;
		}

		public static float MPF(bool f)
		{
			return f ? 1f : (-1f);
		}

		public static float Pow(float v, int n)
		{
			return (float)Math.Pow(v, n);
		}

		public static float Nm(string s, float def)
		{
			float v;
			// The invariant culture reads "1.5" the same under any locale; text that does not
			// parse, null included, gives def.
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public static float Nm(int v, float def)
		{
			return v;
		}

		// interpolation
		public static float NI(int n, float a, float t)
		{
			return X.NAIBUN_I(n, a, t);
		}

		public static float NAIBUN_I(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		public static float BEZIER_I(float a, float b, float c, float d, float t)
		{
			float u = 1f - t;
			return u * u * u * a + 3f * u * u * t * b + 3f * u * t * t * c + t * t * t * d;
		}

		/// <summary>
		/// Steps v toward dep by at most spd and stops on it: v=0, dep=1, spd=0.3 gives 0.3, and
		/// v=0.9 gives 1.
		/// </summary>
		public static float VALWALK(float v, float dep, float spd)
		{
			if (v < dep)
			{
				return X.Mn(v + spd, dep);
			}
			return X.Mx(v - spd, dep);
		}

		/// <summary>
		/// Direction from (a,b) to (c,d) as a share of a turn: Atan2 over 2π is -0.5..0.5 and
		/// negatives add 1, so straight down gives -0.25+1 = 0.75.
		/// </summary>
		public static float GA01(float a, float b, float c, float d)
		{
			float r = (float)Math.Atan2(d - b, c - a) / X.PI2;
			return (r < 0f) ? (r + 1f) : r;
		}

		// trigonometry; SINI/COSI/Cos0 take the angle as a share of a period
		public static float Sin(float r)
		{
			return (float)Math.Sin(r);
		}

		public static float Cos(float r)
		{
			return (float)Math.Cos(r);
		}

		public static float Cos0(float r)
		{
			return X.Cos(r * X.PI2);
		}

		public static float SINI(float t, float period)
		{
			return X.Sin(t / period * X.PI2);
		}

		public static float COSI(float t, float period)
		{
			return X.Cos(t / period * X.PI2);
		}

		/// <summary>
		/// Wraps negative t too: t=-1, frames 4, speed 2 gives floor(-0.5) = -1, -1 % 4 = -1, plus
		/// 4 is 3.
		/// </summary>
		public static int ANM(int t, int frames, float speed)
		{
			int frame = X.Int(t / speed) % frames;
			return (frame < 0) ? (frame + frames) : frame;
		}

		/// <summary>
		/// t=-5, period 20, max 1: -5 % 20 = -5, plus 20 is 15, giving 0.75.
		/// </summary>
		public static float ANMP(float t, int period, float max)
		{
			float pos = t % period;
			if (pos < 0f)
			{
				pos += period;
			}
			return pos / period * max;
		}

		public static Vector2 ROTV2e(Vector2 v, float r)
		{
			float c = X.Cos(r);
			float s = X.Sin(r);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		public static Vector3 ROTV3e(Vector3 v, float r)
		{
			float c = X.Cos(r);
			float s = X.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		// easing: t / max clamped to 0..1, then shaped; each gives 0 at 0 and 1 at 1
		private static float Z01(float t, float max)
		{
			// A zero max makes a step, with t of 0 or more giving 1 and negative t giving 0;
			// otherwise t/max is clamped, so t=3, max=2 gives 1.
			float z = (max == 0f) ? ((t >= 0f) ? 1f : 0f) : (t / max);
			return (z < 0f) ? 0f : ((z > 1f) ? 1f : z);
		}

		public static float Z0(float t)
		{
			return (t >= 1f) ? 1f : 0f;
		}

		public static float ZLINE(float t, float max = 1)
		{
			return X.Z01(t, max);
		}

		public static float ZSIN(float t, float max = 1)
		{
			return X.Sin(X.Z01(t, max) * X.PI * 0.5f);
		}

		/// <summary>
		/// The outer ZSIN reads the inner 0..1 result with max 1, strengthening the ease-out: level
		/// 0.5 becomes about 0.71, then about 0.9.
		/// </summary>
		public static float ZSIN2(float t, float max = 1)
		{
			return X.ZSIN(X.ZSIN(t, max));
		}

		public static float ZSIN3(float t, float max)
		{
			return X.ZSIN(X.ZSIN2(t, max));
		}

		public static float ZSINV(float t)
		{
			return X.ZSINV(t, 1f);
		}

		public static float ZSINV(float t, float max)
		{
			return 1f - X.Cos(X.Z01(t, max) * X.PI * 0.5f);
		}

		public static float ZCOS(float t, float max = 1)
		{
			return 0.5f - 0.5f * X.Cos(X.Z01(t, max) * X.PI);
		}

		public static float ZPOW(float t, float max = 1)
		{
			float z = X.Z01(t, max);
			return z * z;
		}

		// random: xorshift128
		public static uint xors()
		{
			uint t = X.xs_x ^ (X.xs_x << 11);
			X.xs_x = X.xs_y;
			X.xs_y = X.xs_z;
			X.xs_z = X.xs_w;
			X.xs_w = X.xs_w ^ (X.xs_w >> 19) ^ (t ^ (t >> 8));
			return X.xs_w;
		}

		public static float XORSP()
		{
			// Keeps the low 24 bits, which a float holds exactly, and divides by 2^24, giving 0 up
			// to but not including 1.
			return (X.xors() & 16777215U) / 16777216f;
		}

		public static float XORSPS()
		{
			return X.XORSP() * 2f - 1f;
		}

		public static float ranNm(float a, float b)
		{
			return a + (b - a) * X.XORSP();
		}

		private static uint mix32(uint x)
		{
			x ^= x >> 16;
			x *= 2146121005U;
			x ^= x >> 15;
			x *= 2221713035U;
			x ^= x >> 16;
			return x;
		}

		/// <summary>
		/// A hash of the pair that touches no xorshift state, so the same pair always gives the
		/// same value and the xors sequence does not move.
		/// </summary>
		public static uint GETRAN2(int a, int b)
		{
			return X.mix32((uint)a * 2654435761U ^ X.mix32((uint)b + 1013904223U));
		}

		public static float RAN(uint ran, int seed)
		{
			return (X.mix32(ran ^ ((uint)seed * 2246822519U)) & 16777215U) / 16777216f;
		}

		// text
		public static string spr0(int v, int digits, char fill)
		{
			return v.ToString(CultureInfo.InvariantCulture).PadLeft(digits, fill);
		}

		public static string spr_after(float v, int digits)
		{
			return v.ToString("F" + digits, CultureInfo.InvariantCulture);
		}

		public static int FnSortIntager(int a, int b)
		{
			return a - b;
		}

		// arrays
		public static float getArrayRealNum(float[] A, float level)
		{
			// Reads A at a fractional index: level 1.25 on {0, 10, 20} blends A[1] and A[2] a
			// quarter of the way to 12.5; levels at or past the last index give the last item.
			int len = A.Length;
			if (len == 0)
			{
				return 0f;
			}
			if (level <= 0f)
			{
				return A[0];
			}
			int i = X.Int(level);
			if (i >= len - 1)
			{
				return A[len - 1];
			}
			return X.NAIBUN_I(A[i], A[i + 1], level - i);
		}

		public static float getArrayRealNum(int[] A, float level)
		{
			return X.getArrayRealNum(Array.ConvertAll(A, (int v) => (float)v), level);
		}

		public static int sum(int[] A)
		{
			int total = 0;
			for (int i = 0; i < A.Length; i++)
			{
				total += A[i];
			}
			return total;
		}

		public static void ALLM1(int[] A)
		{
			Array.Fill(A, -1);
		}

		public static int[] makeCountUpArray(int len, int start, int step)
		{
			int[] Ret = new int[len];
			for (int i = 0; i < len; i++)
			{
				Ret[i] = start + step * i;
			}
			return Ret;
		}

		public static T[] makeEmptyArray<T>(int len, T a, T fill)
		{
			T[] Ret = new T[len];
			Array.Fill(Ret, a);
			return Ret;
		}

		/// <summary>
		/// Empty means equal to default(T), so a real 0 in an int array also counts as empty.
		/// </summary>
		private static bool isEmpty<T>(T v)
		{
			return EqualityComparer<T>.Default.Equals(v, default(T));
		}

		// index of the first empty slot: items of an "empty" array are packed from index 0
		private static int emptyIndex<T>(T[] A)
		{
			for (int i = 0; i < A.Length; i++)
			{
				if (X.isEmpty(A[i]))
				{
					return i;
				}
			}
			return A.Length;
		}

		public static int countNotEmpty<T>(T[] A)
		{
			int cnt = 0;
			for (int i = 0; i < A.Length; i++)
			{
				if (!X.isEmpty(A[i]))
				{
					cnt++;
				}
			}
			return cnt;
		}

		public static int isin<T>(T[] A, T v)
		{
			return Array.IndexOf(A, v);
		}

		public static void push<T>(ref T[] A, T v)
		{
			Array.Resize(ref A, A.Length + 1);
			A[A.Length - 1] = v;
		}

		public static void pushToEmpty<T>(T[] A, T v, int count)
		{
			int at = X.emptyIndex(A);
			while (count-- > 0 && at < A.Length)
			{
				A[at++] = v;
			}
		}

		public static void pushToEmptyA<T>(T[] A, T[] B)
		{
			int at = X.emptyIndex(A);
			for (int i = 0; i < B.Length && at < A.Length; i++)
			{
				if (!X.isEmpty(B[i]))
				{
					A[at++] = B[i];
				}
			}
		}

		public static void shift<T>(ref T[] A, int k)
		{
			X.splice(ref A, 0, k);
		}

		/// <summary>
		/// Keeps the length and fills the last k slots with default(T): {1,2,3,4} with k=1 gives
		/// {2,3,4,0}.
		/// </summary>
		public static void shiftEmpty<T>(T[] A, int k, int start = 0)
		{
			for (int i = start; i < A.Length; i++)
			{
				A[i] = ((i + k < A.Length) ? A[i + k] : default(T));
			}
		}

		/// <summary>
		/// Leaves the last k slots as they were, so {1,2,3,4} with k=1 gives {2,3,4,4}.
		/// </summary>
		public static void shiftNotInput<T>(T[] A, int k, int start)
		{
			for (int i = start; i + k < A.Length; i++)
			{
				A[i] = A[i + k];
			}
		}

		public static void shuffle<T>(T[] A, int len)
		{
			len = ((len < 0 || len > A.Length) ? A.Length : len);
			for (int i = len - 1; i > 0; i--)
			{
				int j = X.Mn((int)(X.XORSP() * (i + 1)), i);
				T t = A[i];
				A[i] = A[j];
				A[j] = t;
			}
		}

		public static void shuffleEmpty<T>(T[] A)
		{
			X.shuffle(A, X.emptyIndex(A));
		}

		public static void splice<T>(ref T[] A, int start, int count)
		{
			T[] Anew = new T[A.Length - count];
			Array.Copy(A, 0, Anew, 0, start);
			Array.Copy(A, start + count, Anew, start, Anew.Length - start);
			A = Anew;
		}

		public static void unshift<T>(ref T[] A, T v)
		{
			T[] Anew = new T[A.Length + 1];
			Array.Copy(A, 0, Anew, 1, A.Length);
			Anew[0] = v;
			A = Anew;
		}

		public static void unshiftEmpty<T>(T[] A, T v, int i)
		{
			if (A.Length == 0)
			{
				return;
			}
			// i is clamped to 0..first empty slot (and the last index); when A is full its last
			// item falls off. {1,2,0,0}, v=9, i=5 gives {1,2,9,0}.
			int at = X.MMX(0, i, X.Mn(X.emptyIndex(A), A.Length - 1));
			for (int j = A.Length - 1; j > at; j--)
			{
				A[j] = A[j - 1];
			}
			A[at] = v;
		}

		public static void unshiftToEmptyA<T>(T[] A, T[] B)
		{
			// B's non-empty items go first in B's order and pushed-out items are lost: A={1,2,0},
			// B={7,0,8} gives {7,8,1}.
			int cnt = X.Mn(X.countNotEmpty(B), A.Length);
			if (cnt == 0)
			{
				return;
			}
			for (int i = A.Length - 1; i >= cnt; i--)
			{
				A[i] = A[i - cnt];
			}
			int at = 0;
			for (int j = 0; j < B.Length && at < cnt; j++)
			{
				if (!X.isEmpty(B[j]))
				{
					A[at++] = B[j];
				}
			}
		}

		public static void setSpriteAlpha(SpriteRenderer Spr, float alpha)
		{
			// Color is a struct, so it is copied out, changed and set back.
			Color color = Spr.color;
			color.a = alpha;
			Spr.color = color;
		}
	}
}
