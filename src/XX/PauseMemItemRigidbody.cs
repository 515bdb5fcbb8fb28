using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class PauseMemItemRigidbody : PauseMemItem
	{
		public PauseMemItemRigidbody(Rigidbody2D _R2D) { }
	}
}
