using java.lang;

namespace com.solrivik.viewer.print
{
	/// <summary>
	/// Runnable wrapper so the owner's print work can run on another thread.
	/// </summary>
	internal sealed class PrintRunner : java.lang.Object, Runnable
	{
		private h owner;

		internal PrintRunner(h owner)
		{
			this.owner = owner;
		}

		public void run()
		{
			owner.ef();
		}
	}
}
