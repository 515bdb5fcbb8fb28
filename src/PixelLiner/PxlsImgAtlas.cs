/*
 * Reads an image atlas from bytes: a list of rectangles, each with a two-part id, and a texture.
 * The texture is either loaded by the character or decoded from PNG bytes stored inline.
 * assignPxlImage then finds or creates the character's PxlImage for each rectangle's key and gives
 * it the texture and the rectangle, either as its parts image or as its main image.
 * readFromBytesStack also keeps every atlas it reads in a static list until clearLoadingStack.
 */
using System;
using PixelLiner.PixelLinerLib;
using UnityEngine;
using XX;

namespace PixelLiner {
    public class PxlsImgAtlas {
        public const int IMG_TYPE_NORMAL = 0;
        public const int IMG_TYPE_PARTS  = 1;

        public int img_type;
        internal int margin;
        internal PxlsImgAtlasUv[] Apos;

        Texture2D Bm;
        public PxlCharacter pChar;
        
        static PxlsImgAtlas[] AStackedLoding;

        public PxlsImgAtlas() {
        }

        public void clearInputted() {
            Apos = new PxlsImgAtlasUv[0];
        }

        public void readFromBytes(ByteArray Ba, PxlCharacter _pChar = null) {
            this.dispose();

            // A type byte below 22 gives a negative img_type, and then nothing more is read for
            // this atlas.
            img_type = Ba.readByte() - 22;
            pChar = _pChar;
            if (img_type >= 0) {
                int resotype = Ba.readUByte();
                margin       = Ba.readUByte();
                uint length = Ba.readUnsignedInt();

                Apos = new PxlsImgAtlasUv[length];

                for (int i = 0; i < length; i++) {
                    uint id    = Ba.readUnsignedInt();
                    double id2 = Ba.readDouble();

                    PxlsImgAtlasUv u = Apos[i] = new PxlsImgAtlasUv(id, id2);
                    u.x = (int)Ba.readUnsignedInt();
                    u.y = (int)Ba.readUnsignedInt();
                    u.width  = (int)Ba.readUnsignedInt();
                    u.height = (int)Ba.readUnsignedInt();
                }

                            
                // With resotype 1 no pixel data is stored here. The texture comes from pChar, so
                // pChar must not be null in that case.
                if (resotype==1) {
                    Bm = pChar.loadOutputtedPngResource(this);
                } else {
                    // Otherwise a length-prefixed block of PNG bytes follows the rectangle list.
                    uint pcapacity = Ba.readUnsignedInt();
                    
                    ByteArray Bp = new ByteArray();
                    Ba.readBytes(Bp, 0, pcapacity);
                    Bm = PxlImage.createFromPngRawData(Bp);
                }

                this.assignPxlImage();
            }
        }
        public void assignPxlImage() {
            if (Apos.Length==0 || pChar==null) {
                return;
            }

            int len = Apos.Length;
            for (int k = 0; k < len; k++) {
                PxlsImgAtlasUv u = Apos[k];
                
                // A new PxlImage is created and registered only when the key has no image yet.
                PxlImage IMG = pChar.getImage(u.key);

                if(IMG == null) {
                    IMG = new PxlImage(this.pChar, u.key);
                    if (img_type==IMG_TYPE_PARTS ? IMG.get_P()!=null : IMG.get_I()!=null) {
                        Debug.Log("イメージ指定の重複:" + u.key);
                    }
                    pChar.assignImage(IMG);
                }
                
                Rect rect = new Rect();
                // The margin is removed from every side. For example, with margin 1, y 10 and
                // height 20, the rect gets y 11 and height 18.
                rect.x = u.x + this.margin;
                rect.y = u.y + this.margin;
                rect.width  = u.width  - this.margin*2;
                rect.height = u.height - this.margin*2;
                if (Bm!=null) {
                    // Stored y counts from the top, while the texture's pixel rect counts from the
                    // bottom. With a texture height of 256, the y of 11 and height of 18 above
                    // turn into 256 − 29 = 227.
                    rect.y = Bm.height - (rect.y + rect.height);

                    if (img_type==IMG_TYPE_PARTS) {
                        IMG.set_P(Bm).setPRectByPixel(rect);
                    } else {
                        IMG.set_I(Bm).setIRectByPixel(rect);
                    }
                }

                
            }
        }

        public static void readFromBytesStack(ByteArray Ba, PxlCharacter _pChar = null) {
            if (AStackedLoding==null) {
                AStackedLoding = new PxlsImgAtlas[0];
            }
            PxlsImgAtlas Atlas = new PxlsImgAtlas();
            int len = AStackedLoding.Length;
            // The new atlas is added to the list before it is read, so it stays listed even if
            // reading throws.
            Array.Resize<PxlsImgAtlas>(ref AStackedLoding, len + 1);
            AStackedLoding[len] = Atlas;
            Atlas.readFromBytes(Ba, _pChar);
        }
        public static void clearLoadingStack() {
            AStackedLoding = null;
        }

        public void dispose() {
            Bm = null;
        }

        public static uint calcReso(uint v) {
            uint pw = 1;
            // Gives the smallest power of two not below v: 100 gives 128, and 0 or 1 gives 1.
            while (v > pw) {
                pw <<= 1;
            }
            return pw;
        }
        public static uint Pow(uint v, int n = 2) {
            uint counter = v;
            v = 1;
            // Multiplies v by itself n times, so Pow(3) is 9 and n 0 gives 1.
            while ((n = n-1) >= 0) {
                v *= counter;
            }
            return v;
        }
    }
    public class PxlsImgAtlasUv {
        uint id;
        double id2;
        public int x;
        public int y;
        public int width;
        public int height;
        public int extend_pixel;

        public PxlsImgAtlasUv(uint _id, double _id2) {
            id  = _id;
            id2 = _id2;
        }

        public string key {
            get {
                // The key joins the first id in hex with the second id. Ids 255 and 3 give
                // "EDIff_3".
                return "EDI" + id.ToString("x") + "_" + id2.ToString();
            }
        }
        public int w {
            get { return width; }
            set { width = value; }
        }
        public int h {
            get { return height; }
            set { height = value; }
        }
        public int right {
            get { return x+width; }
        }
        public int bottom {
            get { return y+height; }
        }
        public bool isin(int _px, int _py) {
            // The bounds are widened by extend_pixel on every side before the point is tested.
            return X.BTW(x - extend_pixel, _px, x + width + extend_pixel) && X.BTW(y - extend_pixel, _py, y + height + extend_pixel);
        }
        public bool isCovering(PxlsImgAtlasUv D, float _extend = 0.0f) {
            // The test is done per axis by X.isCovering, using the left/right and top/bottom
            // edges.
            return X.isCovering(x, right, D.x, D.right, _extend) && X.isCovering(y, bottom, D.y, D.bottom, _extend);
        }
        public bool isContaining(PxlsImgAtlasUv D, float _extend = 0.0f) {
            return X.isContaining(x, right, D.x, D.right, _extend) && X.isContaining(y, bottom, D.y, D.bottom, _extend);
        }
    }
}
