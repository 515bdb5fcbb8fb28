// Stand-in for Unity's TextAsset: a text or binary file of Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] bytes_;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes_ = bytes;
		}

		// UTF-8, without a byte order mark.
		public string text
		{
			get
			{
				int skip = this.bytes_.Length >= 3 && this.bytes_[0] == 0xEF && this.bytes_[1] == 0xBB && this.bytes_[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(this.bytes_, skip, this.bytes_.Length - skip);
			}
		}

		public byte[] bytes
		{
			get { return (byte[])this.bytes_.Clone(); }
		}
	}
}
