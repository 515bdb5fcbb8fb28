// Stand-in for Unity's Transform: position, rotation and scale in a hierarchy of parents and children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Multiplies local scales component by component up the parent chain and ignores rotation,
	/// whereas Unity's lossyScale also accounts for rotated parents.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return this.parent_ == null ? this.localPosition : this.parent_.TransformPoint(this.localPosition); }
			set { this.localPosition = this.parent_ == null ? value : this.parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return this.parent_ == null ? this.localRotation : this.parent_.rotation * this.localRotation; }
			set { this.localRotation = this.parent_ == null ? value : Quaternion.Inverse(this.parent_.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = this.localScale;
				for (Transform p = this.parent_; p != null; p = p.parent_)
				{
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				}
				return s;
			}
		}

		// A point of this transform's local space in world space.
		private Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = this.localRotation * new Vector3(p.x * this.localScale.x, p.y * this.localScale.y, p.z * this.localScale.z) + this.localPosition;
			return this.parent_ == null ? q : this.parent_.TransformPoint(q);
		}

		private Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = this.parent_ == null ? p : this.parent_.InverseTransformPoint(p);
			q = Quaternion.Inverse(this.localRotation) * (q - this.localPosition);
			return new Vector3(Div(q.x, this.localScale.x), Div(q.y, this.localScale.y), Div(q.z, this.localScale.z));
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		/// <summary>
		/// Read-only in this stub, whereas Unity's parent can also be set and then acts like
		/// SetParent with the world position kept.
		/// </summary>
		public Transform parent
		{
			get { return this.parent_; }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parent_ != null)
				{
					t = t.parent_;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return this.children.Count; }
		}

		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index)
		{
			return this.children[index];
		}

		public void Rotate(Vector3 eulers)
		{
			this.localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		public void SetParent(Transform p)
		{
			this.SetParent(p, true);
		}

		// worldPositionStays keeps the world position, rotation and scale; otherwise the local values stay.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == this.parent_)
			{
				return;
			}
			Vector3 pos = this.position;
			Quaternion rot = this.rotation;
			Vector3 scale = this.lossyScale;
			Engine.ChangeHierarchy(this.gameObject_, () =>
			{
				if (this.parent_ != null)
				{
					this.parent_.children.Remove(this);
				}
				this.parent_ = parent;
				if (parent != null)
				{
					parent.children.Add(this);
				}
			});
			if (worldPositionStays)
			{
				this.position = pos;
				this.rotation = rot;
				Vector3 ps = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
				this.localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.children.ToArray().GetEnumerator();
		}

		// The local values of a copy (Instantiate).
		internal virtual void CopyFrom(Transform src)
		{
			this.localPosition = src.localPosition;
			this.localRotation = src.localRotation;
			this.localScale = src.localScale;
		}
	}
}
