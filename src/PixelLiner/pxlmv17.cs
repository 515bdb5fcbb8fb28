/*
 * Reads a binary character file into images, poses and layers, and turns a frame's layers into a
 * Unity mesh. A load begins with PxlCharacter.loadASync, which resets the load state. Each
 * loadProgress call then moves a phase machine a limited number of steps: header check, section
 * dispatch, image sections (plain or packed) and pose sections, ending in completion or error.
 * Images register in OImg under their idstr, and layers look up their image by the same string as
 * they are read, so image sections must come before pose sections. PxlFrame holds layers and
 * creates a PxlMeshDrawer on first use; the drawer builds one textured quad per layer through a
 * scale, rotate and translate matrix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Text.RegularExpressions;
using PixelLiner.PixelLinerLib;
using System.Runtime.CompilerServices;
using XX;

namespace PixelLiner
{
    // ------------------------------------------------ 
    // PxlCharacterデータ管理クラス
    // ------------------------------------------------
    public class PxlCharacter
    {
        /// <summary>
        /// The first four bytes, read as an unsigned int, must equal this value, and the next four
        /// bytes must read as file_header2; the INIT phase of loadProgress checks both.
        /// </summary>
        public static readonly uint file_header1 = 0x7741A8FFu;
        public static readonly string file_header2 = "PXLS";

        /// <summary>
        /// Each of the four section tags below has exactly 14 characters, so a tag read with this
        /// length can go straight into the switch in loadProgress.
        /// </summary>
        private static readonly int SCT_LEN = 14;
        private const string SEC_IMGS = "%IMGS_SECTION%";
        private const string SEC_IMGD = "%IMGD_SECTION%";
        private const string SEC_POSE  = "%POSE_SECTION%";
        private const string SEC_IMGS_PACKED = "%PACK_SECTION%";

        /// <summary>
        /// Phase order matters because isLoading and isLoadCompleted compare values: ERROR (-1)
        /// lies below INIT, so a failed load counts as neither loading nor complete.
        /// </summary>
        enum LP
        {
            INIT = 0,
            ERROR = -1,

            PHASE_INIT = 10,
            P_IMG = 11, P_POSE = 12,
            P_IMG_PACKED = 15, 

            RENDER_FRAME = 20,
            COMPLETE = 128,
        };

        public string title = "";
        public string error_str;

        public float pixelsPerUnit = 16f;
        public bool autoFlipX = true;
        

        public Dictionary<string, PxlImage> OImg; 
        public PxlPose[] APose;

        TextAsset LoadingAsset;
        /// <summary>
        /// LoadBytes is the whole file. BaS holds a copy of the current section only, so per-item
        /// reads move their own position. close sets both to null, and that also stops the loop in
        /// loadProgress.
        /// </summary>
        ByteArray LoadBytes, BaS;

        Texture2D[] AOutputtedTexture = null;

        
        /// <summary>
        /// Both counts start at -1, meaning the section has not appeared yet. The pose section is
        /// refused while the image count is -1, and the end of the file is accepted only when both
        /// counts are 0. load_image_i counts the atlases read in the current packed section.
        /// </summary>
        LP load_phase = LP.INIT;
        int load_image_count = -1, load_image_i, load_pose_count = -1;

        /// <summary>
        /// frame_count sets the size of the array built by ListupFrames, and each new load resets
        /// it to 0.
        /// </summary>
        public int frame_count = 0;
        public PxlFrame[] AFrame = null;
        public bool full_cvs_render = false;

        public PxlCharacter(string _title)
        {
            APose = new PxlPose[0];
            OImg = new Dictionary<string, PxlImage>();
            this.title = _title;
            PxlsLoader.assignChara(this);
        }

        /// <summary>
        /// PXLデータをロードする
        /// </summary>
        /// <param name="Ta"></param>
        public bool loadASync(TextAsset Ta)
        {
            return this.loadASync(Ta.bytes);
        }
        /// <summary>
        /// pxlデータを非同期にロードする
        /// </summary>
        /// <param name="bytes"></param>
        public bool loadASync(byte[] bytes)
        {
            // A load can start only from a fresh or failed state. While loading, or after
            // completion, the call is refused and returns false.
            if (load_phase != LP.INIT && load_phase != LP.ERROR)
            {
                return false;
            }
            // Everything is reset here, including both counts back to -1, so a character whose
            // load failed can be loaded again from new bytes.
            LoadBytes = new ByteArray(bytes);
            load_phase = LP.INIT;
            BaS = null;
            error_str = "";
            load_image_count = load_pose_count = -1;
            this.frame_count = 0;
            this.AFrame = null;

            // Registers this character with PxlsLoader; the parsing itself happens in
            // loadProgress.
            PxlsLoader.initLoadASync(this);
            return true;
        }

        /// <summary>
        /// 読込用のバイト配列を破棄する
        /// </summary>
        public void close()
        {
            // Once LoadBytes is null, the loop in loadProgress breaks at its next check.
            LoadBytes = null;
            BaS = null;
        }

        // ロード中
        public bool isLoading()
        {
            // Covers INIT and every phase up to, but not including, COMPLETE.
            return load_phase >= LP.INIT && load_phase < LP.COMPLETE;
        }
        // ロード完了
        public bool isLoadCompleted()
        {
            return load_phase >= LP.COMPLETE;
        }
        public bool errorOccured()
        {
            return load_phase == LP.ERROR;
        }

        public int countPoses()
        {
            return APose.Length;
        }

        public PxlPose getPose(int i)
        {
            // Returns null instead of throwing when the X.BTW check on the index fails.
            return X.BTW(0, i, APose.Length) ? APose[i] : null;
        }
        

        public PxlPose getPoseByName(string s)
        {
            // The search runs from the end, so when two poses share a title, the one added last is
            // returned.
            for (var i = APose.Length - 1; i >= 0; i--)
            {
                if (APose[i].title == s)
                {
                    return APose[i];
                }
            }
            return null;
        }


        public PxlFrame[] ListupFrames()
        {
            // Each pose writes its frames into AF starting at dataPos, and the value it returns is
            // the start for the next pose, so frames come out in pose order.
            var AF = new PxlFrame[this.frame_count];
            int dataPos = 0;
            for (int i = 0; i < APose.Length; i++)
            {
                dataPos = APose[i].ListupFrames(AF, dataPos);
            }
            return AF;
        }

        public Dictionary<string, PxlImage> getImageObject()
        {
            return this.OImg;
        }

        public ByteArray getLoadingBytes()
        {
            return LoadBytes;
        }

        /// <summary>
        /// 不要になったPxlCharacterを無効化する。画像の参照も外す。
        /// </summary>
        /// <param name="no_dispose_image">trueだと画像を解放しない</param>
        public void Destroy(bool no_dispose_image = false)
        {
            // With no_dispose_image set, OImg keeps its images and only the load buffers are
            // dropped.
            if (!no_dispose_image)
            {
                foreach (var KeyValue in OImg)
                {
                    KeyValue.Value.Destroy();
                }
                OImg.Clear();
            }
            this.close();
        }

        bool loadComplete()
        {
            // COMPLETE is set before close, so the check after the loop in loadProgress sees a
            // finished load and not an unexpected end of data.
            load_phase = LP.COMPLETE;
            close();
            return false;
        }

        /// <summary>
        /// エラー発生。
        /// </summary>
        /// <param name="txt"></param>
        public bool callError(string txt = "")
        {
            // ERROR is set before close, so isLoading becomes false. error_str keeps the message
            // for callers that check errorOccured.
            load_phase = LP.ERROR;
            Debug.Log(txt);
            
            close();
            
            error_str = txt;
            return false;
        }

        /// <summary>
        /// 読込処理を少しずつ進める。完了またはエラーでtrueを返す。
        /// </summary>
        internal bool loadProgress()
        {
            // Reached when loadProgress is called before loadASync or after close.
            if (this.LoadBytes == null)
            {
                callError("no initialization");
                return true;
            }

            try
            {
                uint len;
                // cnt limits how many steps one call may take. From 400, the header phase sets it
                // to 0, so that call ends right after the check. The packed phase caps it at 1,
                // which allows at most two atlas steps per call. The plain image phase caps it at
                // 5, which allows at most six image steps. Poses use whatever of the 400 is left.
                int cnt = 400;
            
                while (--cnt >= 0)
                {
                // A step that completed or failed has closed the buffers, and no further step can
                // run.
                if (LoadBytes == null)
                    {
                        break;
                    }
                    switch (load_phase)
                    {
                        case LP.INIT:
                            // The header is a 4-byte magic number followed by the 4-byte text tag.
                            if (LoadBytes.readUnsignedInt() != file_header1 || LoadBytes.readMultiByte(4, "utf-8") != file_header2)
                            {
                                callError("invalid header");
                                return true;
                            }
                            load_phase = LP.PHASE_INIT;
                            // Setting cnt to 0 makes the next --cnt negative, so this call ends
                            // after the header.
                            cnt = 0;
                            break;
                    
                        case LP.PHASE_INIT:
                        {
                            // The test is a strict >, so when 14 bytes or fewer remain, the tag is
                            // empty and handled by the default branch.
                            string seg_id = LoadBytes.bytesAvailable > (uint)SCT_LEN ? LoadBytes.readMultiByte(SCT_LEN, "utf-8") : "";
                            switch (seg_id)
                            {
                                case SEC_IMGD:
                                    callError("does not support for compressed image data");
                                    return true;

                                case SEC_IMGS_PACKED:
                                case SEC_IMGS:
                                    // Both image section kinds share one layout: a 4-byte length,
                                    // then that many bytes copied into BaS, and BaS itself starts
                                    // with a 4-byte item count.
                                    load_phase = seg_id == SEC_IMGS_PACKED ? LP.P_IMG_PACKED : LP.P_IMG;
                                    len = LoadBytes.readUnsignedInt();
                                    BaS = new ByteArray();
                                    // LoadBytes moves past the whole section here, and each later
                                    // item in this section is read from BaS.
                                    LoadBytes.readBytes(BaS, 0, len);
                                    BaS.position = 0;
                                    load_image_i = 0;
                                    load_image_count = (int)BaS.readUnsignedInt();
                                    break;

                                case SEC_POSE:
                                    // An image count still at -1 means no image section has been
                                    // read.
                                    if (load_image_count < 0)
                                    {
                                        callError("pose section must be after image section appear");
                                        return true;
                                    }
                                    load_phase = LP.P_POSE;
                                    len = LoadBytes.readUnsignedInt();
                                    BaS = new ByteArray();
                                    LoadBytes.readBytes(BaS, 0, len);
                                    BaS.position = 0;
                                    load_pose_count = (int)BaS.readUnsignedInt();
                                    break;

                                default:
                                    // A missing or unknown tag counts as the end of the file only
                                    // when every announced image and pose has been read. A file
                                    // with no pose section leaves load_pose_count at -1 and fails
                                    // here.
                                    if (load_image_count == 0 && load_pose_count == 0)
                                    {
                                        loadComplete();
                                    }
                                    else
                                    {
                                        callError("invalid section header");
                                        return true;
                                    }
                                    break;
                            }
                        }
                        break;

                        // textureを一枚の大きなcanvasに梱包する方式
                        case LP.P_IMG_PACKED:
                            // See the step budget above: one more iteration after this one at
                            // most.
                            if (cnt > 1) cnt = 1;
                            if (load_image_count > 0)
                            {
                                load_image_count--;

                                // load_image_i goes up after each atlas, so
                                // loadOutputtedPngResource can pair the nth atlas of this section
                                // with the nth added texture.
                                PxlsImgAtlas.readFromBytesStack(BaS, this);
                                load_image_i++;
                            }
                            else
                            {
                                // Once the count is 0, this extra step returns to section dispatch
                                // and clears the atlas stack.
                                load_phase = LP.PHASE_INIT;
                                PxlsImgAtlas.clearLoadingStack();
                            }
                            break;

                        case LP.P_IMG:
                            if (cnt > 5) cnt = 5;
                            if (load_image_count > 0)
                            {   
                                load_image_count--;

                                // The new PxlImage reads itself from BaS and, if it is valid,
                                // registers itself in OImg, so the reference is not kept here.
                                new PxlImage(this, BaS);
                            }
                            else
                            {
                                load_phase = LP.PHASE_INIT;
                            }
                            break;

                        case LP.P_POSE:
                        
                            // A pose that fails to read still uses up one from the count, but it
                            // is not added to APose.
                            if (load_pose_count > 0)
                            {   
                                load_pose_count--;

                                var Ps = new PxlPose(this);
                                if (Ps.readFromBytes(BaS))
                                {
                                    System.Array.Resize(ref this.APose, this.APose.Length + 1);
                                    this.APose[this.APose.Length - 1] = Ps;
                                }
                            }
                            else if (load_pose_count == 0)
                            {
                                load_phase = LP.PHASE_INIT;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during a step becomes a load error carrying the exception text.
                callError(e.ToString() + " ... bytes reading error occured");
                return true;
            }

            // Error paths inside the loop return directly. A null buffer here therefore means
            // either loadComplete ran, or close was called from outside during the load, which is
            // reported as an unexpected end.
            if (LoadBytes == null)
            {
                if (!isLoadCompleted())
                {
                    callError("ByteArray is unexpectedly finished.");
                }
                return true;
            }
            // false tells the caller that work remains and loadProgress must be called again.
            return false;
        }
 
        



        /// <summary>
        /// 読込中の画像番号に対応する外部textureを返します。
        /// </summary>
        /// <param name="Atlas"></param>
        /// <returns></returns>
        public Texture2D loadOutputtedPngResource(PxlsImgAtlas Atlas)
        {
            // Returns null when no textures were added, or when more atlases have been read than
            // textures added.
            if (AOutputtedTexture == null || load_image_i >= AOutputtedTexture.Length) return null;
            return AOutputtedTexture[load_image_i];
        }

        /// <summary>
        /// pxlファイルデータ内に含まれていないtextureを追加します
        /// </summary>
        /// <param name="Tx"></param>
        /// <returns></returns>
        public PxlCharacter AddOutputtedPng(Texture2D Tx)
        {
            return AddOutputtedPng(new Texture2D[] { Tx });
        }

        /// <summary>
        /// Textures are appended in call order, and load_image_i indexes them, so they must be
        /// added before loading reaches the packed section.
        /// </summary>
        public PxlCharacter AddOutputtedPng(Texture2D[] ATx)
        {
            if (ATx == null)
            {
                return this;
            }
            int add = ATx.Length;
            int t = 0;
            if (AOutputtedTexture == null)
            {
                AOutputtedTexture = new Texture2D[add];
            }
            else
            {
                t = AOutputtedTexture.Length;
                System.Array.Resize(ref AOutputtedTexture, t + add);
            }
            for (int i = 0; i < add; i++)
            {
                AOutputtedTexture[t++] = ATx[i];
            }
            return this;
        }



        public void assignImage(PxlImage pImg)
        {
            // An image with the same idstr replaces the earlier one.
            this.OImg[pImg.idstr] = pImg;
        }

        // image getter
        public PxlImage getImage(string idstr)
        {
            if (this.OImg.ContainsKey(idstr))
            {
                return OImg[idstr];
            }
            return null;
        }
    }


    // -------------------------------------------------------------
    public class PxlFrame
    {
        public PxlSequence pSq;
        public PxlLayer[] ALay;
        public string name = "";
        public int endf60;
        public int crf60 = 1;
        public PxlMeshDrawer DrawnMesh;

        public PxlFrame(PxlSequence _pSq, PxlLayer[] _ALay=null)
        {
            this.pSq = _pSq;
            // A null layer array becomes an empty one, so countLayers returns 0 rather than
            // throwing.
            this.ALay = _ALay == null ?new PxlLayer[]{} : _ALay;
        }
        public int countLayers()
        {
            return ALay.Length;
        }
        public PxlLayer getLayer(int i)
        {
            return ALay[i];
        }
        /// <summary>
        ///     PxlLayer配列を返す
        /// </summary>
        /// <returns></returns>
        public PxlLayer[] getLayerArray()
        {
            return ALay;
        }

        public Texture2D getImageTexture()
        {
            // Requires at least one layer. Only the first layer's image texture is returned.
            return ALay[0].Img.get_I();
        }

        /// <summary>
        /// 像情報を含むMeshデータを取得
        /// </summary>
        /// <param name="refine">強制再計算を行う:true</param>
        /// <returns>再計算の必要がない場合はすばやくgetterを返す</returns>
        public Mesh getDrawnMesh(bool refine = false)
        {
            // The drawer is created on first use, and that first call always builds the mesh.
            // Later calls return the cached mesh unless refine is true.
            if (DrawnMesh == null)
            {
                DrawnMesh = new PxlMeshDrawer();
                refine = true;
            }

            if (refine)
                DrawnMesh.makeMesh(this);

            return DrawnMesh.getMesh();
        }
        public PxlFrame cpFlip(PxlSequence tSq, bool flip_x = true, bool flip_y = false)
        {
            int len = this.countLayers();
            // The layer array exists before the frame, so the new frame can be passed as the owner
            // of each copied layer. The frame keeps this same array, which the loop then fills.
            var tAF = new PxlLayer[len];
            var Frm = new PxlFrame(tSq, tAF);

            Frm.crf60 = this.crf60;
            for (int i = 0; i < len; i++)
            {
                tAF[i] = this.ALay[i].cpFlip(Frm, flip_x, flip_y);
            }
            return Frm;
        }
        /// <summary>
        /// The frame header is a size-prefixed block copied into its own buffer, so fields inside
        /// it that are not read are skipped by size. The layer count and the layers follow directly
        /// in BaBase.
        /// </summary>
        public bool readFromBytes(ByteArray BaBase)
        {
            // byte array
            var Ba = new ByteArray();
            uint data_size = BaBase.readUnsignedInt();
            BaBase.readBytes(Ba, 0, data_size);

            // clonable parameter
            int vers = 0;
            // Errors in the header block are swallowed. vers keeps whatever was read (0 if the
            // first read failed), and layer reading goes on.
            try
            {
                vers = Ba.readByte();
                crf60 = Ba.readShort();
                name = Ba.readString("utf-8");
                // An optional trailing byte is read and discarded.
                if (Ba.bytesAvailable > 0)
                {
                    Ba.readUByte();
                }
            }
            catch
            {
            }

            int count = BaBase.readShort();
            // The array is sized for count and then shrunk to the layers whose image was found.
            // For example, 3 layers with one unknown image give ALay length 2 and return true;
            // with none found, the result is false.
            System.Array.Resize(ref ALay, count);
            int added = 0;
            for (int i = 0; i < count; i++)
            {
                var Lay = new PxlLayer(this);
                if (Lay.readFromBytes(BaBase, vers))
                {
                    ALay[added++] = Lay;
                }
            }
            System.Array.Resize(ref ALay, added);
            return added > 0;
        }


        #region GETTER

        public PxlCharacter pChar { get { return pSq != null ? pSq.pChar : null; } }
        public PxlPose pPose { get { return pSq != null ? pSq.pPose : null; } }

        #endregion
    }




    // -------------------------------------------------------------
    public class PxlImage{
        /// <summary>
        /// Only type 0 carries textures, and the valid getter accepts only this type.
        /// </summary>
        public static readonly int TYPE_LUSTER = 0;
        public PxlCharacter pChar;
        public Texture2D I = null;
        public Texture2D P = null;
        public uint id;
        public double id2;
        public int type = TYPE_LUSTER;
        public Rect
            RectIUv = new Rect(0, 0, 1, 1),
            RectPUv = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Given bytes, the image reads itself and registers itself when valid. Without bytes, it
        /// gets a random id and the next id2 from the shared counter and is not registered.
        /// </summary>
        public PxlImage(PxlCharacter _pChar, ByteArray SrcBytes = null)
        {
            this.pChar = _pChar;
            if(SrcBytes != null)
            {
                this.readFromBytes(SrcBytes);
            }
            else
            {
                // Unity's integer Random.Range excludes its maximum, so id falls in 0..1048574.
                // The static counter is seeded once, at random, within 1..16777214 and is then
                // incremented for every image made this way.
                this.id = (uint)UnityEngine.Random.Range(0, 1048575);
                if (PxlImage.id2_top == 0)
                {
                    PxlImage.id2_top = (uint)(1 + UnityEngine.Random.Range(0, 16777214));
                }
                this.id2 = PxlImage.id2_top++;
            }
        }

        private static uint id2_top = 0;

        /// <summary>
        /// Matches strings in the form idstr produces: "EDI", a lowercase hex id, "_", then the
        /// decimal id2.
        /// </summary>
        public static Regex RegIdstr = new Regex(@"EDI([0-9a-f]+)_(\d+)");

        /// <summary>
        /// With a matching key, the ids are parsed back; for example, "EDI1f_42" gives id 31 and
        /// id2 42. Any other key gets random ids, as in the other constructor. This constructor
        /// never registers the image.
        /// </summary>
        public PxlImage(PxlCharacter _pChar, string key)
        {
            this.pChar = _pChar;
            var Mtc = RegIdstr.Match(key);
            if (Mtc.Success)
            {
                this.id = uint.Parse(Mtc.Groups[1].Value, System.Globalization.NumberStyles.HexNumber);
                this.id2 = double.Parse(Mtc.Groups[2].Value);
            }
            else
            {
                this.id = (uint)UnityEngine.Random.Range(0, 1048575);
                if (PxlImage.id2_top == 0)
                {
                    PxlImage.id2_top = (uint)(1 + UnityEngine.Random.Range(0, 16777214));
                }
                this.id2 = PxlImage.id2_top++;
            }
        }


        public void readFromBytes(ByteArray Cd)
        {
            // The type is stored as a byte offset by 22: byte 22 gives type 0. Any byte below 22
            // gives a negative type, and the method returns without reading further and without
            // registering.
            this.type = Cd.readByte() - 22;
            if(this.type < 0) return;

            // One byte is read and ignored, keeping the reads after it aligned.
            int reserved = Cd.readByte();
            this.id = Cd.readUnsignedInt();
            this.id2 = Cd.readDouble();

            if (this.type == TYPE_LUSTER)
            { 
                uint data_length;
                data_length = Cd.readUnsignedInt();
                if (data_length != 0)
                {
                    var DataBa = new ByteArray();
                    Cd.readBytes(DataBa, 0, data_length);
                    this.I = PxlImage.createFromPngRawData(DataBa);
                    this.RectIUv.Set(0, 0, 1, 1);
                }
                
                data_length = Cd.readUnsignedInt();
                if (data_length != 0)
                {
                    var DataBa = new ByteArray();
                    Cd.readBytes(DataBa, 0, data_length);
                    this.P = PxlImage.createFromPngRawData(DataBa);
                    this.RectPUv.Set(0, 0, 1, 1);
                }
            }
            // The image is registered only if at least one PNG decoded to a texture.
            if(valid)
            {
                // 有効なイメージデータであればリストに掲載
                this.pChar.assignImage(this);
            }
        }


        #region GETTER
        public bool valid
        {
            get
            {
                if (type == PxlImage.TYPE_LUSTER)
                {
                    return I != null || P != null;
                }
                return false;

            }
        }
        /// <summary>
        /// Layers find their image through getIdString, so this format must stay identical to it;
        /// for example, id 255 and id2 3 give "EDIff_3".
        /// </summary>
        public string idstr
        {
            get
            {
                return "EDI" + id.ToString("x") + "_" + id2.ToString();
            }
        }
        public static string getIdString(uint id, double id2)
        {
            return "EDI"+ id.ToString("x") + "_" + id2.ToString();
        }

        public int get_type()
        {
            return type;
        }

        public Texture2D get_I()
        {
            return I;
        }

        public PxlImage set_I(Texture2D Tx)
        {
            I = Tx;
            return this;
        }

        public PxlImage setIRectByPixel(Rect Rc)
        {
            float w = I.width, h = I.height;
            this.RectIUv.x = Rc.x / w;
            this.RectIUv.y = Rc.y / h;
            this.RectIUv.width = Rc.width / w;
            this.RectIUv.height = Rc.height / h;
            return this;
        }

        public Texture2D get_P()
        {
            return P;
        }


        public PxlImage set_P(Texture2D Tx)
        {
            P = Tx;
            return this;
        }

        public PxlImage setPRectByPixel(Rect Rc)
        {
            float w = P.width, h = P.height;
            this.RectPUv.x = Rc.x / w;
            this.RectPUv.y = Rc.y / h;
            this.RectPUv.width = Rc.width / w;
            this.RectPUv.height = Rc.height / h;
            return this;
        }
        #endregion

        public void Destroy()
        {
            // Only the references are cleared, after which valid returns false.
            this.I = this.P = null;
        }


        /// <summary>
        /// Checks the 8-byte PNG signature and the IHDR tag, and returns null for anything else. It
        /// reads width and height to create the texture, then rewinds and passes the whole buffer
        /// to LoadImage, which decodes it and sizes the texture to the image. Point filtering keeps
        /// pixel edges sharp.
        /// </summary>
        public static Texture2D createFromPngRawData(ByteArray Ba)
        {
            Ba.position = 0;
            if (Ba.readUnsignedInt() != 0x89504E47u) return null;   // png signature "/x89PNG"
            if (Ba.readUnsignedInt() != 0x0d0a1a0au) return null;   // png signature "\r\n\x1a\n"
            Ba.readUnsignedInt();									// IHDR chunk size
            var ihdr = Ba.readMultiByte(4, "utf-8");				// "IHDR"
            if (ihdr != "IHDR") return null;
            uint width = Ba.readUnsignedInt();
            uint height = Ba.readUnsignedInt();

            Ba.position = 0;
            var Out = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false, false);
            Out.filterMode = FilterMode.Point;
            Out.LoadImage(Ba.bytes);
            Out.Apply();
            return Out;
        }



    } 



    // ------------------------------------------------ 
    // パーツ イメージ＋情報
    
    public class PxlLayer
    {
        public const int TYPE_LUSTER = 0;
        public PxlFrame pFrm;
        public PxlImage Img;
        public int type = 0;
        public string name = "Layer";
        public float alpha = 1f;
        public float x = 0;
        public float y = 0;
        public float zmx = 1f;
        public float zmy = 1f;
        public float rotR = 0;
        public int blend_variable = 0;


        public PxlLayer(PxlFrame _pFrm)
        {
            this.pFrm = _pFrm;
        }
        /// <summary>
        /// A layer record holds a 4-byte id and an 8-byte id2 naming its image, then a type byte,
        /// name, alpha, x and y as shorts, three doubles for zoom and rotation, and a ushort blend
        /// value, followed by 6 skipped bytes. The method returns false when the image id is not
        /// yet in the character's OImg.
        /// </summary>
        public bool readFromBytes(ByteArray Ba, int vers)
        {
            uint id = Ba.readUnsignedInt();
            double id2 = Ba.readDouble();
            String key;

            this.type = Ba.readByte();
            key = PxlImage.getIdString(id, id2);
            this.Img = this.pChar.getImage(key);
            this.name = Ba.readString("utf-8");
            this.alpha = X.MMX(0, Ba.readShort() / 100, 100);
            // Positions are stored in tenths of a pixel, so a stored 125 becomes 12.5.
            this.x = Ba.readShort() / 10f;
            this.y = Ba.readShort() / 10f;
            this.zmx = (float)Ba.readDouble();
            this.zmy = (float)Ba.readDouble();
            this.rotR = (float)Ba.readDouble();
            blend_variable = Ba.readUShort();
            Ba.readUnsignedInt();
            Ba.readByte();
            Ba.readByte();
            return this.Img != null;

        }

        /// <summary>
        /// On each flipped axis, both position and scale are negated and rotation is kept. For
        /// example, x 3 and zmx 1 mirrored on X give x -3 and zmx -1, which the mesh drawer turns
        /// into a mirrored quad with reversed winding.
        /// </summary>
        public PxlLayer cpFlip(PxlFrame tF, bool flip_x = true, bool flip_y = false)
        {
            var Lay = new PxlLayer(tF);
            Lay.Img = Img;
            Lay.type = this.type;
            Lay.name = this.name;
            Lay.alpha = this.alpha;
            Lay.x = (flip_x ? -1 : 1) * this.x;
            Lay.y = (flip_y ? -1 : 1) * this.y;
            Lay.zmx = (flip_x ? -1 : 1) * this.zmx;
            Lay.zmy = (flip_y ? -1 : 1) * this.zmy;
            Lay.rotR = this.rotR;
            Lay.blend_variable = this.blend_variable;
            return Lay;
        }

        /// <summary>
        /// 画像だけをSpriteにして返す
        /// </summary>
        /// <param name="margin"></param>
        /// <returns></returns>
        public Sprite createImageSprite(int margin = 0)
        {
            return createImageSpriteInner(new Vector2(.5f, .5f), margin, default(Vector4));
        }
        public Sprite createImageSprite(Vector2 Pivot, int margin = 0, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.FullRect)
        {
            return createImageSpriteInner(Pivot, margin, default(Vector4), extrude, meshType);
        }
        public Sprite createImageSprite(Vector2 Pivot, int margin, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return createImageSpriteInner(Pivot, margin, border, extrude, meshType, true);
        }
        public Sprite createImageSprite(Vector2 Pivot, int margin, uint extrude, SpriteMeshType meshType, Vector4 border, bool generateFallbackPhysicsShape)
        {
            return createImageSpriteInner(Pivot, margin, border, extrude, meshType, true, generateFallbackPhysicsShape);
        }
        /// <summary>
        /// Converts the UV rect back to pixels and grows it by margin on every side. For example,
        /// UV (0.25, 0, 0.125, 0.25) on a 128x64 texture with margin 1 gives x 31, y -1, width 18,
        /// height 18. A border is passed only when use_border is set, which only the overloads
        /// taking a border do.
        /// </summary>
        Sprite createImageSpriteInner(Vector2 Pivot, int margin, Vector4 border, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.FullRect, bool use_border = false, bool generateFallbackPhysicsShape = false)
        {
            var Rc = Img.RectIUv;
            Rc.x = Rc.x * Img.I.width - margin;
            Rc.width = Rc.width * Img.I.width + margin * 2;
            Rc.y = Rc.y * Img.I.height - margin;
            Rc.height = Rc.height * Img.I.height + margin * 2;
            return use_border ? 
                Sprite.Create(Img.I, Rc, Pivot, this.pChar.pixelsPerUnit, extrude, meshType, border, generateFallbackPhysicsShape)
                : Sprite.Create(Img.I, Rc, Pivot, this.pChar.pixelsPerUnit, extrude, meshType);
        }

        #region GETTER
        /// <summary>
        /// lblend is the low byte of blend_variable and ablend the next byte; each setter replaces
        /// only its own byte. For example, 0x0203 gives lblend 3 and ablend 2.
        /// </summary>
        public int lblend
        {
            get { return this.blend_variable & 0xff; }
            set { this.blend_variable = (this.blend_variable & ~0xff) | (value & 0xff); }
        }
        public int ablend
        {
            get { return (this.blend_variable >> 8) & 0xff; }
            set { this.blend_variable = (this.blend_variable & ~0xff00) | ((value & 0xff) << 8); }
        }
        public PxlCharacter pChar { get { return pFrm != null ? pFrm.pChar : null; } }

        #endregion
    }

    /// <summary>
    /// Fills reused vertex, UV, colour and triangle arrays with quads. Each quad uses the current
    /// RectUv, the colour Col and the matrix built by Identity, Scale, Rotate and Translate, and
    /// the arrays are then copied into one Mesh.
    /// </summary>
    public class PxlMeshDrawer
    {
        public Texture2D TxUsing;
        public PxlFrame SourceFrame;
        private Matrix4x4 MatrixTransform = Matrix4x4.identity;
        /// <summary>
        /// A static scratch vector, shared by every drawer.
        /// </summary>
        public static Vector3 BufTrs;
        /// <summary>
        /// base_x, base_y and base_z are added to every vertex after the transform, and ppu divides
        /// pixel values into units.
        /// </summary>
        public float base_x, base_y, base_z, ppu;
        public Color32 Col;
        public Rect RectUv;
        /// <summary>
        /// ver_i and tri_i are the write positions in the vertex and triangle arrays.
        /// </summary>
        private int ver_i, tri_i;
        private Vector2[] AMeshUv;
        private Color32[] Acolor;
        private Vector3[] AVertice;
        private int[] Atriangle;
        private Mesh Ms;
        private bool flipped, transformed;

        public PxlMeshDrawer()
        {
            this.Ms = new Mesh();
        }

        public Mesh makeMesh(PxlFrame F)
        {
            SourceFrame = F;

            // Each layer takes 4 vertices and 6 indices, and the arrays are reallocated only when
            // the layer count changes.
            int numLayers = F.countLayers();
            int vnum = numLayers * 4;
            int tnum = numLayers * 6;
            White();

            if (AVertice == null || AVertice.Length != vnum)
            {
                AVertice = new Vector3[vnum];
                AMeshUv = new Vector2[vnum];
                Acolor = new Color32[vnum];
                Atriangle = new int[tnum];
            }

            // Every layer's quad is sized from this texture's dimensions times that layer's own UV
            // rect, so all layers are measured against layer 0's texture.
            TxUsing = F.getImageTexture();


            MatrixTransform = Matrix4x4.identity;

            ver_i = 0;
            tri_i = 0;
            ppu = F.pChar.pixelsPerUnit;
            for (int i = 0; i < numLayers; i++)
            {
                this.transformed = false;

                var Lay = F.getLayer(i);
                RectUv = Lay.Img.RectIUv;
                // Alpha is scaled from 0..100 to a byte, so 100 gives 255 and 50 gives 127.
                Col.a = (byte)(Lay.alpha * 255 / 100);
                // y and rotation are negated before drawing, so the mesh follows Unity's y-up
                // axis.
                DrawRotaGraph(Lay.x, -Lay.y, Lay.zmx, Lay.zmy, -Lay.rotR, false);
            }
            Ms.vertices = AVertice;
            Ms.uv = AMeshUv;
            Ms.colors32 = Acolor;
            Ms.triangles = Atriangle;
            Ms.RecalculateNormals();
            Ms.RecalculateBounds();
            return Ms;
        }

        #region MESH_DRAWING_INNER

        /// <summary>
        /// The index is relative to ver_i, the first vertex of the quad not yet written, so a
        /// quad's Tri calls must come before its Pos calls. The array is enlarged when it is full.
        /// </summary>
        public PxlMeshDrawer Tri(int tri_index = 0)
        {
            if (tri_i >= Atriangle.Length)
            {
                Array.Resize(ref Atriangle, X.Mx(Atriangle.Length, 2) + 16);
            }
            Atriangle[tri_i++] = ver_i + tri_index;
            return this;
        }

        public PxlMeshDrawer PosD(float x, float y)
        {
            return this.Pos(x / ppu, y / ppu);
        }
        public PxlMeshDrawer Pos(float x, float y)
        {
            // 四角い 
            if (ver_i >= AVertice.Length)
            {
                Array.Resize(ref AVertice, AVertice.Length + 64);
                Array.Resize(ref AMeshUv, AMeshUv.Length + 64);
                Array.Resize(ref Acolor, Acolor.Length + 64);
            }

            // The corner number is ver_i % 4, and it picks the UV corner in the same order as
            // RectBL: 0 (x, y), 1 (x, top), 2 (right, top), 3 (right, y). Every quad must
            // therefore start at a multiple of 4.
            int pos = ver_i % 4;
            AMeshUv[ver_i].Set(
                pos == 0 || pos == 1 ? RectUv.x : (RectUv.x + RectUv.width),
                pos == 0 || pos == 3 ? RectUv.y : (RectUv.y + RectUv.height)
             );

            // The matrix is applied only when some transform was set after the last Identity call.
            if (this.transformed)
            {
                BufTrs.Set(x, y, 0);
                BufTrs = MatrixTransform.MultiplyPoint3x4(BufTrs);
                x = BufTrs.x;
                y = BufTrs.y;
            }
            AVertice[ver_i].Set(base_x + x, base_y + y, base_z);
            Acolor[ver_i++] = Col;
            return this;
        }

        public PxlMeshDrawer Rect(float x, float y, float w, float h, bool no_divide_ppu = false)
        {
            return this.RectBL(x - w / 2, y - h / 2, w, h, no_divide_ppu);
        }

        /// <summary>
        /// Pixel values are divided by ppu unless no_divide_ppu is set; for example, with ppu 16, a
        /// width of 32 becomes 2 units. When flipped, the triangle order is reversed so the
        /// mirrored quad keeps its facing.
        /// </summary>
        public PxlMeshDrawer RectBL(float x, float y, float w, float h, bool no_divide_ppu = false)
        {
            if (!no_divide_ppu && ppu != 1)
            {
                x /= ppu;
                y /= ppu;
                w /= ppu;
                h /= ppu;
            }

            if (flipped)
            {
                this.Tri(0).Tri(2).Tri(1)
                    .Tri(0).Tri(3).Tri(2);
            }
            else
            {
                this.Tri(0).Tri(1).Tri(2)
                    .Tri(0).Tri(2).Tri(3);
            }

            float top = y + h, right = x + w;
            Pos(x, y).Pos(x, top).Pos(right, top).Pos(right, y);
            return this;
        }

        public PxlMeshDrawer Identity()
        {
            MatrixTransform = Matrix4x4.identity;
            transformed = flipped = false;
            return this;
        }
        // Matrixの画面座標変換
        public PxlMeshDrawer Scale(float scalex, float scaley)
        {
            BufTrs.Set(scalex, scaley, 0f);
            // flipped depends only on the latest Scale call: it is true when exactly one axis is
            // negative.
            flipped = (scalex * scaley) < 0;
            // Each new matrix is multiplied on the left, so later calls act after earlier ones.
            MatrixTransform = Matrix4x4.Scale(BufTrs) * MatrixTransform;
            transformed = true;
            return this;
        }
        public PxlMeshDrawer Rotate(float rotR)
        {
            // rotR is in radians and is converted to degrees for Quaternion.Euler.
            MatrixTransform = Matrix4x4.Rotate(Quaternion.Euler(0, 0, rotR / X.PI * 180)) * MatrixTransform;
            transformed = true;
            return this;
        }
        public PxlMeshDrawer Translate(float translatex, float translatey)
        {	// 画面座標
            BufTrs.Set(translatex, translatey, 0);
            MatrixTransform = Matrix4x4.Translate(BufTrs) * MatrixTransform;
            transformed = true;
            return this;
        }

        public PxlMeshDrawer White()
        {
            Col.r = Col.g = Col.b = Col.a = 255;
            return this;
        }
        public PxlMeshDrawer Gray()
        {
            Col.r = Col.g = Col.b = Col.a = 127;
            return this;
        }

        

        public PxlMeshDrawer DrawCen(float x, float y)
        {
            return DrawScaleGraph2(x, y, .5f, .5f);
        }

        public PxlMeshDrawer DrawScaleGraph(float x, float y, float scalex = 1, float scaley = 1)
        {
            return DrawScaleGraph2(x, y, .5f, .5f, scalex, scaley);
        }
        public PxlMeshDrawer DrawScaleGraph2(float x, float y, float pivot_x = .5f, float pivot_y = .5f, float scalex = 1, float scaley = 1)
        {
            if (TxUsing == null) return this;
            float w = TxUsing.width * RectUv.width * scalex, h = TxUsing.height * RectUv.height * scaley;
            // The pivot offset is truncated to whole pixels before the ppu division. For example,
            // a width of 15 with pivot 0.5 gives an offset of 7, so the quad spans -7 to 8 pixels.
            return this.RectBL(x - (int)(w * pivot_x), y - (int)(h * pivot_y), w, h);
        }
        public PxlMeshDrawer DrawGraph(float x, float y)
        {
            return DrawScaleGraph2(x, y, 0, 0, 1, 1);
        }

        public PxlMeshDrawer DrawRotaGraph(float x, float y, float scalex = 1, float scaley = 1, float rotR = 0, bool flip = false)
        {	
            // The fast path passes x and y as pixels to RectBL, which divides them by ppu. The
            // other path divides by ppu in Translate and draws the quad at the origin, so both
            // place it at the same point. flip affects only the choice between the two paths.
            if (scalex == 1 && scaley == 1 && rotR == 0 && flip == false)
            {
                return Identity().DrawScaleGraph2(x, y);
            }
            // Magnitude scale, then rotation, then sign scale, then translation: a layer with zmx
            // -1 is scaled, rotated, mirrored on X, and then moved.
            Identity().Scale(X.Abs(scalex), X.Abs(scaley));

            if (rotR != 0) this.Rotate(rotR);

            this.Scale(scalex < 0 ? -1 : 1, scaley < 0 ? -1 : 1);
            this.Translate(x / ppu, y / ppu);
            return DrawScaleGraph2(0, 0);
        }

        #endregion

        public Mesh getMesh()
        {
            // The same Mesh instance is returned and refilled by every makeMesh call.
            return Ms;
        }
    }



    
}
