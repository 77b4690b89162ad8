/*
 * Searches the text of one page record for a sequence of terms and writes one record per match
 * into a shared ByteCollector. ReadToken collects positioned runs of text, font heights and
 * transform state. BuildIndex then sorts the runs into reading order, cuts them into one shared
 * token list and walks that list, matching one token per search term in turn, so a phrase can span
 * several runs. WriteMatch serializes each completed match with its context and hit positions, and
 * matchCount counts the matches.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer.archive.search;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using java.util.regex;

namespace com.solrivik.viewer.archive.search
{
	[SourceFile("SourceFile")]
	public sealed class TextSearchIndex : ArchiveRecordReader
	{
		internal const int OptionNone = 0;

		internal const int OptionFlagOne = 1;

		internal const int OptionCaseSensitive = 2;

		internal const int OptionRegex = 4;

		internal const int RecordMarkerEnd = 50;

		internal const int RecordMarkerHits = 51;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private bool caseSensitive;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int pageNumber;

		private ArrayList tokenPositions;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private bool useRegex;

		private int matchCount;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private Hashtable transforms;

		/// <summary>
		/// This is the same object that transforms stores under currentTransformId, so
		/// concatenating onto it also changes the stored entry.
		/// </summary>
		private AffineTransform currentTransform;

		private Integer currentTransformId;

		private int matchStartIndex;

		private int currentFontHeight;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private ByteCollector output;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string[] searchTerms;

		/// <summary>
		/// The search term the next token must match; it goes back to 0 when a match completes or
		/// breaks off.
		/// </summary>
		private int termIndex;

		private ArrayList fontHeights;

		private ArrayList hitList;

		private SearchHit[] hits;

		/// <summary>
		/// Tokens of all hits in sorted order. tokenPositions holds, at the same index, each
		/// token's end offset within its own hit's text.
		/// </summary>
		private ArrayList tokens;

		private long timestamp;

		/// <summary>
		/// Options are bit flags: 2 turns on case-sensitive comparison and 4 turns on regex
		/// matching. Transform id 0 starts as the identity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextSearchIndex(byte[] data, int dataLength, string[] terms, int page, int options, ByteCollector collector)
			: base(data, dataLength)
		{
			fontHeights = new ArrayList();
			hitList = new ArrayList();
			timestamp = 0L;
			tokens = new ArrayList();
			tokenPositions = new ArrayList();
			transforms = new Hashtable();
			currentTransformId = new Integer(0);
			searchTerms = terms;
			pageNumber = page;
			caseSensitive = (options & 2) == 2;
			useRegex = (options & 4) == 4;
			output = collector;
			currentTransform = AffineTransform.getTranslateInstance(0.0, 0.0);
			transforms.put(new Integer(0), currentTransform);
		}

		internal long GetTimeStamp()
		{
			return timestamp;
		}

		internal int GetMatchCount()
		{
			return matchCount;
		}

		[ThrowsAttribute(new string[] { "com.solrivik.viewer.ViewerException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void BuildIndex()
		{
			// Relies on ReadToken having filled hitList during this pass. The list is then frozen
			// into the hits array and sorted into reading order.
			ReadTokens();
			hits = new SearchHit[hitList.size()];
			hitList.toArray(hits);
			hitList = null;
			Arrays.sort(hits, new HitComparator());
			// Tokenizing after sorting puts the global token indices in reading order, so a phrase
			// can run from the last token of one hit into the next hit.
			for (int i = 0; i < hits.Length; i++)
			{
				SearchHit hit = hits[i];
				TokenizeHit(hit);
			}
			for (int j = 0; j < hits.Length; j++)
			{
				SearchHit hit2 = hits[j];
				int token = SearchHit.GetTokenStart(hit2);
				while (token < SearchHit.GetTokenEnd(hit2))
				{
					// When a match ends, the hits it touched lose their bounds and scanning
					// restarts just after the first matched token. Example: terms A B against
					// tokens A A B fail at the second A, then restart there and match A B.
					if (MatchToken(token, hit2, j))
					{
						for (int reset = matchStartIndex; reset <= j; reset++)
						{
							SearchHit.SetSubstringStart(hits[reset], -1);
						}
						j = matchStartIndex;
						hit2 = hits[j];
						token = SearchHit.GetTokenIndex(hit2);
					}
					token++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectTransform(int id)
		{
			currentTransformId = new Integer(id);
			currentTransform = (AffineTransform)transforms.get(currentTransformId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ReadDouble()
		{
			DoubleConverter doubleConverter = default(DoubleConverter);
			return DoubleConverter.ToDouble(reader.Read8ByteLong(), ref doubleConverter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AffineTransform ReadTransform()
		{
			// Reads six doubles in the constructor's order: m00, m10, m01, m11, m02, m12.
			return new AffineTransform(ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Transform(AffineTransform transform)
		{
			currentTransform.concatenate(transform);
		}

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchToken(int tokenIndex, SearchHit hit, int hitIndex)
		{
			// Returns false while a match is still growing or none has started. Returns true once
			// a started match ends, either completed through WriteMatch or broken by a token that
			// fails the next term.
			string text = (string)tokens.get(tokenIndex);
			string pattern = searchTerms[termIndex];
			if (MatchesTerm(text, pattern))
			{
				if (termIndex == 0)
				{
					matchStartIndex = hitIndex;
				}
				termIndex++;
				// The stored end offset minus the token length gives the token's start. For
				// "Hello, " ending at 7, the start is 0, and trimming sets the end to 6.
				int num = ((Integer)tokenPositions.get(tokenIndex)).intValue();
				// Only the first matched token in a hit sets the start; each later token moves the
				// end forward.
				if (SearchHit.GetSubstringStart(hit) == -1)
				{
					SearchHit.SetTokenIndex(hit, tokenIndex);
					SearchHit.SetSubstringStart(hit, num - text.Length);
				}
				SearchHit.SetSubstringEnd(hit, num - text.Length + String.instancehelper_trim(text).Length);
				SearchHit.SetLastTokenIndex(hit, tokenIndex);
				if (termIndex < searchTerms.Length)
				{
					return false;
				}
				WriteMatch(matchStartIndex, hitIndex);
			}
			if (termIndex > 0)
			{
				termIndex = 0;
				return true;
			}
			return false;
		}

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TokenizeHit(SearchHit hit)
		{
			// Appends to the shared lists, so hits must be tokenized in their sorted order.
			SearchHit.SetTokenStart(hit, tokens.size());
			Tokenizer tokenizer = new Tokenizer(SearchHit.GetText(hit));
			string text = tokenizer.NextToken();
			while (true)
			{
				if (text == null)
				{
					break;
				}
				tokens.add(text);
				ArrayList arrayList = tokenPositions;
				arrayList.add(new Integer(tokenizer.GetCurrentPos()));
				text = tokenizer.NextToken();
			}
			SearchHit.SetTokenEnd(hit, tokens.size());
		}

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesTerm(string text, string pattern)
		{
			// Only the token is uppercased; the pattern is used as given. A second attempt, with
			// trailing punctuation removed, lets "HELLO," match HELLO.
			text = String.instancehelper_trim(text);
			if (!caseSensitive)
			{
				text = String.instancehelper_toUpperCase(text);
			}
			if (useRegex)
			{
				if (!Pattern.matches(pattern, CharSequence.Cast(text)) && !Pattern.matches(pattern, CharSequence.Cast(TrimTrailingNonAlnum(text))))
				{
					return false;
				}
				return true;
			}
			if (!MatchesWildcard(text, pattern).booleanValue() && !MatchesWildcard(TrimTrailingNonAlnum(text), pattern).booleanValue())
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Boolean MatchesWildcard(string text, string pattern)
		{
			// '*' matches any run of characters and '?' consumes exactly one. An empty pattern
			// never matches; an empty text matches only a pattern made entirely of '*'.
			if (pattern.Length == 0)
			{
				return Boolean.FALSE;
			}
			char[] textChars = text.ToCharArray();
			char[] patternChars = pattern.ToCharArray();
			int patternPos = 0;
			int textPos = 0;
			bool afterStar = false;
			while (patternChars.Length > patternPos && textChars.Length > textPos)
			{
				int current = patternChars[patternPos++];
				if (current == '*')
				{
					afterStar = true;
					continue;
				}
				if (current == '?')
				{
					textPos++;
					continue;
				}
				// After a '*', finds the next occurrence of this literal and matches the following
				// literals from there; on a mismatch it goes back to restart. Example: *LO on
				// HELLO fails at the L at index 2, then succeeds at the L at index 3.
				if (afterStar)
				{
					while (textPos < textChars.Length && textChars[textPos] != current)
					{
						textPos++;
					}
					if (textPos >= textChars.Length)
					{
						return Boolean.FALSE;
					}
					int restart = patternPos - 1;
					textPos++;
					bool retry = false;
					while (patternChars.Length > patternPos && textChars.Length > textPos)
					{
						current = patternChars[patternPos++];
						if (textChars[textPos] != current)
						{
							if (current == '*' || current == '?')
							{
								patternPos--;
								break;
							}
							patternPos = restart;
							retry = true;
							break;
						}
						textPos++;
					}
					// The pattern ran out with text still left, so a later occurrence is tried.
					if (!retry && patternPos >= patternChars.Length && textPos < textChars.Length)
					{
						patternPos = restart;
						retry = true;
					}
					if (!retry)
					{
						afterStar = false;
					}
				}
				else
				{
					if (textChars[textPos] != current)
					{
						return Boolean.FALSE;
					}
					textPos++;
				}
			}
			for (; patternChars.Length > patternPos; patternPos++)
			{
				if (patternChars[patternPos] != '*')
				{
					return Boolean.FALSE;
				}
			}
			// Leftover text is accepted only after a '*'.
			if (textChars.Length > textPos && !afterStar)
			{
				return Boolean.FALSE;
			}
			return Boolean.TRUE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private void WriteMatch(int first, int last)
		{
			// The matched parts are joined by single spaces, the token before the match becomes
			// the prefix, and following tokens become the suffix. Hits without tokens are left out
			// everywhere.
			matchCount++;
			StringBuffer prefix = new StringBuffer();
			StringBuffer matched = new StringBuffer();
			StringBuffer suffix = new StringBuffer();
			int hitCount = 0;
			for (int i = first; i <= last; i++)
			{
				SearchHit hit = hits[i];
				if (SearchHit.GetTokenStart(hit) >= SearchHit.GetTokenEnd(hit))
				{
					continue;
				}
				hitCount++;
				if (matched.length() > 0)
				{
					matched.append(' ');
				}
				matched.append(String.instancehelper_substring(SearchHit.GetText(hit), SearchHit.GetSubstringStart(hit), SearchHit.GetSubstringEnd(hit)));
				// tokenIndex is global, so the prefix token may belong to the preceding hit.
				if (i == first && SearchHit.GetTokenIndex(hit) > 0)
				{
					prefix.append((string)tokens.get(SearchHit.GetTokenIndex(hit) - 1));
				}
				if (i != last)
				{
					continue;
				}
				// Collects tokens until the suffix reaches 20 characters or the tokens run out,
				// adding a space on crossing into the next hit.
				int j = SearchHit.GetLastTokenIndex(hit) + 1;
				while (suffix.length() < 20 && j < tokens.size())
				{
					if (SearchHit.GetTokenEnd(hit) <= j)
					{
						if (suffix.length() > 0)
						{
							suffix.append(' ');
						}
						hit = hits[++i];
					}
					suffix.append((string)tokens.get(j));
					j++;
				}
			}
			output.WriteCompressedInt(RecordMarkerEnd);
			int recordStart = output.Size();
			output.WriteCompressedInt(pageNumber);
			output.WriteString(CharSequence.Cast(prefix));
			output.WriteString(CharSequence.Cast(matched.toString()));
			output.WriteString(CharSequence.Cast(suffix));
			output.WriteCompressedInt(hitCount);
			for (int k = first; k <= last; k++)
			{
				SearchHit hit2 = hits[k];
				if (SearchHit.GetTokenStart(hit2) < SearchHit.GetTokenEnd(hit2))
				{
					output.WriteCompressedInt(SearchHit.GetSubstringStart(hit2));
					output.WriteCompressedInt(SearchHit.GetSubstringEnd(hit2));
					output.WriteCompressedInt(SearchHit.GetX(hit2));
					output.WriteCompressedInt(SearchHit.GetY(hit2));
				}
			}
			// The length of everything written after the marker is placed at recordStart, ahead of
			// the body it measures.
			output.InsertCompressedInt(recordStart, output.Size() - recordStart);
		}

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string TrimTrailingNonAlnum(string text)
		{
			// "HELLO," becomes "HELLO"; text with no letters or digits at all becomes an empty
			// string.
			int i;
			for (i = text.Length; i > 0; i--)
			{
				if (Character.isLetterOrDigit(text[i - 1]))
				{
					break;
				}
			}
			return text.Substring(0, i);
		}

		[ThrowsAttribute(new string[] { "com.solrivik.viewer.ViewerException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sealed override void ReadToken(int opcode)
		{
			switch (opcode)
			{
			default:
				return;
			// Each font entry is length-prefixed. Jumping to position + length skips the fields
			// after the font size, and opcode 16 refers to the entry by its list index.
			case 10:
				while (reader.GetPosition() < GetTokenEnd())
				{
					reader.ReadCompressedInt();
					int length = reader.ReadCompressedInt();
					int position = reader.GetPosition();
					reader.ReadString();
					reader.ReadCompressedInt();
					int fontSize = reader.ReadCompressedInt();
					fontHeights.add(new Integer(fontSize));
					reader.SetPosition(position + length);
				}
				return;
			case 16:
				currentFontHeight = ((Integer)fontHeights.get(reader.ReadCompressedInt())).intValue();
				return;
			// Reads x and y, four values not used here, then the text; the point is mapped through
			// the current transform.
			case 31:
			{
				int num = reader.ReadCompressedInt();
				int num2 = reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				string value = reader.ReadString();
				SearchHit hit = new SearchHit();
				SearchHit.SetText(hit, value);
				SearchHit.SetLineHeight(hit, currentFontHeight);
				Point point = new Point(num, num2);
				currentTransform.transform(point, point);
				SearchHit.SetX(hit, point.x);
				SearchHit.SetY(hit, point.y);
				SearchHit.SetSubstringStart(hit, -1);
				hitList.add(hit);
				return;
			}
			case 6:
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				reader.ReadCompressedInt();
				timestamp = reader.Read8ByteLong();
				return;
			// The new id starts as a copy of the current transform, so later changes leave the
			// previous entry untouched.
			case 100:
			{
				int transformId = reader.ReadCompressedInt();
				currentTransformId = new Integer(transformId);
				currentTransform = (AffineTransform)currentTransform.clone();
				transforms.put(currentTransformId, currentTransform);
				return;
			}
			case 101:
				transforms.remove(currentTransformId);
				SelectTransform(0);
				return;
			case 102:
			{
				int transformId2 = reader.ReadCompressedInt();
				SelectTransform(transformId2);
				return;
			}
			case 103:
			{
				AffineTransform transform = ReadTransform();
				Transform(transform);
				return;
			}
			// Replaces rather than concatenates, and rebinds the current id to the new transform.
			case 104:
			{
				AffineTransform affineTransform = ReadTransform();
				currentTransform = affineTransform;
				transforms.put(currentTransformId, currentTransform);
				return;
			}
			}
		}
	}
}
