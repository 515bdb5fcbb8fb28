using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public enum KeyCode
	{
		A, C, D, S, W, X, Y, Z, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
	}
}
