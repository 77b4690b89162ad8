// Stand-in for IKVM's Java class library (java.lang.StringBuffer and StringBuilder), which no registry here serves.
// Both wrap System.Text.StringBuilder and print numbers the way Java does.
namespace java.lang
{
	public sealed class StringBuffer : Object, CharSequence, Appendable, java.io.Serializable
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuffer() { sb = new global::System.Text.StringBuilder(16); }
		public StringBuffer(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }
		public StringBuffer(string s) { sb = new global::System.Text.StringBuilder(s); }
		public StringBuffer(CharSequence cs) { sb = new global::System.Text.StringBuilder(cs.toString()); }

		public StringBuffer append(object o) { sb.Append(String.valueOf(o)); return this; }
		public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
		public StringBuffer append(CharSequence cs) { sb.Append(cs == null ? "null" : cs.toString()); return this; }
		public StringBuffer append(CharSequence cs, int start, int end) { sb.Append(cs == null ? "null" : cs.toString(), start, end - start); return this; }
		public StringBuffer append(char[] str) { sb.Append(str); return this; }
		public StringBuffer append(char[] str, int offset, int len) { sb.Append(str, offset, len); return this; }
		public StringBuffer append(bool b) { sb.Append(b ? "true" : "false"); return this; }
		public StringBuffer append(char c) { sb.Append(c); return this; }
		public StringBuffer append(int i) { sb.Append(Integer.toString(i)); return this; }
		public StringBuffer append(long l) { sb.Append(Long.toString(l)); return this; }
		public StringBuffer append(float f) { sb.Append(Float.toString(f)); return this; }
		public StringBuffer append(double d) { sb.Append(Double.toString(d)); return this; }

		public StringBuffer insert(int offset, string s) { Check(offset, sb.Length); sb.Insert(offset, s ?? "null"); return this; }
		public StringBuffer insert(int offset, object o) => insert(offset, String.valueOf(o));
		public StringBuffer insert(int offset, char c) { Check(offset, sb.Length); sb.Insert(offset, c); return this; }
		public StringBuffer insert(int offset, int i) => insert(offset, Integer.toString(i));
		public StringBuffer insert(int offset, long l) => insert(offset, Long.toString(l));
		public StringBuffer insert(int offset, char[] str) => insert(offset, new string(str));
		public StringBuffer insert(int offset, bool b) => insert(offset, b ? "true" : "false");
		public StringBuffer insert(int offset, double d) => insert(offset, Double.toString(d));

		public StringBuffer delete(int start, int end)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start);
			return this;
		}

		public StringBuffer deleteCharAt(int index) { Check(index, sb.Length - 1); sb.Remove(index, 1); return this; }

		public StringBuffer replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end) throw new StringIndexOutOfBoundsException(start);
			if (end > sb.Length) end = sb.Length;
			sb.Remove(start, end - start).Insert(start, str);
			return this;
		}

		public StringBuffer reverse()
		{
			char[] a = sb.ToString().ToCharArray();
			global::System.Array.Reverse(a);
			sb.Clear().Append(a);
			return this;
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

	public sealed class StringBuilder : Object, CharSequence, Appendable, java.io.Serializable
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuilder() { sb = new global::System.Text.StringBuilder(16); }
		public StringBuilder(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }
		public StringBuilder(string s) { sb = new global::System.Text.StringBuilder(s); }
		public StringBuilder(CharSequence cs) { sb = new global::System.Text.StringBuilder(cs.toString()); }

		public StringBuilder append(object o) { sb.Append(String.valueOf(o)); return this; }
		public StringBuilder append(string s) { sb.Append(s ?? "null"); return this; }
		public StringBuilder append(CharSequence cs) { sb.Append(cs == null ? "null" : cs.toString()); return this; }
		public StringBuilder append(CharSequence cs, int start, int end) { sb.Append(cs == null ? "null" : cs.toString(), start, end - start); return this; }
		public StringBuilder append(char[] str) { sb.Append(str); return this; }
		public StringBuilder append(char[] str, int offset, int len) { sb.Append(str, offset, len); return this; }
		public StringBuilder append(bool b) { sb.Append(b ? "true" : "false"); return this; }
		public StringBuilder append(char c) { sb.Append(c); return this; }
		public StringBuilder append(int i) { sb.Append(Integer.toString(i)); return this; }
		public StringBuilder append(long l) { sb.Append(Long.toString(l)); return this; }
		public StringBuilder append(float f) { sb.Append(Float.toString(f)); return this; }
		public StringBuilder append(double d) { sb.Append(Double.toString(d)); return this; }

		public StringBuilder insert(int offset, string s) { Check(offset, sb.Length); sb.Insert(offset, s ?? "null"); return this; }
		public StringBuilder insert(int offset, object o) => insert(offset, String.valueOf(o));
		public StringBuilder insert(int offset, char c) { Check(offset, sb.Length); sb.Insert(offset, c); return this; }
		public StringBuilder insert(int offset, int i) => insert(offset, Integer.toString(i));
		public StringBuilder insert(int offset, long l) => insert(offset, Long.toString(l));
		public StringBuilder insert(int offset, char[] str) => insert(offset, new string(str));
		public StringBuilder insert(int offset, bool b) => insert(offset, b ? "true" : "false");
		public StringBuilder insert(int offset, double d) => insert(offset, Double.toString(d));

		public StringBuilder delete(int start, int end)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start);
			return this;
		}

		public StringBuilder deleteCharAt(int index) { Check(index, sb.Length - 1); sb.Remove(index, 1); return this; }

		public StringBuilder replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end) throw new StringIndexOutOfBoundsException(start);
			if (end > sb.Length) end = sb.Length;
			sb.Remove(start, end - start).Insert(start, str);
			return this;
		}

		public StringBuilder reverse()
		{
			char[] a = sb.ToString().ToCharArray();
			global::System.Array.Reverse(a);
			sb.Clear().Append(a);
			return this;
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
		public CharSequence subSequence(int start, int end) => new StringBuilder(substring(start, end));
		public override string toString() => sb.ToString();

		private static void Check(int index, int max)
		{
			if (index < 0 || index > max) throw new StringIndexOutOfBoundsException(index);
		}
	}
}
