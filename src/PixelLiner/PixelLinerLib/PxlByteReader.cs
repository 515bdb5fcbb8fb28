/*
 * Reads typed values from a byte source with the most significant byte first. ByteReader holds the
 * decoders, and ByteReaderFS supplies the bytes from a FileStream through a buffer that it
 * refills. The numeric and boolean reads all go through rbyte, and multi-byte numbers pass through
 * one static 8-byte scratch array that every reader shares. A child reader made by Copy covers a
 * slice of its parent's file, shares the parent's buffer and buffer cursor, and moves the parent
 * past the slice at once. A parent refill throws while any child is registered, and a refill by
 * any reader marks every related reader's buffer stale.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace PixelLiner.PixelLinerLib
{
    public abstract class ByteReader : IDisposable
    {
        public const string ERROR_EOF = "ERROR_EOF";
        /// <summary>
        /// Bytes are stored here in reverse. BitConverter follows the host byte order, so on a
        /// little-endian host big-endian stream data comes out as the right value.
        /// </summary>
        static byte[] Arev;

        public ByteReader()
        {
            // Makes sure the shared scratch array exists before any typed read indexes into it.
            initializeBits();
        }

        virtual public void Dispose()
        {
        }

        /// <summary>
        /// Returns a reader over the len bytes that start at position of this reader. The
        /// ByteReaderFS version also moves this reader past those bytes.
        /// </summary>
        abstract public ByteReader Copy(ulong len, ulong position);

        public static byte[] initializeBits()
        {
            if (Arev == null) Arev = new byte[8];
            return Arev;
        }

        abstract public ulong Length { get; set; } //ユーザーが自由に取得できるデータの長さ

        //
        // data length after position
        // 
        public ulong bytesAvailable { get { return Length - position; } }
        public virtual ulong position { get; set; }
        public virtual void Clear()
        {
            position = 0;
            Length = 0;
        }

        /// <summary>
        /// Returns the next byte as an int and advances position by one. ByteReaderFS yields 0 to
        /// 255 and throws ERROR_EOF once position reaches Length.
        /// </summary>
        abstract protected int rbyte();

        public bool readBoolean()
        {
            return rbyte() != 0;
        }

        public char readChar()
        {
            return (char)rbyte();
        }

        /// <summary>
        /// The value goes through a char cast, so a 0 to 255 byte stays 0 to 255 and is not
        /// sign-extended.
        /// </summary>
        public int readByte()
        {
            return (int)readChar();
        }

        public Byte readUByte()
        {
            return (Byte)rbyte();
        }

        public int readUByte2I()
        {
            int i = rbyte();
            if (i < 0) i += 0xff;
            return i;
        }

        /// <summary>
        /// The first byte is most significant: 0x01 then 0x02 land in Arev[1] and Arev[0] and give
        /// 258 on a little-endian host.
        /// </summary>
        public Int16 readShort()
        {
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToInt16(Arev, 0);
        }

        public UInt16 readUShort()
        {
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToUInt16(Arev, 0);
        }

        public Int32 readInt()
        {
            Arev[3] = (Byte)rbyte();
            Arev[2] = (Byte)rbyte();
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToInt32(Arev, 0);
        }

        public UInt32 readUInt()
        {
            Arev[3] = (Byte)rbyte();
            Arev[2] = (Byte)rbyte();
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToUInt32(Arev, 0);
        }

        public UInt32 readUnsignedInt()
        {
            return this.readUInt();
        }

        public UInt64 readULong()
        {
            Arev[7] = (Byte)rbyte();
            Arev[6] = (Byte)rbyte();
            Arev[5] = (Byte)rbyte();
            Arev[4] = (Byte)rbyte();
            Arev[3] = (Byte)rbyte();
            Arev[2] = (Byte)rbyte();
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToUInt64(Arev, 0);
        }

        /// <summary>
        /// Four bytes in the same order, reinterpreted as an IEEE single-precision value.
        /// </summary>
        public float readFloat()
        {
            Arev[3] = (Byte)rbyte();
            Arev[2] = (Byte)rbyte();
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToSingle(Arev, 0);
        }


        public double readDouble()
        {
            Arev[7] = (Byte)rbyte();
            Arev[6] = (Byte)rbyte();
            Arev[5] = (Byte)rbyte();
            Arev[4] = (Byte)rbyte();
            Arev[3] = (Byte)rbyte();
            Arev[2] = (Byte)rbyte();
            Arev[1] = (Byte)rbyte();
            Arev[0] = (Byte)rbyte();
            return BitConverter.ToDouble(Arev, 0);
        }

        public Vector2 readVector2()
        {
            return new Vector2(readFloat(), readFloat());
        }

        /// <summary>
        /// The stored double counts seconds, which may be fractional or negative, and is added to a
        /// fixed base time.
        /// </summary>
        public DateTime readDate()
        {
            DateTime Base = new DateTime(2020, 8, 28, 8, 28, 0, 0); // できたてホヤホヤ
            return Base.AddSeconds(readDouble());
        }

        public Color32 readColor()
        {
            // Arguments are evaluated left to right, so the bytes are taken as red, green, blue,
            // then alpha.
            return new Color32((Byte)rbyte(), (Byte)rbyte(), (Byte)rbyte(), (Byte)rbyte());
        }

        // Unsignedで読み取る場合、bit操作後にキャストするとよくないです
        public void readByteA(ref Byte[] Af, bool unsigned_flag = false)
        {
            // A two-byte count comes first. A null array is created at that size and a shorter one
            // is grown, but a longer one is kept as is, so its entries past the count keep their
            // old values.
            UInt16 al = this.readUShort();
            if (Af == null) Af = new byte[al];
            else if ((ulong)Af.Length < (ulong)al) Array.Resize(ref Af, al);

            for (int i = 0; i < al; i++)
            {
                if (unsigned_flag) Af[i] = readUByte();
                else Af[i] = (Byte)readByte();
            }
        }

        public void readFloatA(ref float[] Af)
        {
            UInt16 al = this.readUShort();
            // Af must not be null here, unlike in readByteA, and the array is only ever grown.
            if ((ulong)Af.Length < (ulong)al) Array.Resize<float>(ref Af, al);

            for (int i = 0; i < al; i++)
            {
                Af[i] = readFloat();
            }
        }

        public void readIntA(ref int[] Af)
        {
            UInt16 al = this.readUShort();
            if ((ulong)Af.Length < (ulong)al) Array.Resize(ref Af, al);

            for (int i = 0; i < al; i++)
            {
                Af[i] = readInt();
            }
        }

        //
        // MAX_BUF(1024byte)あけてから読むようにセットします
        //
        virtual public bool readHeaderCheck(string header)
        {
            // With fewer bytes left than the header holds, the reader is moved to its end and the
            // check fails without reading.
            if (this.bytesAvailable < (ulong)header.Length)
            {
                this.position = this.Length;
                return false;
            }
            for (int i = header.Length, j = 0; j < i; j++)
            {
                // Each byte is compared to the character code. The first mismatch returns false
                // with position left just past that byte.
                if ((UInt16)this.rbyte() != (UInt16)header[j]) return false;
            }
            return true;
        }

        // 先頭1byteが文字列長のとき
        public string readPascalString(string encoding = "utf-8", bool no_create_sting = false)
        {
            // The length is one byte, so at most 255. A length of zero returns an empty string
            // even when no_create_sting is set.
            byte len = this.readUByte();
            if (len == 0) return "";
            if (no_create_sting)
            {
                // Skips the text bytes without decoding them and returns null.
                position = position + len;
                return null;
            }
            return readMultiByte(len, encoding);
        }

        public string readString(string encoding = "utf-8", bool no_create_sting = false)
        {
            UInt16 len = this.readUShort();
            if (len == 0) return "";
            if (no_create_sting)
            {
                position = position + len;
                return null;
            }
            return readMultiByte(len, encoding);
        }

        public Dictionary<string, int> readDictionaryStrInt()
        {
            Dictionary<string, int> Ret = new Dictionary<string, int>();
            // A two-byte entry count is followed by key and value pairs, and a repeated key keeps
            // the last value read.
            int count = readUShort();
            string s;
            for (int j = 0; j < count; j++)
            {
                s = readString();
                Ret[s] = readInt();
            }
            return Ret;
        }
        public Dictionary<string, byte> readDictionaryStrByte()
        {
            Dictionary<string, byte> Ret = new Dictionary<string, byte>();
            int count = readUShort();
            string s;
            for (int j = 0; j < count; j++)
            {
                s = readString();
                Ret[s] = (byte)rbyte();
            }
            return Ret;
        }

        public Dictionary<T, float> readDictionaryTFloat<T>(Func<int, T> FnConvertInt2T)
        {
            Dictionary<T, float> Ret = new Dictionary<T, float>();
            int count = readUShort();
            for (int j = 0; j < count; j++)
            {
                T t = FnConvertInt2T(readInt());
                Ret[t] = readFloat();
            }
            return Ret;
        }

        public Dictionary<T, int> readDictionaryTInt<T>(Func<int, T> FnConvertInt2T)
        {
            Dictionary<T, int> Ret = new Dictionary<T, int>();
            int count = readUShort();
            for (int j = 0; j < count; j++)
            {
                T t = FnConvertInt2T(readInt());
                Ret[t] = readInt();
            }
            return Ret;
        }

        // まあ256 * 32 * 32 * 4 で2MB越えたら知らない

        virtual public void readBytes(ByteArray DestBytes, uint dest_offset, uint length)
        {
            // DestBytes is sized by ByteArray.alloc before copying, and the bytes then go one at a
            // time through rbyte into DestBytes.bytes starting at dest_offset.
            DestBytes.alloc(dest_offset + length, true);
            if (length == 0) return;
            for (uint i = 0; i < length; i++)
            {
                DestBytes.bytes[dest_offset++] = (byte)rbyte();
            }
            return;
        }

        // 読み込んだ内容を格納したByteReaderを返す
        // reusable
        public ByteReader readExtractBytes(int len_count = 4)
        {
            // The width of the length field is chosen by readUNumber, and the following len bytes
            // become a separate reader.
            uint len = (uint)readUNumber(len_count);
            return Copy(len, position);
        }

        public ByteArray readExtractBytesShifted(int len_count = 4)
        {
            uint len = (uint)readUNumber(len_count);
            // The byte after the length is a shift that is subtracted from every following byte
            // modulo 256: a stored 0x05 with shift 0x10 gives (5 + 256 - 16) & 0xff = 0xF5.
            byte b128 = (byte)readByte();
            ByteArray Ba = new ByteArray(len);
            for (uint i = 0; i < len; i++)
            {
                Ba.bytes[i] = (byte)((rbyte() + 0x100 - b128) & 0xff);
            }
            Ba.position = 0;
            return Ba;
        }

        public ulong readUNumber(int len_count = 4)
        {
            // The width is picked by thresholds: 8 or more reads 8 bytes, 4 to 7 reads 4, 2 or 3
            // reads 2, and anything lower reads 1, so a len_count of 3 reads two bytes.
            if (len_count >= 8) return readULong();
            if (len_count >= 4) return readUInt();
            if (len_count >= 2) return readUShort();
            return readUByte();
        }

        public abstract string readMultiByte(int len, string encoding = "utf-8");

        /// <summary>
        /// Rewinds to this reader's first byte and returns the reader so a read can be chained.
        /// </summary>
        public ByteReader SeekSet()
        {
            position = 0;
            return this;
        }
    }


    /// <summary>
    /// FileStreamが載るようのやつです
    /// </summary>
    public class ByteReaderFS : ByteReader
    {
        FileStream Fs;
        ByteReaderFS Parent;
        /// <summary>
        /// Lists the children not yet disposed; while any is listed, rebuffer throws.
        /// </summary>
        List<ByteReaderFS> AChild;
        private readonly long Length_;
        /// <summary>
        /// The absolute file offset of this reader's byte 0, so the file position of a read is
        /// startpos plus position.
        /// </summary>
        private readonly long startpos;

        public const int MAX_BUF = 1024;
        public int buffer_one_length;

        /// <summary>
        /// Children hold this same array, so a refill by any of them overwrites what the others
        /// see.
        /// </summary>
        byte[] Abuf;
        int buf_position;
        /// <summary>
        /// The number of valid bytes in Abuf; -1 means there is no valid buffer, so the first read
        /// refills.
        /// </summary>
        int cur_buffer_len = -1;

        public ByteReaderFS(FileStream FsSrc, long _startpos = 0, ByteReaderFS _Parent = null, long minumum_length = -1, int _buffer_one_length = MAX_BUF, byte[] Abuffer_prepared = null)
        {
            Fs = FsSrc;
            startpos = _startpos;
            Parent = _Parent;
            Length_ = Fs.Length - startpos;
            // A child starts with the parent's buffer and cursor. Copy builds it before advancing
            // the parent, so the child's first bytes can come from bytes already buffered.
            if (_Parent != null)
            {
                Abuf = _Parent.Abuf;
                buffer_one_length = Abuf.Length;
                cur_buffer_len = _Parent.cur_buffer_len;
                buf_position = _Parent.buf_position;
            }
            else
            {
                buffer_one_length = _buffer_one_length;
                Abuf = Abuffer_prepared ?? new byte[_buffer_one_length];
            }
            // Throws when the file past startpos is shorter than minumum_length; otherwise Length_
            // is capped at it, so a 100-byte file with startpos 40 and 20 gives Length_ 20.
            if (minumum_length >= 0)
            {
                if (Length_ < minumum_length) throw new Exception("not enough bytesAvailable");
                Length_ = minumum_length; //現在の位置から最大 minumum_length使える値を節約する
            }
        }

        public ByteReaderFS(string path) : this(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
        }

        public override ByteReader Copy(ulong len, ulong position)
        {
            if (AChild == null) AChild = new List<ByteReaderFS>(1);

            ByteReaderFS Child = new ByteReaderFS(Fs, (long)position + startpos, this, (long)len);
            AChild.Add(Child);
            base.position = base.position + len; // readByteには残さない.readExtractByteを康華混線することでmemcopyの回数を減らす
            // base.position is set directly, which bypasses the override, so buf_position is moved
            // by hand by the same amount.
            buf_position += (int)len;
            return Child;
        }

        public override ulong Length
        {
            get
            {
                return (ulong)Length_;
            }
            set
            {
                throw new Exception("Cannot set Length in ByteReaderFS");
            }
        }

        public override ulong position
        {
            get { return base.position; }
            set
            {
                // Moves the buffer cursor by the same delta so buffered bytes stay aligned. A
                // backward move wraps in ulong, and the int cast gives the negative delta. Moving
                // before the buffer start or past its end leaves nothing available, which forces a
                // refill.
                buf_position += (int)(value - base.position);
                base.position = value;
            }
        }

        // 可能であれば先にAllocして代入する
        void rebuffer(int buffer_len = MAX_BUF, bool force = false)
        {
            if (force || buffer_bytes_available <= 0)
            {

                // Children read this buffer with their own cursors, so a refill is refused while
                // any child is registered.
                if (AChild != null && AChild.Count > 0) throw new Exception("Child ByteReader is active");

                // The stream is shared, so it is moved to this reader's absolute offset before
                // reading.
                long fixp = this.startpos + (long)position;
                if (Fs.Position != fixp) Fs.Position = fixp;

                // Sizes below 32 are raised to 32 and then capped at the bytes left. Near the end
                // only the remainder is read: with 10 bytes left, a request of 1024 reads 10.
                if (buffer_len < 32) buffer_len = 32;
                if ((ulong)buffer_len > this.bytesAvailable) buffer_len = (int)this.bytesAvailable;

                if (Abuf.Length < buffer_len) Abuf = new byte[buffer_len];
                Fs.Read(Abuf, 0, buffer_len);
                cur_buffer_len = buffer_len;
                buf_position = 0;
                // A child refill overwrites the shared buffer, so every ancestor's and sibling's
                // buffered view is marked stale.
                if (Parent != null) Parent.needFineBuffer(this);
            }
        }

        void needFineBuffer(ByteReaderFS From)
        {
            // A value of -1 makes buffer_bytes_available 0, which forces a refill on the next
            // read. From is the reader the walk came from, so each reader is reached once.
            cur_buffer_len = -1;
            if (AChild != null) foreach (var C in AChild) if (C != From) C.needFineBuffer(this);
            if (Parent != null && Parent != From) Parent.needFineBuffer(this);
        }

        // bufferしているbyte数
        int buffer_bytes_available { get { return buf_position >= 0 && cur_buffer_len >= 0 ? cur_buffer_len - buf_position : 0; } }
        protected override int rbyte()
        {
            // Refills only when no buffered bytes remain. At the end the refill reads zero bytes,
            // and the check below throws ERROR_EOF.
            rebuffer(buffer_one_length);
            if (this.position >= this.Length) throw new Exception(ERROR_EOF);
            var ret = Abuf[buf_position];
            base.position++;
            buf_position++;
            return ret;
        }

        public override string readMultiByte(int len, string encoding = "utf-8")
        {
            if ((ulong)len > bytesAvailable) throw new Exception(ERROR_EOF);
            // A forced refill of at least len bytes places the whole string contiguously in Abuf
            // so it decodes in one call.
            if (buffer_bytes_available < len) rebuffer(Mathf.Max(len, buffer_one_length), true);

            string ret;
            // Only the exact string utf-8 selects UTF-8; any other value decodes as ASCII.
            if (encoding == "utf-8") ret = System.Text.Encoding.UTF8.GetString(Abuf, buf_position, len);
            else ret = System.Text.Encoding.ASCII.GetString(Abuf, buf_position, len);

            buf_position += len;
            base.position += (ulong)len;
            return ret;
        }

        public override bool readHeaderCheck(string header)
        {
            // Buffers at least the whole header first, so the byte-by-byte compare in the base
            // reads from the buffer.
            if (buffer_bytes_available < header.Length) rebuffer(Mathf.Max(header.Length, buffer_one_length), true);
            return base.readHeaderCheck(header);
        }

        /// <summary>
        /// Returns the live shared array, whose contents change on the next refill by this reader
        /// or a related one.
        /// </summary>
        public byte[] getBufferRawArray()
        {
            return Abuf;
        }

        override public void Dispose()
        {
            // The root owns the FileStream and closes it. A child only leaves its parent's list,
            // which lets the parent refill again.
            if (Parent == null)
            {
                if (Fs != null) Fs.Dispose();
            }
            else
            {
                if (Parent.AChild != null) Parent.AChild.Remove(this);
            }
            Fs = null;
        }
    }
}
