using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class GameObject : Object
	{
		public GameObject(string name) { }
		public Transform transform { get; }
		public int layer { get; set; }
		public string tag { get; set; }
		public bool isStatic { get; set; }
		public T AddComponent<T>() where T : Component { throw new NotImplementedException(); }
		public T GetComponent<T>() { throw new NotImplementedException(); }
		public void SetActive(bool value) { throw new NotImplementedException(); }
		public static GameObject Find(string name) { throw new NotImplementedException(); }
	}
}
