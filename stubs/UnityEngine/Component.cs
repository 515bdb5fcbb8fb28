using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; }
		public Transform transform { get; }
		public string tag { get; set; }
		public T GetComponent<T>() { throw new NotImplementedException(); }
	}
}
