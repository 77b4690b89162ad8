// Stand-in for IKVM's Java class library (sun.misc), which no registry here serves. Base64 via System.Convert.
namespace sun.@misc
{
	public class BASE64Encoder : java.lang.Object
	{
		public virtual string encode(byte[] data)
		{
			string s = System.Convert.ToBase64String(data);
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i += 76)
			{
				if (i > 0) sb.Append('\n');
				sb.Append(s, i, System.Math.Min(76, s.Length - i));
			}
			return sb.ToString();
		}
	}

	public class BASE64Decoder : java.lang.Object
	{
		public virtual byte[] decodeBuffer(string s)
		{
			try
			{
				return System.Convert.FromBase64String(s.Replace("\n", "").Replace("\r", ""));
			}
			catch (System.FormatException e)
			{
				throw new java.io.IOException(e.Message);
			}
		}
	}
}
