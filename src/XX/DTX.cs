/*
 * Queues textured quads in pixel coordinates and draws them once, when the camera named
 * "DTXCamera" renders. Each DTX instance registers itself in a static layer list, and Lay selects
 * one as the current G. The DrawGraph overloads all end in the full overload, which fills a pooled
 * DTXImage with the current tint Col and material Mtr. OnRenderObject draws the queue and empties
 * it. DTXCamera sets up a pixel-sized orthographic camera and flips the y axis.
 */
using UnityEngine;

namespace XX
{
	public class DTX : MonoBehaviour {
		public static DTX G;
		public static DTX[] ALayer;
		public Color32 Col = new Color32( 255, 255, 255, 255 );
		public Material Mtr;
		public static Material MaterialDTXNormal;
		public static Material MaterialDTXAdd;
		private int img_i;
		private DTXImage[] AImg;
        /// <summary>
        /// Creates four empty layer slots and the two shared materials, normal and additive, from
        /// shaders looked up by name.
        /// </summary>
        public static void initDTX() {
            ALayer = new DTX[4];
            MaterialDTXNormal = new Material(Shader.Find("Renvatia/ShaderGDT"));
            MaterialDTXAdd = new Material(Shader.Find("Renvatia/ShaderGDTAdd"));
        }
        /// <summary>
        /// Reuses the first slot that is empty or that holds an object with the same game object
        /// name. If none qualifies, the array goes to X.push by reference.
        /// </summary>
        public static void assignDTX(DTX _G) {
            if (ALayer == null) initDTX();
            for (int i = 0, len=ALayer.Length; i<len; i++) {
                DTX CurGDT = ALayer[i];
                if (CurGDT == null || CurGDT.gname == _G.gname) {
                    ALayer[i] = _G;
                    return;
                }
            }
            X.push<DTX>(ref ALayer, _G);
            return;
        }
        /// <summary>
        /// Also stores the chosen layer in G, so later calls can go through DTX.G.
        /// </summary>
        public static DTX Lay(int i = 0) { return G = ALayer[i]; }

		/// <summary>
		/// Registers in Awake so the layer exists before any Start. The image pool starts at 64 and
		/// doubles when full.
		/// </summary>
		public void Awake () {
            assignDTX(this);
            AImg = new DTXImage[64];
		}
		
		public void Start () {
            if (Mtr == null) Mtr = MaterialDTXNormal;
		}
        /// <summary>
        /// Sprite overloads take the sprite's pixel rectangle inside its texture. Flip is passed on
        /// as a scale of -1.
        /// </summary>
        public DTX DrawGraph(int screen_pixel_x, int screen_pixel_y, Sprite Sp, bool flipx = false, bool flipy = false) {
            Rect srcrc = Sp.textureRect;
            return this.DrawGraph(screen_pixel_x, screen_pixel_y, Sp.texture, (int)srcrc.x, (int)srcrc.y, (int)srcrc.width, (int)srcrc.height, flipx ? -1 : 1, flipy ? -1 : 1);
        }
        public DTX DrawGraph(int screen_pixel_x, int screen_pixel_y, Texture2D Tx, bool flipx = false, bool flipy = false) {return DrawGraph(screen_pixel_x, screen_pixel_y, Tx, 0, 0, Tx.width, Tx.height, flipx ? -1 : 1, flipy ? -1 : 1); }

		/// <summary>
		/// Image objects are reused across frames. Tint and material are read now, so later SDB or
		/// blend calls don't change images already queued.
		/// </summary>
		public DTX DrawGraph(int screen_pixel_x, int screen_pixel_y, Texture2D Tx, int srcx, int srcy, int srcw, int srch, float scalex = 1, float scaley = 1, bool no_slide_when_flip = false){
			if (img_i >= this.AImg.Length) System.Array.Resize<DTXImage>(ref this.AImg, this.img_i * 2);
			DTXImage i = this.AImg[this.img_i];
			if (i == null) this.AImg[this.img_i] = i = new DTXImage();
            // A negative scale gives a rectangle of negative width that extends back from its
            // anchor. Moving the anchor by the scaled size keeps the image over the same area:
            // with srcw 32 and scalex -1, x moves right by 32.
            if (!no_slide_when_flip) {
                screen_pixel_x += scalex < 0 ? (int)(-srcw * scalex) : 0;
                screen_pixel_y += scaley < 0 ? (int)(-srch * scaley) : 0;
            }
            i.Set(this, screen_pixel_x, screen_pixel_y, Tx, srcx, srcy, srcw, srch, scalex, scaley);
			this.img_i++;
			return this;
		}

