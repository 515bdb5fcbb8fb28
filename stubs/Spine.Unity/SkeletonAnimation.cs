// Stand-in for the Spine runtime's SkeletonAnimation: plays its skeleton's AnimationState, advanced by its Update message once a frame.
using System;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public bool loop;
		public float timeScale = 1f;

		public Spine.AnimationState state { get; private set; }

		// Empties the tracks of the current state.
		public void ClearState()
		{
			this.state?.ClearTracks();
		}

		// Reads the data, checks the initial skin and makes a new AnimationState; without overwrite,
		// an initialised component is left as it is.
		public void Initialize(bool overwrite)
		{
			if (this.state != null && !overwrite)
			{
				return;
			}
			SkeletonData data = this.skeletonDataAsset.GetSkeletonData();
			if (!data.Skins.Contains(this.initialSkinName))
			{
				throw new ArgumentException("Skin not found: " + this.initialSkinName, "initialSkinName");
			}
			this.state = new Spine.AnimationState(data);
		}

		private void Update()
		{
			this.Update(Time.deltaTime);
		}

		// Advances the state by deltaTime x timeScale and raises its events; 0 only applies it.
		public void Update(float deltaTime)
		{
			if (this.state == null)
			{
				return;
			}
			this.state.Update(deltaTime * this.timeScale);
			this.state.Apply();
		}
	}
}
