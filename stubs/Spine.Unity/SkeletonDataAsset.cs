// Stand-in for the Spine runtime's SkeletonDataAsset: reads the skeleton JSON's skins, events and animations, and holds the mixes.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public SpineAtlasAsset[] atlasAssets = new SpineAtlasAsset[0];
		public float scale = 0.01f;
		public TextAsset skeletonJSON;
		public string[] fromAnimation = new string[0];
		public string[] toAnimation = new string[0];
		public float[] duration = new float[0];
		public float defaultMix;
		private SkeletonData skeletonData;
		private AnimationStateData stateData;

		// Forgets what was read, so the next use reads the JSON again.
		public void Clear()
		{
			this.skeletonData = null;
			this.stateData = null;
		}

		public SkeletonData GetSkeletonData()
		{
			if (this.skeletonData == null)
			{
				this.skeletonData = ReadJson(this.skeletonJSON.text);
			}
			return this.skeletonData;
		}

		public AnimationStateData GetAnimationStateData()
		{
			if (this.stateData == null)
			{
				AnimationStateData data = new AnimationStateData(this.GetSkeletonData());
				data.DefaultMix = this.defaultMix;
				for (int i = 0; i < this.fromAnimation.Length; i++)
				{
					data.SetMix(this.fromAnimation[i], this.toAnimation[i], this.duration[i]);
				}
				this.stateData = data;
			}
			return this.stateData;
		}

		private static SkeletonData ReadJson(string json)
		{
			SkeletonData data = new SkeletonData();
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement root = doc.RootElement;
				JsonElement el;
				if (root.TryGetProperty("skins", out el))
				{
					foreach (JsonElement skin in el.EnumerateArray())
					{
						data.Skins.Add(new Skin(skin.GetProperty("name").GetString()));
					}
				}
				if (root.TryGetProperty("events", out el))
				{
					foreach (JsonProperty ev in el.EnumerateObject())
					{
						data.Events.Add(new EventData(ev.Name));
					}
				}
				if (root.TryGetProperty("animations", out el))
				{
					foreach (JsonProperty anim in el.EnumerateObject())
					{
						List<Spine.Event> events = new List<Spine.Event>();
						JsonElement keys;
						if (anim.Value.TryGetProperty("events", out keys))
						{
							foreach (JsonElement key in keys.EnumerateArray())
							{
								string name = key.GetProperty("name").GetString();
								EventData ed = data.FindEvent(name);
								if (ed == null)
								{
									throw new Exception("Event not found: " + name);
								}
								events.Add(new Spine.Event(KeyTime(key), ed));
							}
						}
						events.Sort((a, b) => a.Time.CompareTo(b.Time));
						data.Animations.Add(new Spine.Animation(anim.Name, events, LastTime(anim.Value)));
					}
				}
			}
			return data;
		}

		private static float KeyTime(JsonElement key)
		{
			JsonElement t;
			return key.TryGetProperty("time", out t) ? t.GetSingle() : 0f;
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
