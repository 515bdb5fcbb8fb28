using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 position { get; set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }
		public Quaternion localRotation { get; set; }
		public Transform parent { get; set; }
		public Transform root { get; }
		public int childCount { get; }
		public Quaternion rotation { get; set; }
		public Transform GetChild(int index) { throw new NotImplementedException(); }
		public void Rotate(Vector3 eulers) { throw new NotImplementedException(); }
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { throw new NotImplementedException(); }
		public void SetParent(Transform p) { throw new NotImplementedException(); }
		public void SetParent(Transform parent, bool worldPositionStays) { throw new NotImplementedException(); }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}
}
