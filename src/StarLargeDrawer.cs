/*
 * Draws a large animated star from five sprites on one MultiMeshRenderer. Start loads the sprite
 * set once into the static AImg, first from MTR and otherwise from Resources at "Drop/starl", then
 * makes one drawer per layer. The two small C1 and C2 layers are drawn once. Update redraws the
 * base, S and aura layers from IN.totalframe: base and aura alpha follow a 130-step cosine, and
 * the three layers turn once per 660, 440 and 520 steps, with base and aura turning opposite to S.
 */
using UnityEngine;
using XX;

[RequireComponent(typeof(MultiMeshRenderer))]
public class StarLargeDrawer : MonoBehaviour
{
	private void Start()
	{
		this.MMRD = base.GetComponent<MultiMeshRenderer>();
		if (StarLargeDrawer.AImg == null)
		{
			StarLargeDrawer.AImg = MTR.ADropStarL;
			if (StarLargeDrawer.AImg == null)
			{
				StarLargeDrawer.AImg = Resources.LoadAll<Sprite>("Drop/starl");
			}
		}
		this.MdBase = this.MMRD.Queue(3000).Make(XX.BLEND.ADD, StarLargeDrawer.AImg[0]);
		this.MdS = this.MMRD.Queue(3001).Make(XX.BLEND.NORMAL, StarLargeDrawer.AImg[2]);
		this.MdC1 = this.MMRD.Queue(3001).Make(XX.BLEND.ADD, StarLargeDrawer.AImg[3]);
		this.MdC1.DrawScaleGraph(-10f, 14f, 0.7f, 0.7f, StarLargeDrawer.AImg[3]);
		this.MdC1.updateForMeshRenderer(false);
		this.MdC2 = this.MMRD.Queue(3001).Make(XX.BLEND.ADD, StarLargeDrawer.AImg[4]);
		this.MdC2.DrawScaleGraph(13f, -10f, 0.6f, 0.6f, StarLargeDrawer.AImg[4]);
		this.MdC2.updateForMeshRenderer(false);
		this.MdAula = this.MMRD.Queue(3002).Make(XX.BLEND.ADD, StarLargeDrawer.AImg[1]);
	}
	private void Update()
	{
		int totalframe = IN.totalframe;
		C32 cola = MTRX.cola.White();
		float scale = 0.7f;
		this.MdBase.Col = cola.setA1(0.7f + 0.3f * X.Cos((float)totalframe / 130f * X.PI * 2f)).C;
		this.MdBase.DrawRotaGraphSP(0f, 0f, scale, -(float)totalframe / 660f * X.PI2, StarLargeDrawer.AImg[0], false);
		this.MdBase.updateForMeshRenderer(false);
		this.MdS.DrawRotaGraphSP(0f, 0f, scale, (float)totalframe / 440f * X.PI2, StarLargeDrawer.AImg[2], false);
		this.MdS.updateForMeshRenderer(false);
		this.MdAula.Col = cola.setA1(0.2f + 0.2f * X.Cos((float)totalframe / 130f * X.PI * 2f)).C;
		this.MdAula.DrawRotaGraphSP(0f, 0f, scale, -(float)totalframe / 520f * X.PI2, StarLargeDrawer.AImg[1], false);
		this.MdAula.updateForMeshRenderer(false);
	}
	private MultiMeshRenderer MMRD;
	private MeshDrawer MdBase;
	private MeshDrawer MdS;
	private MeshDrawer MdAula;
	private MeshDrawer MdC1;
	private MeshDrawer MdC2;
	public static Sprite[] AImg;
}
