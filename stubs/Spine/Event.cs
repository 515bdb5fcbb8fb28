using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Spine;
using Spine.Unity;
namespace Spine
{
	public class Event
	{
	}
}
