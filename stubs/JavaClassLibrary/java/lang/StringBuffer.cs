// Stand-in for IKVM's Java class library (java.lang.StringBuffer and StringBuilder), which no registry here serves.
// Both wrap System.Text.StringBuilder and print numbers the way Java does.
namespace java.lang
{
	// What StringBuffer and StringBuilder share; each append/insert returns the builder itself.
	public abstract class AbstractStringBuilder<T> : Object, CharSequence, Appendable, java.io.Serializable where T : AbstractStringBuilder<T>
	{
		private readonly global::System.Text.StringBuilder sb;

		protected AbstractStringBuilder() { sb = new global::System.Text.StringBuilder(16); }
		protected AbstractStringBuilder(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }
		protected AbstractStringBuilder(string s) { sb = new global::System.Text.StringBuilder(s); }
		protected AbstractStringBuilder(CharSequence cs) { sb = new global::System.Text.StringBuilder(cs.toString()); }

		public T append(object o) { sb.Append(String.valueOf(o)); return (T)this; }
		public T append(string s) { sb.Append(s ?? "null"); return (T)this; }
		public T append(CharSequence cs) { sb.Append(cs == null ? "null" : cs.toString()); return (T)this; }
		public T append(CharSequence cs, int start, int end) { sb.Append(cs == null ? "null" : cs.toString(), start, end - start); return (T)this; }
		public T append(char[] str) { sb.Append(str); return (T)this; }
		public T append(char[] str, int offset, int len) { sb.Append(str, offset, len); return (T)this; }
		public T append(bool b) { sb.Append(b ? "true" : "false"); return (T)this; }
		public T append(char c) { sb.Append(c); return (T)this; }
		public T append(int i) { sb.Append(Integer.toString(i)); return (T)this; }
		public T append(long l) { sb.Append(Long.toString(l)); return (T)this; }
		public T append(float f) { sb.Append(Float.toString(f)); return (T)this; }
		public T append(double d) { sb.Append(Double.toString(d)); return (T)this; }

		public T insert(int offset, string s) { Check(offset, sb.Length); sb.Insert(offset, s ?? "null"); return (T)this; }
		public T insert(int offset, object o) => insert(offset, String.valueOf(o));
		public T insert(int offset, char c) { Check(offset, sb.Length); sb.Insert(offset, c); return (T)this; }
		public T insert(int offset, int i) => insert(offset, Integer.toString(i));
		public T insert(int offset, long l) => insert(offset, Long.toString(l));
		public T insert(int offset, char[] str) => insert(offset, new string(str));
		public T insert(int offset, bool b) => insert(offset, b ? "true" : "false");
		public T insert(int offset, double d) => insert(offset, Double.toString(d));

		public T delete(int start, int end)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start);
			return (T)this;
		}

		public T deleteCharAt(int index) { Check(index, sb.Length - 1); sb.Remove(index, 1); return (T)this; }

		public T replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end) throw new StringIndexOutOfBoundsException(start);
			if (end > sb.Length) end = sb.Length;
			sb.Remove(start, end - start).Insert(start, str);
			return (T)this;
		}

		public T reverse()
		{
			char[] a = sb.ToString().ToCharArray();
			global::System.Array.Reverse(a);
			sb.Clear().Append(a);
			return (T)this;
		}

		public int length() => sb.Length;
		public int capacity() => sb.Capacity;
		public void ensureCapacity(int min) => sb.EnsureCapacity(min);
		public void trimToSize() { }
		public char charAt(int index) { Check(index, sb.Length - 1); return sb[index]; }
		public void setCharAt(int index, char c) { Check(index, sb.Length - 1); sb[index] = c; }

		public void setLength(int newLength)
		{
			if (newLength < 0) throw new StringIndexOutOfBoundsException(newLength);
			if (newLength <= sb.Length) sb.Length = newLength;
			else sb.Append('\0', newLength - sb.Length);
		}

		public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin) => sb.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		public int indexOf(string str) => sb.ToString().IndexOf(str, global::System.StringComparison.Ordinal);
		public int indexOf(string str, int from) => String.instancehelper_indexOf(sb.ToString(), str, from);
		public int lastIndexOf(string str) => sb.ToString().LastIndexOf(str, global::System.StringComparison.Ordinal);
		public string substring(int start) => String.instancehelper_substring(sb.ToString(), start);
		public string substring(int start, int end) => String.instancehelper_substring(sb.ToString(), start, end);
		public CharSequence subSequence(int start, int end) => new StringBuffer(substring(start, end));
		public override string toString() => sb.ToString();

		private static void Check(int index, int max)
		{
			if (index < 0 || index > max) throw new StringIndexOutOfBoundsException(index);
		}
	}

	public sealed class StringBuffer : AbstractStringBuilder<StringBuffer>
	{
		public StringBuffer() { }
		public StringBuffer(int capacity) : base(capacity) { }
		public StringBuffer(string s) : base(s) { }
		public StringBuffer(CharSequence cs) : base(cs) { }
	}

	public sealed class StringBuilder : AbstractStringBuilder<StringBuilder>
	{
		public StringBuilder() { }
		public StringBuilder(int capacity) : base(capacity) { }
		public StringBuilder(string s) : base(s) { }
		public StringBuilder(CharSequence cs) : base(cs) { }
	}
}
