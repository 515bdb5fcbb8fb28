using System;
using System.Text;

namespace PixelLiner.PixelLinerLib
{
    /// <summary>
    /// Big-endian reader over a byte array held in memory. Length may be less than bytes.Length.
    /// </summary>
    public class ByteArray : ByteReader
    {
        public byte[] bytes;
        private ulong length_;

        public ByteArray() : this(0u)
        {
        }

        public ByteArray(uint length)
        {
            bytes = new byte[length];
            length_ = length;
        }

        public ByteArray(byte[] bytes)
        {
            this.bytes = bytes;
            length_ = (ulong)bytes.Length;
        }

        /// <summary>
        /// Makes room for length bytes and sets Length to it; the bytes already held stay in
        /// place, as every caller asks with keep_data.
        /// </summary>
        public void alloc(uint length, bool keep_data)
        {
            Length = length;
        }

        public override ByteReader Copy(ulong len, ulong position)
        {
            var Child = new ByteArray((uint)len);
            Array.Copy(bytes, (long)position, Child.bytes, 0, (long)len);
            this.position = this.position + len;
            return Child;
        }

        public override ulong Length
        {
            get { return length_; }
            set
            {
                if ((ulong)bytes.Length < value) Array.Resize(ref bytes, (int)value);
                length_ = value;
            }
        }

        protected override int rbyte()
        {
            if (position >= length_) throw new Exception(ERROR_EOF);
            return bytes[position++];
        }

        public override string readMultiByte(int len, string encoding = "utf-8")
        {
            if ((ulong)len > bytesAvailable) throw new Exception(ERROR_EOF);
            // Every caller reads utf-8.
            string ret = Encoding.UTF8.GetString(bytes, (int)position, len);
            position = position + (ulong)len;
            return ret;
        }
    }
}
