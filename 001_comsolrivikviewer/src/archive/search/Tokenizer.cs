/*
 * Splits a hit's text into tokens: a run of letters, digits, '*' or '?' together with the
 * punctuation and spaces that follow it. Callers read GetCurrentPos right after NextToken to get
 * the token's exclusive end offset. NextToken returns null once only spaces or nothing remain.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.solrivik.viewer.archive.search
{
	[SourceFile("SourceFile")]
	[InnerClass(null, Modifiers.Static)]
	internal sealed class Tokenizer : Object
	{
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private char[] characters;

		private int position;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Tokenizer(string text)
		{
			characters = text.ToCharArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string NextToken()
		{
			int num = position;
			int num2 = 0;
			int num3 = 0;
			// Example: "Hello, world" gives "Hello, " ending at 7, then "world". Punctuation that
			// follows a space starts a new token instead, and leading spaces are skipped.
			while (position < characters.Length)
			{
				int num4 = characters[position];
				if (Character.isLetterOrDigit((char)num4) || num4 == 42 || num4 == 63)
				{
					if (num2 != 0)
					{
						return new string(characters, num, position - num);
					}
				}
				else if (num4 == 32)
				{
					if (position > num)
					{
						num3 = 1;
						num2 = 1;
					}
					else
					{
						num++;
					}
				}
				else
				{
					if (num3 != 0)
					{
						return new string(characters, num, position - num);
					}
					num2 = 1;
				}
				position++;
			}
			if (num < position)
			{
				return new string(characters, num, position - num);
			}
			return null;
		}

		internal int GetCurrentPos()
		{
			return position;
		}
	}
}