        /// <summary>
        /// Flipping swaps the edges, so the scale turns negative. x 10 and r 74 with a 32-pixel
        /// sprite give scale 2, or -2 from 74 when flipped. No slide is applied, because the swap
        /// has already placed the anchor.
        /// </summary>
        public DTX DrawExtendGraph(int screen_pixel_x, int screen_pixel_y, int screen_pixel_r, int screen_pixel_b, Sprite Sp, bool flipx = false, bool flipy = false) {
            if (flipx) {int ne_x = screen_pixel_r; screen_pixel_r = screen_pixel_x; screen_pixel_x = ne_x;}
            if (flipy) {int ne_y = screen_pixel_b; screen_pixel_b = screen_pixel_y; screen_pixel_y = ne_y;}
            Rect srcrc = Sp.textureRect;
            float scalex = (screen_pixel_r - screen_pixel_x) / srcrc.width;
            float scaley = (screen_pixel_b - screen_pixel_y) / srcrc.height;
            return this.DrawGraph(
                screen_pixel_x, screen_pixel_y, Sp.texture, (int)srcrc.x, (int)srcrc.y,
                (int)srcrc.width, (int)srcrc.height, scalex, scaley, true
            );
        }
        public DTX DrawCenScaled(int screen_pixel_x, int screen_pixel_y, float scalex, float scaley, Sprite Sp, bool flipx = false, bool flipy = false) {
            Rect srcrc = Sp.textureRect;
            if (flipx) scalex *= -1;
            if (flipy) scaley *= -1;
            // The absolute scale keeps the centre fixed under flipping. A 32-pixel sprite at scale
            // 2 centred on 100 starts at 68 and covers 68 to 132.
            screen_pixel_x -= (int)(srcrc.width * X.Abs(scalex) * 0.5f);
            screen_pixel_y -= (int)(srcrc.height* X.Abs(scaley) * 0.5f);
            return this.DrawGraph(screen_pixel_x, screen_pixel_y, Sp.texture, (int)srcrc.x, (int)srcrc.y, (int)srcrc.width, (int)srcrc.height, scalex, scaley);
        }
        public DTX DrawCen(int screen_pixel_x, int screen_pixel_y, Sprite Sp, bool flipx = false, bool flipy = false) {
            return DrawCenScaled(screen_pixel_x, screen_pixel_y, 1, 1, Sp, flipx, flipy);
        }
        /// <summary>
        /// Components are cast to byte, so values outside 0 to 255 wrap around.
        /// </summary>
        public DTX SetDrawBright(int r = 255, int g = 255, int b = 255, int a = 255) { return SDB(r, g, b, a); }
		public DTX SDB(int r=255, int g=255, int b=255, int a=255){
            Col.r = (byte)r;
            Col.g = (byte)g;
            Col.b = (byte)b;
			Col.a = (byte)a;
			return this;
		}
        public DTX SDB(C32 _Col){
            Col.r = _Col.r;
            Col.g = _Col.g;
            Col.b = _Col.b;
            Col.a = _Col.a;
            return this;
        }
        public DTX SDB(Color32 _Col){Col = _Col; return this;}
        public DTX NOD() {Col.r = 255; Col.g = 255; Col.b = 255; Col.a = 255; return this; }

        public DTX SetBlend(BLEND b) {
            switch (b) {
			case BLEND.ADD:
				this.Mtr = MaterialDTXAdd;
				break;
			default:
				this.Mtr = MaterialDTXNormal;
				break;
			}
            return this;
        }
		public DTX ADDBLEND(){
			this.Mtr = MaterialDTXAdd;
			return this;
		}

		public DTX NOB(){
			this.Mtr = MaterialDTXNormal;
			return this;
		}
		public DTX NOBD(){
			this.Mtr = MaterialDTXNormal;
			return this.NOD();
		}

		/// <summary>
		/// Unity calls this for every camera. Only "DTXCamera" draws and resets the queue, so other
		/// cameras leave the queued images in place.
		/// </summary>
		public void OnRenderObject(){
			if(Camera.current.name == "DTXCamera"){
				for(int i = 0; i < this.img_i; i++){
					this.AImg[i].Draw();
				}
				this.img_i = 0;
			}
		}


        /// <summary>
        /// The game object's name is what assignDTX uses to tell layers apart.
        /// </summary>
        public string gname { get { return gameObject.name; } }
	}

	public class DTXCamera : MonoBehaviour{
		// Use this for initialization
		void Start () {
			// Centres the camera on the screen. An orthographic size of half the screen height
			// makes one world unit one pixel. The component then disables itself after setting up
			// once.
			Vector3 pos = transform.position;
			pos.x = Screen.width / 2;
			pos.y = Screen.height / 2;
			transform.position = pos;
			var camera = GetComponent<Camera>();
			camera.orthographicSize = Screen.height / 2;

			this.fineMatrix();
			this.enabled = false;
		}
		/// <summary>
		/// Resetting first stops repeated calls from stacking the scale. The result scales x by
		/// Screen.width/900 and negates y.
		/// </summary>
		public void fineMatrix(){
			var camera = GetComponent<Camera>();
			camera.ResetProjectionMatrix();
			camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(Screen.width / 900.0f, -1, 1));
		}

	}
}
