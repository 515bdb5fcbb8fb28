/*
 * Wraps a Unity texture with two sizes, the texture's actual size and an input size from binary
 * data, and keeps scale as input width over actual width. Textures load from Resources by path.
 * When the path is in the static dirty list, the PNG under the project's Resources folder is read
 * from disk and copied into a RenderTexture instead. Unload destroys the texture unless it was
 * assigned with _do_not_destruct.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PixelLiner.PixelLinerLib;
using UnityEngine;

namespace PixelLiner
{
    public sealed class PxlsTexture
    {
        public string texture_path;
        public static Material RenderMtr;

        public Texture Image { get; private set; }
        public void Unload(bool only_external = false)
        {
            if (Image != null)
            {
                // With only_external, a texture that was not loaded from a path stays loaded.
                if (only_external && texture_path == null) return;
                // The actual size is copied into the input size when none was set, so width and
                // height still answer once Image is null.
                if (input_width_ == 0 && source_width != 0)
                {
                    input_width_ = source_width;
                    input_height_ = source_height;
                }

                if (!do_not_destruct)
                {
                    if (Image is RenderTexture)
                    {
                        (Image as RenderTexture).Release();
                    }
                    try
                    {
                        UnityEngine.Object.DestroyImmediate(Image, true);
                    }
                    catch { }
                }
            }
            do_not_destruct = false;
            Image = null;
        }

        public int width
        {
            get
            {
                // The size of the last assigned texture wins; the input size is used only when no
                // texture was ever assigned.
                if (source_width == 0) return input_width_;
                return source_width;
            }
        }

        public int height
        {
            get
            {
                if (source_height == 0) return input_height_;
                return source_height;
            }
        }

        public int input_width
        {
            get
            {
                // The reverse preference: the binary size first, with the texture's size as
                // fallback.
                if (input_width_ == 0) return source_width;
                return input_width_;
            }
        }

        public int input_height
        {
            get
            {
                if (input_height_ == 0) return source_height;
                return input_height_;
            }
        }

        int input_width_, input_height_;
        int source_width, source_height;
        public float scale = 1f;
        bool do_not_destruct;

        public PxlsTexture(Texture2D Tx)
        {
            assignTexture(Tx);
        }

        public PxlsTexture(string _texture_path, bool load_execute = true, bool no_error = false)
        {
            texture_path = _texture_path;
            if (load_execute) assignTextureFromPath(no_error);
        }

        public PxlsTexture assignSizeFromBinary(int _iw, int _ih)
        {
            input_width_ = _iw;
            input_height_ = _ih;
            // scale is input width over actual width, so 512 from the binary over a 256-wide
            // texture gives 2.
            if (source_width != 0 && source_height != 0) scale = (float)input_width_ / source_width;
            return this;
        }


        /// <summary>
        /// All instances share this list, so every PxlsTexture with a flagged path reloads from
        /// disk.
        /// </summary>
        static List<string> Adirty_path;
        public Texture assignTextureFromPath(bool no_error = false)
        {
            if (dirty_flag)
            {
                bool done = false;
                FileStream Fs = null;
                try
                {
                    // The file path gets the extension appended, while Resources.Load below takes
                    // the path without it.
                    Fs = new FileStream(Application.dataPath + "/Resources/" + texture_path + image_extension, FileMode.Open, FileAccess.Read, FileShare.Read);
                    var pImg = PxlImage.createFromPngRawData(new ByteArray(Fs, false), "", !PxlsLoader.texture_unreadable);


                    if (pImg == null)
                    {
                        throw new Exception(texture_path + " is not a PNG file");
                    }
                    else
                    {
                        assignTexture(CopyToRenderTexture(pImg, texture_path + image_extension));
                        UnityEngine.Object.Destroy(pImg);
                        done = true;
                    }
                }
                catch (Exception e)
                {
                    // A failure is only logged, and loading falls through to Resources.
                    Debug.Log("An error occured in reloading texture: " + e.ToString());
                }
                if (Fs != null) Fs.Dispose();
                if (done)
                {
                    return Image;
                }
            }

            var png = (Texture2D)Resources.Load(texture_path, typeof(Texture2D));
            if (png == null)
            {
                // With no_error the current Image, possibly null, is returned unchanged.
                if (!no_error) throw new Exception("No Texture Resource at " + texture_path + image_extension);
                return Image;
            }

            assignTexture(png);
            return Image;
        }


        public const string image_extension = ".png";


        /**
         * MonoBehaviour.Awakeの実行前(?)に行なうとUnity側が処理できなくなって死亡してしまうようです
         * Initializeに呼ぶ限りは大丈夫
         */
        private Texture CopyToRenderTexture(Texture _Image, string name = null)
        {
            // The copy has the same size and mip count as the source, but its wrap mode ends as
            // Clamp.
            RenderTexture NewR = new RenderTexture(_Image.width, _Image.height, 0, RenderTextureFormat.ARGB32, _Image.mipmapCount);
            NewR.name = name ?? _Image.name;
            NewR.wrapMode = _Image.wrapMode;
            NewR.filterMode = _Image.filterMode;
            NewR.mipMapBias = _Image.mipMapBias;
            NewR.useMipMap = _Image.mipmapCount > 1;
            NewR.antiAliasing = 1;
            NewR.wrapMode = TextureWrapMode.Clamp;

            // The material is created once from the loader's shader and shared by every instance.
            RenderMtr = RenderMtr ?? new Material(PxlsLoader.ShaderForCreateRenderImage);
            Graphics.SetRenderTarget(NewR);
            GL.LoadOrtho();
            RenderMtr.mainTexture = _Image;
            RenderMtr.SetPass(0);
            GL.Color(new Color32(255, 255, 255, 255));
            // Two triangles cover the 0 to 1 orthographic square, so the source fills the whole
            // target.
            GL.Begin(GL.TRIANGLES);

            GL.TexCoord(new Vector3(0, 0, 0)); GL.Vertex3(0, 0, 0);
            GL.TexCoord(new Vector3(0, 1, 0)); GL.Vertex3(0, 1, 0);
            GL.TexCoord(new Vector3(1, 1, 0)); GL.Vertex3(1, 1, 0);
            GL.TexCoord(new Vector3(1, 1, 0)); GL.Vertex3(1, 1, 0);
            GL.TexCoord(new Vector3(1, 0, 0)); GL.Vertex3(1, 0, 0);
            GL.TexCoord(new Vector3(0, 0, 0)); GL.Vertex3(0, 0, 0);

            GL.End();
            RenderMtr.mainTexture = null;
            RenderTexture.active = null;

            return NewR;
        }

        public Texture assignTexture(Texture _Image, bool _do_not_destruct = false)
        {
            // A null texture is ignored, and the current one is returned.
            if (_Image != null)
            {
                Image = _Image;
                source_width = Image.width;
                source_height = Image.height;
                // scale is recomputed only when both input dimensions are known.
                if (input_width_ != 0 && input_height_ != 0) scale = (float)input_width_ / source_width;
                do_not_destruct = _do_not_destruct;
            }
            return Image;
        }

        public static string PxlsTexturePath(string pxls_path, int index)
        {
            // A negative index drops it. For example, ("a", 2) gives "a.bytes.texture_2", and
            // ("a", -1) gives "a.bytes.texture_".
            return pxls_path + ".bytes.texture_" + ((index < 0) ? "" : (index.ToString() ?? ""));
        }

        public static PxlsTexture[] ConvertTextureArray(Texture2D[] ATx)
        {
            if (ATx == null) return null;
            int len = ATx.Length;
            PxlsTexture[] Ret = new PxlsTexture[len];
            for (int j = 0; j < len; j++)
            {
                // Entries are wrapped without a path, so Unload with only_external keeps them.
                Ret[j] = new PxlsTexture(ATx[j]);
            }
            return Ret;
        }

        public bool dirty_flag
        {
            get
            {
                return texture_path != null && Adirty_path != null && Adirty_path.IndexOf(texture_path) >= 0;
            }
            set
            {
                // Without a path the flag reads false and setting it does nothing.
                if (texture_path == null) return;
                // Adding only when the path is not already flagged keeps one entry per path.
                if (value != dirty_flag)
                {
                    if (value)
                    {
                        if (Adirty_path == null) Adirty_path = new List<string>(1);
                        Adirty_path.Add(texture_path);
                    }
                    else
                    {
                        if (Adirty_path == null) return;
                        Adirty_path.Remove(texture_path);
                    }
                }
            }
        }


    }
}
