// Stand-in for IKVM's Java class library (java.lang.StringBuffer and StringBuilder), which no registry here serves.
// Both wrap System.Text.StringBuilder and print numbers the way Java does.
namespace java.lang
{
	// What StringBuffer and StringBuilder share; each append/insert returns the builder itself.
	public abstract class TextBuilder<T> : Object, CharSequence, Appendable, java.io.Serializable where T : TextBuilder<T>
	{
		private readonly global::System.Text.StringBuilder sb;

		protected TextBuilder() { sb = new global::System.Text.StringBuilder(16); }
		protected TextBuilder(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }
		protected TextBuilder(string s) { sb = new global::System.Text.StringBuilder(s); }

		public T append(object o) { sb.Append(String.valueOf(o)); return (T)this; }
		public T append(string s) { sb.Append(s ?? "null"); return (T)this; }
		public T append(char[] str, int offset, int len) { sb.Append(str, offset, len); return (T)this; }
		public T append(bool b) { sb.Append(b ? "true" : "false"); return (T)this; }
		public T append(char c) { sb.Append(c); return (T)this; }
		public T append(int i) { sb.Append(Integer.toString(i)); return (T)this; }
		public T append(float f) { sb.Append(Float.toString(f)); return (T)this; }
		public T append(double d) { sb.Append(Double.toString(d)); return (T)this; }

		public T insert(int offset, char c) { Check(offset, sb.Length); sb.Insert(offset, c); return (T)this; }

		public T delete(int start, int end)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start);
			return (T)this;
		}

		public T replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end) throw new StringIndexOutOfBoundsException(start);
			if (end > sb.Length) end = sb.Length;
			sb.Remove(start, end - start).Insert(start, str);
			return (T)this;
		}

		public int length() => sb.Length;
		public char charAt(int index) { Check(index, sb.Length - 1); return sb[index]; }
		public void setCharAt(int index, char c) { Check(index, sb.Length - 1); sb[index] = c; }

		public int indexOf(string str) => sb.ToString().IndexOf(str, global::System.StringComparison.Ordinal);
		public int indexOf(string str, int from) => String.instancehelper_indexOf(sb.ToString(), str, from);
		public string substring(int start, int end) => String.instancehelper_substring(sb.ToString(), start, end);
		public override string toString() => sb.ToString();

		private static void Check(int index, int max)
		{
			if (index < 0 || index > max) throw new StringIndexOutOfBoundsException(index);
		}
	}

	/// <summary>
	/// Takes no lock, so it is no more thread-safe than StringBuilder, whereas every method of
	/// Java's StringBuffer is synchronized.
	/// </summary>
	public sealed class StringBuffer : TextBuilder<StringBuffer>
	{
		public StringBuffer() { }
		public StringBuffer(int capacity) : base(capacity) { }
		public StringBuffer(string s) : base(s) { }
	}

	/// <summary>
	/// Has only the no-argument constructor, whereas Java's StringBuilder can also be built from a
	/// capacity, a String or a CharSequence.
	/// </summary>
	public sealed class StringBuilder : TextBuilder<StringBuilder>
	{
		public StringBuilder() { }
	}
}
