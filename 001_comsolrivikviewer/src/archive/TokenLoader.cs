/*
 * Scans one page's token stream and collects what archive conversion needs: the version string,
 * any read error, whether prompts are present, and the highest font id in use. ReadTokens must run
 * first, because every getter throws IllegalStateException until it has.
 */
using System;

namespace com.solrivik.viewer.archive
{
	internal sealed class TokenLoader : global::com.solrivik.viewer.Loader
	{
		private int maxFontId;
		private bool tokensRead;
		private global::com.solrivik.viewer.ViewerException readError;
		private bool hasPrompts;
		private string version;
		internal TokenLoader(byte[] pageData) {
			this.maxFontId = -1;
			this.data = pageData;
		}
		protected internal override void ReadTokens() {
			this.tokensRead = true;
			base.ReadTokens();
		}
		/// <summary>
		/// Token type 1 stores the error and returns false, and every other type returns true.
		/// </summary>
		protected internal override bool Load(int tokenType) {
			if (tokenType == 0)
			{
				this.version = this.ReadString();
			}
			else if (tokenType == 1)
			{
				this.readError = this.ReadError();
				return false;
			}
			else if (tokenType == 10)
			{
				int count = 0;
				// Walks the font records inside this token. The second int of each record is its
				// size, so the offset jumps to the record's start plus that size, which skips any
				// fields after the font size.
				while (this.offset < this.oldOffset + this.tokenSize) {
					this.ReadInt();
					int entrySize = this.ReadInt();
					int entryStart = this.offset;
					this.ReadString();
					this.ReadInt();
					this.ReadInt();
					int fontId = this.ReadInt();
					int fontSize = this.ReadInt();
					// Only records with a positive id and a positive size count, so maxFontId
					// stays -1 if no record qualifies.
					if (fontId > 0 && fontSize > 0)
						this.maxFontId = java.lang.Math.max(this.maxFontId, fontId);
					this.offset = entryStart + entrySize;
					count++;
				}
			}
			else if (tokenType == 80)
			{
				global::com.solrivik.viewer.PromptData[] prompts = this.ReadPrompts();
				// A null prompt array sets hasPrompts to false, and any non-null array, even an
				// empty one, sets it to true. Each type 80 token overwrites the previous result.
				this.hasPrompts = prompts != null;
			}
			return true;
		}
		internal string GetCCVersion() {
			if (!this.tokensRead)
			{
				string msg = "must first call readTokens()";
				throw new java.lang.IllegalStateException(msg);
			}
			return this.version;
		}
		internal global::com.solrivik.viewer.ViewerException GetReadError() {
			if (!this.tokensRead)
			{
				string msg = "must first call readTokens()";
				throw new java.lang.IllegalStateException(msg);
			}
			return this.readError;
		}
		internal bool HasPrompts() {
			if (!this.tokensRead)
			{
				string msg = "must first call readTokens()";
				throw new java.lang.IllegalStateException(msg);
			}
			return this.hasPrompts;
		}
		internal int GetMaxFontId() {
			if (!this.tokensRead)
			{
				string msg = "must first call readTokens()";
				throw new java.lang.IllegalStateException(msg);
			}
			return this.maxFontId;
		}
	}
}
