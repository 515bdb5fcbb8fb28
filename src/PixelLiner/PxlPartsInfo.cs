/*
 * Holds one colour-coded part with its display colour, name, memo and lock flag, and decodes a
 * list of them from a ByteReader, skipping the fields it does not keep.
 */
using PixelLiner.PixelLinerCore;
using PixelLiner.PixelLinerLib;
using PixelLiner;

namespace PixelLiner
{
    public class PxlPartsInfo
    {
        public bool locked;
        public const int HLD_CLMS = 10;
        public const int HLD_ROWS = 2;
        private const uint simplified_resolution = 0x10;
        private const uint simplified_resolution_green = 0x80;
        public uint topcolor = 0xffu << 24;
        public string name = "";
        public string memo = "";
        public PxlPartsInfo()
        {
        }

        public void replaceToSimplifiedColor(int i)
        {
            // The index is shifted by one and split into 16 red steps and green steps of 0x80: i =
            // 0 gives 0xff100000, and i = 16 gives 0xff108000.
            i++;
            uint tx = (uint)(i % simplified_resolution);
            uint ty = (uint)(i / simplified_resolution);
            topcolor = 0xff000000 | (simplified_resolution_green * ty << 8) | (simplified_resolution * tx << 16);
        }

        internal static void readColorData(ByteReader Ba, ref PxlPartsInfo[] APartsInfo)
        {
            // Any read failure is swallowed. The array is already replaced by then, so entries
            // from the failing one onward stay null.
            try
            {
                Ba.readByte();
                // A count of zero or less leaves APartsInfo untouched.
                int count = Ba.readByte();
                if (count > 0)
                {
                    APartsInfo = new PxlPartsInfo[count];
                    for (int i = 0; i < count; i++)
                    {
                        APartsInfo[i] = new PxlPartsInfo();
                        APartsInfo[i].readColorDataOne(Ba);
                    }
                }
            }
            catch
            {
            }
        }

        internal void readColorDataOne(ByteReader Ba)
        {
            // & binds before |, so each colour channel keeps only its high four bits and alpha is
            // forced opaque: 0x12345678 becomes 0xff305070.
            topcolor = Ba.readUnsignedInt() & 0xf0f0f0 | 0xff000000;
            // vers gates the optional fields: 1 or more adds memo, and 2 or more adds the locked
            // flag.
            int vers = Ba.readByte();
            int count = Ba.readShort();
            // Skips count entries of 4 bytes each.
            Ba.position += (uint)(4 * count);
            name = Ba.readString();
            Ba.readByte();
            float words = X.IntC(20f / 32f);
            // words comes from X.IntC, and words times 4 bytes are skipped.
            Ba.position += (ulong)(words * 4f);
            if (vers >= 1)
            {
                memo = Ba.readString();
                if (vers >= 2)
                {
                    byte b = Ba.readUByte(); // locked
                    locked = (b & 1) > 0;
                }
            }
        }
    }
}
