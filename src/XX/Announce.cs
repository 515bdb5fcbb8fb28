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
		private int maxt;
		private int t;

		public static Announce Set(string key, int time, int layer)
		{
			GameObject gameObject = new GameObject("Announce-" + key);
			gameObject.layer = layer;
			Announce announce = gameObject.AddComponent<Announce>();
			announce.maxt = time;
			BMListChars chrs = MTRX.getChrs("ChrM");
			announce.MMRD = gameObject.AddComponent<MultiMeshRenderer>();
			MeshDrawer md = announce.MMRD.Make(BLEND.NORMAL, chrs.texture);
			md.Col = MTRX.ColWhite;
			chrs.DrawScaleStringTo(md, key, 0f, 0f, SCALE, SCALE, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			md.updateForMeshRenderer(false);
			announce.MMRD.setPointsAlpha(0f);
			X.dl("announce: " + key);
			return announce;
		}

		private void Update()
		{
			this.t++;
			if (this.t >= this.maxt)
			{
				IN.DestroyOne(base.gameObject);
				return;
			}
			this.MMRD.setPointsAlpha(X.ZLINE((float)this.t, (float)FADE_T) * X.ZLINE((float)(this.maxt - this.t), (float)FADE_T));
		}
	}
}
