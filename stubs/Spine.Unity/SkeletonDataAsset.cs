// Stand-in for the Spine runtime's SkeletonDataAsset: reads the skeleton JSON's skins and animations.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public SpineAtlasAsset[] atlasAssets;
		public float scale;
		public TextAsset skeletonJSON;
		public string[] fromAnimation;
		public string[] toAnimation;
		public float[] duration;
		public float defaultMix;
		private SkeletonData skeletonData;

		// Forgets what was read, so the next use reads the JSON again.
		public void Clear()
		{
			this.skeletonData = null;
		}

		public SkeletonData GetSkeletonData()
		{
			if (this.skeletonData == null)
			{
				// This stub reads only skin names and animation events and lengths, ignoring scale
				// and atlasAssets, which the Spine runtime applies when reading skeleton data.
				this.skeletonData = ReadJson(this.skeletonJSON.text);
			}
			return this.skeletonData;
		}

		private static SkeletonData ReadJson(string json)
		{
			SkeletonData data = new SkeletonData();
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement root = doc.RootElement;
				foreach (JsonElement skin in root.GetProperty("skins").EnumerateArray())
				{
					data.Skins.Add(skin.GetProperty("name").GetString());
				}
				foreach (JsonProperty anim in root.GetProperty("animations").EnumerateObject())
				{
					List<Spine.Event> events = new List<Spine.Event>();
					foreach (JsonElement key in anim.Value.GetProperty("events").EnumerateArray())
					{
						events.Add(new Spine.Event(key.GetProperty("time").GetSingle()));
					}
					data.Animations.Add(new Spine.Animation(anim.Name, events, LastTime(anim.Value)));
				}
			}
			return data;
		}

		// The largest key time anywhere under an animation (every timeline and its events).
		private static float LastTime(JsonElement el)
		{
			float max = 0f;
			if (el.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty p in el.EnumerateObject())
				{
					if (p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number)
					{
						max = Math.Max(max, p.Value.GetSingle());
					}
					else
					{
						max = Math.Max(max, LastTime(p.Value));
					}
				}
			}
			else if (el.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in el.EnumerateArray())
				{
					max = Math.Max(max, LastTime(item));
				}
			}
			return max;
		}
	}
}
