using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; }
		public Vector2 velocity { get; set; }
		public void Sleep() { throw new NotImplementedException(); }
		public void WakeUp() { throw new NotImplementedException(); }
	}
}
