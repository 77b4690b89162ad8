/*
 * Wraps a java.util.Vector of PromptValue items as one prompt value, and gives two bracketed text
 * forms of the list. The vector either comes from the caller through the three-argument
 * constructor or starts empty. GetValues and GetValue both hand out that same reference, so
 * changes made through it show up in every later rendering. toString chooses between the element
 * listing and the inherited Description, depending on OnlyDescription.
 */
using com.solrivik.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.solrivik.viewer
{
	[Modifiers(Modifiers.Super)]
	[SourceFile("SourceFile")]
	[Serializable]
	internal sealed class PromptValueList : PromptValue
	{
		/// <summary>
		/// May hold nulls: GetValueString skips them, while GetStringRepresentation writes them as
		/// "null".
		/// </summary>
		private java.util.Vector values;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void DoNothing()
		{
		}

		internal java.util.Vector GetValues()
		{
			return values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			8, 107, 116, 103, 99, 114, 174, 108
		})]
		internal override string GetValueString()
		{
			StringBuffer stringBuffer = new StringBuffer("[");
			Iterator iterator = ((java.util.AbstractList)GetValues()).iterator();
			while (true)
			{
				if (!((java.util.Iterator)iterator).hasNext())
				{
					break;
				}
				object next = ((java.util.Iterator)iterator).next();
				// Null items are skipped and each kept item is followed by a comma, so items A and
				// B give "[A,B,]" and an empty list gives "[]".
				if (next != null)
				{
					stringBuffer.append(((PromptValue)next).toString());
					stringBuffer.append(",");
				}
			}
			stringBuffer.append("]");
			return ((java.lang.StringBuffer)stringBuffer).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 167, 234, 53, 235, 76, 103
		})]
		public PromptValueList(java.util.Vector value, string description, int rowCount)
			: base(description, rowCount)
		{
			values = new java.util.Vector();
			// This replaces the empty vector created just above, so the field shares the caller's
			// vector rather than a copy of it.
			values = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 176, 233, 44, 235, 85
		})]
		public PromptValueList(int rowCount)
			: base(rowCount)
		{
			values = new java.util.Vector();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 183, 102, 136, 137, 105, 155, 135
		})]
		public override string toString()
		{
			string valueString = "";
			if (!OnlyDescription)
			{
				valueString = GetValueString();
			}
			else
			{
				valueString = Description;
			}
			return valueString;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(74)]
		public override object GetValue()
		{
			return GetValues();
		}

		internal override void InitializeDisplay()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			38, 108, 107, 136, 108, 99, 103, 138,
			140, 142, 105, 134, 112
		})]
		public override string GetStringRepresentation()
		{
			StringBuffer stringBuffer = new StringBuffer("[");
			Iterator iterator = ((java.util.AbstractList)GetValues()).iterator();
			while (true)
			{
				if (!((java.util.Iterator)iterator).hasNext())
				{
					break;
				}
				// An element that is not a PromptValue throws ClassCastException at this cast.
				PromptValue o = (PromptValue)((java.util.Iterator)iterator).next();
				if (o != null)
				{
					string stringRepresentation = o.GetStringRepresentation();
					stringBuffer.append(stringRepresentation);
				}
				else
				{
					stringBuffer.append("null");
				}
				stringBuffer.append(",");
			}
			// A length of 1 means only the opening bracket was written, so the list was empty.
			if (((java.lang.StringBuffer)stringBuffer).length() == 1)
			{
				return "[]";
			}
			// Overwrites the trailing comma with the closing bracket, so items "a" and null give
			// "[a,null]".
			stringBuffer.setCharAt(((java.lang.StringBuffer)stringBuffer).length() - 1, ']');
			return ((java.lang.StringBuffer)stringBuffer).toString();
		}

		public override object GetSQLTypedValue()
		{
			return null;
		}

		[HideFromJava]
		static PromptValueList()
		{
			// Makes sure the base class has run EnsureInitialized before this type is first used.
			com.solrivik.viewer.PromptValue.EnsureInitialized();
		}

		[HideFromJava]
		protected PromptValueList(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
