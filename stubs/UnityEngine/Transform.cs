// Stand-in for Unity's Transform: position, rotation and scale in a hierarchy of parents and children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPosition_;
		private Quaternion localRotation_ = Quaternion.identity;
		private Vector3 localScale_ = new Vector3(1f, 1f, 1f);

		public Vector3 localPosition
		{
			get { return this.localPosition_; }
			set { this.localPosition_ = value; }
		}

		public Quaternion localRotation
		{
			get { return this.localRotation_; }
			set { this.localRotation_ = value; }
		}

		public Vector3 localScale
		{
			get { return this.localScale_; }
			set { this.localScale_ = value; }
		}

		public Vector3 position
		{
			get { return this.parent_ == null ? this.localPosition_ : this.parent_.TransformPoint(this.localPosition_); }
			set { this.localPosition_ = this.parent_ == null ? value : this.parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return this.parent_ == null ? this.localRotation_ : this.parent_.rotation * this.localRotation_; }
			set { this.localRotation_ = this.parent_ == null ? value : Quaternion.Inverse(this.parent_.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = this.localScale_;
				for (Transform p = this.parent_; p != null; p = p.parent_)
				{
					s = new Vector3(s.x * p.localScale_.x, s.y * p.localScale_.y, s.z * p.localScale_.z);
				}
				return s;
			}
		}

		// A point of this transform's local space in world space.
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = this.localRotation_ * new Vector3(p.x * this.localScale_.x, p.y * this.localScale_.y, p.z * this.localScale_.z) + this.localPosition_;
			return this.parent_ == null ? q : this.parent_.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = this.parent_ == null ? p : this.parent_.InverseTransformPoint(p);
			q = Quaternion.Inverse(this.localRotation_) * (q - this.localPosition_);
			return new Vector3(Div(q.x, this.localScale_.x), Div(q.y, this.localScale_.y), Div(q.z, this.localScale_.z));
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Transform parent
		{
			get { return this.parent_; }
			set { this.SetParent(value, true); }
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

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= this.children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return this.children[index];
		}

		public void Rotate(Vector3 eulers)
		{
			this.localRotation_ = this.localRotation_ * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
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
			for (Transform t = parent; t != null; t = t.parent_)
			{
				if (t == this)
				{
					return;
				}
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
				this.localScale_ = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.children.ToArray().GetEnumerator();
		}

		// The local values of a copy (Instantiate).
		internal virtual void CopyFrom(Transform src)
		{
			this.localPosition_ = src.localPosition_;
			this.localRotation_ = src.localRotation_;
			this.localScale_ = src.localScale_;
		}
	}
}
