// Stand-in for Unity's Matrix4x4: mRC is row R, column C; points are column vectors.
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		public float this[int row, int column]
		{
			get
			{
				switch (row * 4 + column)
				{
				case 0: return this.m00;
				case 1: return this.m01;
				case 2: return this.m02;
				case 3: return this.m03;
				case 4: return this.m10;
				case 5: return this.m11;
				case 6: return this.m12;
				case 7: return this.m13;
				case 8: return this.m20;
				case 9: return this.m21;
				case 10: return this.m22;
				case 11: return this.m23;
				case 12: return this.m30;
				case 13: return this.m31;
				case 14: return this.m32;
				case 15: return this.m33;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (row * 4 + column)
				{
				case 0: this.m00 = value; break;
				case 1: this.m01 = value; break;
				case 2: this.m02 = value; break;
				case 3: this.m03 = value; break;
				case 4: this.m10 = value; break;
				case 5: this.m11 = value; break;
				case 6: this.m12 = value; break;
				case 7: this.m13 = value; break;
				case 8: this.m20 = value; break;
				case 9: this.m21 = value; break;
				case 10: this.m22 = value; break;
				case 11: this.m23 = value; break;
				case 12: this.m30 = value; break;
				case 13: this.m31 = value; break;
				case 14: this.m32 = value; break;
				case 15: this.m33 = value; break;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 Translate(Vector3 vector)
		{
			Matrix4x4 m = identity;
			m.m03 = vector.x;
			m.m13 = vector.y;
			m.m23 = vector.z;
			return m;
		}

		public static Matrix4x4 Scale(Vector3 vector)
		{
			Matrix4x4 m = identity;
			m.m00 = vector.x;
			m.m11 = vector.y;
			m.m22 = vector.z;
			return m;
		}

		public static Matrix4x4 Rotate(Quaternion q)
		{
			Matrix4x4 m = identity;
			Vector3 c0 = q * new Vector3(1f, 0f, 0f);
			Vector3 c1 = q * new Vector3(0f, 1f, 0f);
			Vector3 c2 = q * new Vector3(0f, 0f, 1f);
			m.m00 = c0.x; m.m10 = c0.y; m.m20 = c0.z;
			m.m01 = c1.x; m.m11 = c1.y; m.m21 = c1.z;
			m.m02 = c2.x; m.m12 = c2.y; m.m22 = c2.z;
			return m;
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return Translate(pos) * Rotate(q) * Scale(s);
		}

		// An orthographic projection as Unity's cameras make it (OpenGL convention).
		internal static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			Matrix4x4 m = identity;
			m.m00 = 2f / (right - left);
			m.m11 = 2f / (top - bottom);
			m.m22 = -2f / (zFar - zNear);
			m.m03 = -(right + left) / (right - left);
			m.m13 = -(top + bottom) / (top - bottom);
			m.m23 = -(zFar + zNear) / (zFar - zNear);
			return m;
		}

		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				this.m00 * point.x + this.m01 * point.y + this.m02 * point.z + this.m03,
				this.m10 * point.x + this.m11 * point.y + this.m12 * point.z + this.m13,
				this.m20 * point.x + this.m21 * point.y + this.m22 * point.z + this.m23);
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					r[i, j] = lhs[i, 0] * rhs[0, j] + lhs[i, 1] * rhs[1, j] + lhs[i, 2] * rhs[2, j] + lhs[i, 3] * rhs[3, j];
				}
			}
			return r;
		}
	}
}
