/*
 * Holds a vector shape as points whose z values carry flags, reads it from a ByteReader, attaches
 * it to an image of a character, and turns it into the paths of a PolygonCollider2D.
 */
using System;
using UnityEngine;

namespace PixelLiner
{
    public sealed class PxlVectorData
    {
        public static readonly int TYPE_LUSTER = 0;
        public static readonly int TYPE_VECTOR = 2;
        public static readonly int TYPE_LUSTER_HAS_VECTOR = 8;

        public int type;
        private PxlImage Img;
        public Vector3[] APts;

        public PxlVectorData(PxlImage _Img = null)
        {
            Img = _Img;
        }

        public bool isLusterLayerMask()
        {
            return type == TYPE_LUSTER_HAS_VECTOR;
        }

        public void readFromBytes(PixelLiner.PixelLinerLib.ByteReader Ba)
        {
            // A type byte and a skipped byte come first, then a point count and three floats per
            // point; an existing array is resized to the count.
            type = Ba.readByte();
            Ba.readByte();
            uint nlen = Ba.readUnsignedInt();
            if (APts == null) APts = new Vector3[nlen];
            else Array.Resize(ref APts, (int)nlen);
            for (uint i = 0u; i < nlen; i++)
            {
                APts[i].Set(Ba.readFloat(), Ba.readFloat(), Ba.readFloat());
            }
        }

        public static bool progressVectorDataReading(PixelLiner.PixelLinerLib.ByteReader Ba, PxlCharacter Pc)
        {
            uint id = Ba.readUnsignedInt();
            double hash = Ba.readDouble();
            PxlImage.PxlImageId SrcImgId = new PxlImage.PxlImageId(id, hash);
            // The image is found by id and hash, or created as a vector image and registered. The
            // return tells the caller whether bytes remain for another entry.
            var SrcImg = Pc.getImage(SrcImgId);
            if (SrcImg == null)
            {
                SrcImg = new PxlImage(Pc, SrcImgId);
                SrcImg.type = TYPE_VECTOR;
                Pc.assignImage(SrcImg);
            }
            PxlVectorData _Vect = new PxlVectorData(SrcImg);
            _Vect.readFromBytes(Ba);
            SrcImg.setVectorData(_Vect);
            return Ba.bytesAvailable != 0ul;
        }

        public void makeCollider(PolygonCollider2D Cld, float pixels_per_unit)
        {
            if (APts == null || APts.Length == 0)
            {
                Cld.pathCount = 0;
                return;
            }
            int stt = 1;
            int count = APts.Length;
            // Point 0 always starts the first path, and each later point with bit 0 of its integer
            // z set starts another: flags 0,0,1,0 give two paths, points 0-1 and 2-3.
            for (int i = 1; i < count; i++)
            {
                if (((int)APts[i].z & 1) != 0) stt++;
            }

            Cld.pathCount = stt;
            int cur = 0;
            stt = 0;

            for (int i = 1; i <= count; i++)
            {
                if (i == count || ((int)APts[i].z & 1) != 0)
                {
                    Vector2[] A = new Vector2[i - cur];
                    for (int j = cur; j < i; j++)
                    {
                        // Points are scaled from pixels to units and y is negated.
                        Vector2 Pt = APts[j] / pixels_per_unit;
                        Pt.y *= -1;
                        A[j - cur] = Pt;
                    }
                    Cld.SetPath(stt++, A);
                    cur = i;
                }
            }
        }

    }
}
