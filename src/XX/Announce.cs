using UnityEngine;

namespace XX
{
	/// <summary>
	/// A short message drawn with the ChrM font on a layer; it fades in, stays for its time in
	/// frames, fades out and destroys its object.
	/// </summary>
	public class Announce : MonoBehaviour
	{
		private const int FADE_T = 10;
		private const float SCALE = 2f;
		private MultiMeshRenderer MMRD;
		private MeshDrawer Md;
		private string key;
		private int maxt;
		private int t;

		public static Announce Set(string key, int time, int layer)
		{
			GameObject gameObject = new GameObject("Announce-" + key);
			gameObject.layer = layer;
			Announce announce = gameObject.AddComponent<Announce>();
			announce.init(key, time);
			X.dl("announce: " + key);
			return announce;
		}

		private void init(string _key, int time)
		{
			this.key = _key;
			this.maxt = time;
			this.t = 0;
			BMListChars chrs = MTRX.getChrs("ChrM");
			this.MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
			this.Md = this.MMRD.Make(BLEND.NORMAL, chrs.texture);
			this.Md.Col = MTRX.ColWhite;
			chrs.DrawScaleStringTo(this.Md, this.key, 0f, 0f, SCALE, SCALE, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			this.Md.updateForMeshRenderer(false);
			this.MMRD.setPointsAlpha(0f);
		}

		private void Update()
		{
			if (this.MMRD == null)
			{
				return;
			}
			this.t++;
			if (this.t >= this.maxt)
			{
				this.MMRD = null;
				IN.DestroyOne(base.gameObject);
				return;
			}
			this.MMRD.setPointsAlpha(X.ZLINE((float)this.t, (float)FADE_T) * X.ZLINE((float)(this.maxt - this.t), (float)FADE_T));
		}
	}
}
