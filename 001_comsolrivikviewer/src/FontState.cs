/*
 * Pairs a font with the attribute map it was built from, and both getters return them unchanged.
 */
using System;

namespace com.solrivik.viewer
{
	sealed class FontState : java.lang.Object
	{
		internal FontState(java.awt.Font baseFont, java.util.Map attributeMap)
		{
			this.attributes = attributeMap;
			this.font = baseFont.deriveFont(attributeMap);
		}
		
		internal FontState(java.util.Map attributeMap)
		{
			this.attributes = attributeMap;
			// Underline and strikethrough are removed from a copy before the font is built. The
			// font therefore lacks them, while GetAttributes still returns the full map that
			// includes both.
			java.util.HashMap hashmap = new java.util.HashMap((java.util.Map) attributeMap);
			((java.util.Map) hashmap).remove((System.Object) java.awt.font.TextAttribute.UNDERLINE);
			((java.util.Map) hashmap).remove((System.Object) java.awt.font.TextAttribute.STRIKETHROUGH);
			this.font = new java.awt.Font((java.util.Map) hashmap);
		}
		
		internal java.awt.Font GetFont()
		{
			return this.font;
		}
		
		internal java.util.Map GetAttributes()
		{
			return this.attributes;
		}
		
		private java.awt.Font font;
		private java.util.Map attributes;
	}
}
